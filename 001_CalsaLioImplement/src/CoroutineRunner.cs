using UnityEngine;

namespace CalsaLio.Implement
{
    /// <summary>
    /// Runs the framework's coroutines. Made on first use, kept across scene loads, and made
    /// again if it was destroyed.
    /// </summary>
    internal class CoroutineRunner : MonoBehaviour
    {
        static CoroutineRunner _instance;

        public static CoroutineRunner Instance
        {
            get
            {
                if(!_instance)
                {
                    var go = new GameObject("CoroutineRunner");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<CoroutineRunner>();
                }
                return _instance;
            }
        }
    }
}
