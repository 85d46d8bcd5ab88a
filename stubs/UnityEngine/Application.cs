// Stands in for UnityEngine.Application: data path, frame rate, and Quit (a flag the host reads).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        // Outside the repository by default; the setter is host-only (tests point it at a temporary folder).
        public static string persistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "CalsaLioGame");
        public static int targetFrameRate { get; set; } = -1;
        // Host-only: set by Quit.
        public static bool quitRequested { get; internal set; }

        public static void Quit() => quitRequested = true;
    }
}
