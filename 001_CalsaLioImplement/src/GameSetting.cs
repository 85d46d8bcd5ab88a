/*
 * Reads and writes player settings through Unity's PlayerPrefs, saving after every change, and
 * builds typed storage objects for single keys.
 */
using System;
using UnityEngine;

namespace CalsaLio.Implement
{
    internal class GameSetting : IGameSetting
    {
        #region IGameSetting implementation

        public bool GetBool(string key, bool defaultValue)
        {
            // Bools are stored as 1 or 0; any other stored integer, such as 2, reads as false.
            return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
        }

        public void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
            // Each setter saves at once, so every set call costs a PlayerPrefs write to disk.
            PlayerPrefs.Save();
        }

        public float GetFloat(string key, float defaultValue)
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }

        public void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
            PlayerPrefs.Save();
        }

        public int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }

        public string GetStr(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public void SetStr(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Deletes every PlayerPrefs key, including ones this class never wrote.
        /// </summary>
        public void Clear()
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
        }

        public bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public void Remove(string key)
        {
            PlayerPrefs.DeleteKey(key);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Picks the built-in handler by comparing T with int, float, bool and string; in those
        /// branches the as cast always succeeds because T is exactly that type. Any other T throws,
        /// and the caller must pass its own handler through the three-argument overload.
        /// </summary>
        public ISettingStorage<T> CreateStorage<T>(string key, T defaultValue)
        {
            IStorableSetting<T> handler = null;

            if(typeof(T) == typeof(int))
                handler = new IntSettingStorable() as IStorableSetting<T>;
            else if(typeof(T) == typeof(float))
                handler = new FloatSettingStorable() as IStorableSetting<T>;
            else if(typeof(T) == typeof(bool))
                handler = new BoolSettingStorable() as IStorableSetting<T>;
            else if(typeof(T) == typeof(string))
                handler = new StringSettingStorable() as IStorableSetting<T>;
            else
            {
                throw new Exception(string.Format("Type '{0}' can not create storage. (only: int, float, bool, string). Use  CreateStorage<T>(string key, T defalutValue, IStorableSetting<T> storageHandler) instead.", typeof(T).FullName));
            }

            return CreateStorage(key, defaultValue, handler);
        }

        public ISettingStorage<T> CreateStorage<T>(string key, T defalutValue, IStorableSetting<T> storageHandler)
        {
            // The handler is passed on unchecked, so a null one is stored as given.
            return new SettingStorage<T>(storageHandler, key, defalutValue);
        }

        #endregion IGameSetting implementation
    }
}
