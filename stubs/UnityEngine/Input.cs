// Stands in for UnityEngine.Input and KeyCode: keys pressed by the host, held for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => _held.Contains(key);
        internal static void Press(KeyCode key) => _held.Add(key);
        internal static void Release() => _held.Clear();
    }
}
