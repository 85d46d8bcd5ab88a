using System;
using System.IO;
using UnityEngine;

namespace Tests.Framework
{
    // Shared state reset for the framework tests: objects, events, prefs in a fresh temp folder.
    static class FrameworkFixture
    {
        public static void Reset()
        {
            EngineHost.Reset();
            HF.GE.ClearAllEvent();
            Application.persistentDataPath = TempDir();
        }

        public static string TempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "calsalio-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Standard error written while the action runs (Debug and audio lines).
        public static string Err(Action action)
        {
            var old = Console.Error;
            var w = new StringWriter();
            Console.SetError(w);
            try { action(); }
            finally { Console.SetError(old); }
            return w.ToString();
        }
    }
}
