// Stands in for UnityEngine.Time: frame time, advanced by the host's frames.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad => (float)(EngineHost.clock - EngineHost.levelLoadedAt);
    }
}
