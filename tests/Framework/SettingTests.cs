/*
 * Checks the settings store HF.GS: typed storages created under a key with a default, whose values
 * are saved to a prefs file under Application.persistentDataPath and read back from it. Each test
 * starts from a reset framework.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests.Framework
{
    public class SettingTests
    {
        public SettingTests() { FrameworkFixture.Reset(); }

        [Fact]
        public void StoragesAreSavedAndReadBackWhenThePrefsFileIsLoadedAgain()
        {
            var dir = Application.persistentDataPath;
            var score = HF.GS.CreateStorage("score", 3);
            Assert.Equal(3, score.Value);
            score.Value = 5;
            // score goes 3, then 5, then 4.
            score.Value--;
            HF.GS.CreateStorage("time", 0f).Value = 1.5f;
            HF.GS.CreateStorage("music", true).Value = false;
            HF.GS.CreateStorage("matrix", string.Empty).Value = "1,2";

            // An empty temp folder holds no saved prefs, so score falls back to its default 3;
            // pointing back at the first folder reads the saved 4 again.
            Application.persistentDataPath = FrameworkFixture.TempDir();
            Assert.Equal(3, score.Value);
            Application.persistentDataPath = dir;

            Assert.Equal(4, score.Value);
            Assert.Equal(1.5f, HF.GS.CreateStorage("time", 0f).Value);
            Assert.False(HF.GS.CreateStorage("music", true).Value);
            // GetStr reads the same key the string storage wrote.
            Assert.Equal("1,2", HF.GS.GetStr("matrix", null));
        }

        /// <summary>
        /// Custom handler: it stores the value as given and reads it back doubled.
        /// </summary>
        class Doubled : IStorableSetting<int>
        {
            public int Get(string key, int defaultValue) { return HF.GS.GetInt(key, defaultValue) * 2; }
            public void Set(string key, int value) { HF.GS.SetInt(key, value); }
        }

        [Fact]
        public void OtherTypesNeedTheirOwnHandler()
        {
            // DateTime has no built-in handler, so creating its storage is expected to throw
            // exactly Exception.
            Assert.Throws<Exception>(() => HF.GS.CreateStorage("day", DateTime.Now));
            var s = HF.GS.CreateStorage("n", 1, new Doubled());
            s.Value = 4;
            // 4 is stored as 4 and read back as 4 * 2 = 8.
            Assert.Equal(8, s.Value);
        }
    }
}
