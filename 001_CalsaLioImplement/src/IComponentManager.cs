/*
 * A registry of MonoBehaviour components found by name or by type, with TryFind reporting a miss
 * as false; Attach can also keep a component across scene loads.
 */
using UnityEngine;

public interface IComponentManager
{
    T Find<T>(string name) where T : MonoBehaviour;
    T Find<T>() where T : MonoBehaviour;
    bool TryFind<T>(out T component) where T : MonoBehaviour;
    void Attach<T>(string name, T component, bool dontDestroyOnLoad) where T : MonoBehaviour;
    void Attach<T>(T component, bool dontDestroyOnLoad = false) where T : MonoBehaviour;
    void Remove<T>(string name) where T : MonoBehaviour;
}
