/*
 * Reads and writes a string setting by key, passing each call straight to the shared HF.GS store.
 */
namespace CalsaLio.Implement
{
    internal class StringSettingStorable : IStorableSetting<string>
    {
        public string Get(string key, string defaultValue)
        {
            return HF.GS.GetStr(key, defaultValue);
        }

        public void Set(string key, string value)
        {
            HF.GS.SetStr(key, value);
        }
    }
}
