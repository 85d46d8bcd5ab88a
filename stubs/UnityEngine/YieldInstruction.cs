// Stands in for the engine's yield instructions: what a coroutine waits on (WaitForSeconds, AsyncOperation; any other waits a frame).
namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // Waited on until isDone.
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; protected internal set; }
        public float progress { get; protected internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}
