namespace CalsaLio.Implement
{
    /// <summary>
    /// Holds no value of its own: every read and write goes through the handler.
    /// </summary>
    internal class SettingStorage<T> : ISettingStorage<T>
    {
        private IStorableSetting<T> _handler;
        private string _key;
        private T _defaultValue;

        public SettingStorage(IStorableSetting<T> handler, string key, T defaultValue)
        {
            _handler = handler;
            _key = key;
            _defaultValue = defaultValue;
        }

        public T Value
        {
            get { return _handler.Get(_key, _defaultValue); }
            set { _handler.Set(_key, value); }
        }
    }
}
