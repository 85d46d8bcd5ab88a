/// <summary>
/// Key-value settings for bool, float, int and string values, each read with a default for a
/// missing key; CreateStorage wraps one key and its default as a typed ISettingStorage, optionally
/// reading and writing through a given IStorableSetting.
/// </summary>
public interface IGameSetting
{
    bool GetBool(string key, bool defaultValue);
    void SetBool(string key, bool value);
    float GetFloat(string key, float defaultValue);
    void SetFloat(string key, float value);
    int GetInt(string key, int defaultValue);
    void SetInt(string key, int value);
    string GetStr(string key, string defaultValue);
    void SetStr(string key, string value);
    void Clear();
    bool HasKey(string key);
    void Remove(string key);
    ISettingStorage<T> CreateStorage<T>(string key, T defaultValue);
    ISettingStorage<T> CreateStorage<T>(string key, T defalutValue, IStorableSetting<T> storageHandler);
}
