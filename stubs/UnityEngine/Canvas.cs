// Stands in for UnityEngine.Canvas: the root of a UI; its rectangle is the screen divided by scaleFactor.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1f;
    }
}
