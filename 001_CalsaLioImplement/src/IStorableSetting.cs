/// <summary>
/// Reads and writes one type of setting by key, for ISettingStorage.
/// </summary>
public interface IStorableSetting<T>
{
    T Get(string key, T defaultValue);
    void Set(string key, T value);
}
