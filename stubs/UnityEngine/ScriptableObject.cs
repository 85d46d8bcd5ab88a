// Stands in for UnityEngine.ScriptableObject: a data object, made with CreateInstance or read as a data asset by Resources.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var so = (T)Activator.CreateInstance(typeof(T), true);
            so.name = "";
            return so;
        }
    }
}
