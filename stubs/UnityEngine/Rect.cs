// Stands in for UnityEngine.Rect: a rectangle by its corner and size.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(Vector2 position, Vector2 size) { x = position.x; y = position.y; width = size.x; height = size.y; }

        public Vector2 min => new Vector2(x, y);
        public Vector2 size => new Vector2(width, height);
    }
}
