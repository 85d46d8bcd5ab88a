/*
 * Reads and writes an int setting by key, passing each call straight to the shared HF.GS store.
 */
namespace CalsaLio.Implement
{
    internal class IntSettingStorable : IStorableSetting<int>
    {
        public int Get(string key, int defaultValue)
        {
            return HF.GS.GetInt(key, defaultValue);
        }

        public void Set(string key, int value)
        {
            HF.GS.SetInt(key, value);
        }
    }
}
