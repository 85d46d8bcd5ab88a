/// <summary>
/// A setting kept under one key: Value reads and writes it at once.
/// </summary>
public interface ISettingStorage<T>
{
    T Value { get; set; }
}
