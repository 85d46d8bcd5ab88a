// Stands in for UnityEngine.SceneManagement.SceneManager: loading a scene the host registered, at the start of the next frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation();
            EngineHost.RequestScene(sceneBuildIndex, op);
            return op;
        }
    }
}
