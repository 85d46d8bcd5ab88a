/*
 * Reads and writes a bool setting by key, passing each call straight to the shared HF.GS store.
 */
namespace CalsaLio.Implement
{
    internal class BoolSettingStorable : IStorableSetting<bool>
    {
        public bool Get(string key, bool defaultValue)
        {
            return HF.GS.GetBool(key, defaultValue);
        }

        public void Set(string key, bool value)
        {
            HF.GS.SetBool(key, value);
        }
    }
}
