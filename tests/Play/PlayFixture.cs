using System;
using System.IO;
using UnityEngine;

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
  }
}
