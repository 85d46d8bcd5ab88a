/*
 * Holds a static registry of MonoBehaviour components by name; the type-based overloads use the
 * assembly-qualified name of the type argument as the name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CalsaLio.Implement
{
    internal class ComponentManager : IComponentManager
    {
        static IDictionary<string, MonoBehaviour> _regiteredComponents = new Dictionary<string, MonoBehaviour>();

        public T Find<T>(string name) where T : MonoBehaviour
        {
            MonoBehaviour result;

            // Returns null both for an unknown name and for a stored component that is not a T.
            if(_regiteredComponents.TryGetValue(name, out result))
                return result as T;

            return default(T);
        }

        public void Attach<T>(string name, T component, bool dontDestroyOnLoad) where T : MonoBehaviour
        {
            // Only a first registration can mark the component's root object to survive scene
            // loads; replacing an existing name stores the new component without doing so.
            if(!_regiteredComponents.ContainsKey(name))
            {
                _regiteredComponents.Add(name, component);

                if(dontDestroyOnLoad)
                    Object.DontDestroyOnLoad(component.transform.root);
            }
            else
            {
                _regiteredComponents[name] = component;
            }
        }

        public void Attach<T>(T component, bool dontDestroyOnLoad) where T : MonoBehaviour
        {
            var name = typeof(T).AssemblyQualifiedName;
            Attach(name, component, dontDestroyOnLoad);
        }

        public void Remove<T>(string name) where T : UnityEngine.MonoBehaviour
        {
            if(_regiteredComponents.ContainsKey(name))
                _regiteredComponents.Remove(name);
        }

        public T Find<T>() where T : UnityEngine.MonoBehaviour
        {
            var name = typeof(T).AssemblyQualifiedName;
            return Find<T>(name);
        }

        public bool TryFind<T>(out T component) where T : UnityEngine.MonoBehaviour
        {
            var name = typeof(T).AssemblyQualifiedName;

            component = default(T);
            // Returns true whenever the name is registered, even if the stored component is not a
            // T and component is left null.
            if(_regiteredComponents.ContainsKey(name))
            {
                component = _regiteredComponents[name] as T;

                return true;
            }

            return false;
        }
    }
}
