// Stands in for UnityEngine.Screen: the screen size, set by the host.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }
}
