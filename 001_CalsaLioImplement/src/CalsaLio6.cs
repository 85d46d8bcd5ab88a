using UnityEngine;

namespace CalsaLio.Implement
{
    /// <summary>
    /// Runs the framework's coroutines. Made on first use, kept across scene loads, and made
    /// again if it was destroyed.
    /// </summary>
    internal class CalsaLio6 : MonoBehaviour
    {
        static CalsaLio6 _instance;

        public static CalsaLio6 Instance
        {
            get
            {
                if(!_instance)
                {
                    var go = new GameObject("CalsaLio6");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<CalsaLio6>();
                }
                return _instance;
            }
        }
    }
}
