using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests.Play {
  // The start the play tests share: a clean engine and event registry, fresh saved data (unless kept, as after a restart),
  // then the example's scenes from scene 0, driven through the example's Host.
  public static class PlayFixture {
    public static Host Start(bool keepSavedData = false) {
      EngineHost.Reset();
      HF.GE.ClearAllEvent();
      // HF.GC keeps a component across scenes only on its first registration, so the new GameSetting must be a first one.
      HF.GC.Remove<GameSetting>(typeof(GameSetting).AssemblyQualifiedName);
      GridData.Instance.Resume();
      GridData.Instance.UnLockGrid();
      if (!keepSavedData) {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "play-tests", Guid.NewGuid().ToString("N"));
        PlayerPrefs.DeleteAll();
      }
      UnityEngine.Random.InitState(1);
      Scenes.Register();
      EngineHost.LoadScene(0);
      // The first frame runs every Start; the config loads in the next.
      EngineHost.Step();
      return new Host();
    }

    // Taps a shown button that can be pressed, then waits (a button's event comes 0.1 s after its tap).
    public static void Tap(this Host host, string name, string wait = "wait 0.2") {
      Assert.Equal("", host.Execute("tap " + name));
      host.Execute(wait);
    }
  }
}
