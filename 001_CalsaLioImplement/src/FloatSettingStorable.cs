/*
 * Reads and writes a float setting by key, passing each call straight to the shared HF.GS store.
 */
namespace CalsaLio.Implement
{
    internal class FloatSettingStorable : IStorableSetting<float>
    {
        public float Get(string key, float defaultValue)
        {
            return HF.GS.GetFloat(key, defaultValue);
        }

        public void Set(string key, float value)
        {
            HF.GS.SetFloat(key, value);
        }
    }
}
