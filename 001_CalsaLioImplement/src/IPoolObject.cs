/// <summary>
/// Implemented by a component of a pooled object to hear when the pool hands it out or takes it back.
/// </summary>
public interface IPoolObject
{
    void OnObjectReuse();
    void OnRecycle();
}
