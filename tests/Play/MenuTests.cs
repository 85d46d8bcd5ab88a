using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Play {
  public class MenuTests {
    // The play scene with its dialog up, as the startup scene leaves it.
    static Host Enter(bool keepSavedData = false) {
      var host = PlayFixture.Start(keepSavedData);
      EngineHost.Step();
      host.Execute("wait 0.5");
      return host;
    }

    // Taps each button in turn (its event comes 0.1 s later), then what the screen shows.
    static string Tap(Host host, params string[] names) {
      foreach (var name in names) {
        Assert.Equal("", host.Execute("tap " + name));
        host.Execute("wait 0.2");
      }
      return host.Execute("show");
    }

    [Fact]
    public void StyleAndMode_ShowTheirSavedProgressAndBoard_TogglesKeptAcrossRuns() {
      var host = Enter();
      var saved = LevelInfoStorage.Create(GameData.GameSetting.savedDataKey, GameStyle.Quest, GameMode.Hard);
      saved.Score.Value = 450;
      saved.LevelIndex.Value = 2;
      Social.ReportScore(700, LeaderboardIds.leaderboard_quest, ok => { });
      var dialog = HF.GC.Find<DialogUI>();

      var shown = Tap(host, "Quest", "Hard", "Music", "Sound");

      Assert.Contains("DialogScore: 450", shown);
      Assert.Contains("Levels: 03/015", shown);
      Assert.Contains("buttons: Pause Find Shuffle Play NewGame", shown);
      Assert.Contains("cannot press: Hard", shown);
      Assert.Equal("TabOn TabOn TabOff", string.Join(" ", new[] { dialog.classicTab, dialog.timingTab, dialog.questTab }.Select(s => s.state.sprite.name)));
      Assert.Contains("HighScore1/Score: 700", shown);
      Console.WriteLine(shown);

      shown = Tap(host, "Classic");
      Assert.Contains("DialogScore: 0", shown);
      Assert.DoesNotContain("HighScore1", shown);
      Console.WriteLine(shown);

      shown = Enter(keepSavedData: true).Execute("show");
      dialog = HF.GC.Find<DialogUI>();
      Assert.Equal("MusicOff SoundOff TabOff", dialog.music.state.sprite.name + " " + dialog.sound.state.sprite.name + " " + dialog.classicTab.state.sprite.name);
      Assert.Contains("cannot press: Hard", shown);
      Console.WriteLine(shown);
    }

    static int ShownTiles() {
      return GridData.Instance.Cells.Cast<CellObject>().Count(c => c.icon.enabled);
    }

    [Fact]
    public void Explore() {
      var host = Enter();
      var counts = new List<int>();
      for (int i = 0; i < 200; i++) { EngineHost.Step(0.25f); counts.Add(ShownTiles()); }
      Console.WriteLine(string.Join(",", counts));
      Tap(host, "NewGame");
      counts.Clear();
      for (int i = 0; i < 100; i++) { EngineHost.Step(0.25f); counts.Add(ShownTiles()); }
      Console.WriteLine(string.Join(",", counts));
      Tap(host, "Pause", "Exit");
      counts.Clear();
      for (int i = 0; i < 200; i++) { EngineHost.Step(0.25f); counts.Add(ShownTiles()); }
      Console.WriteLine(string.Join(",", counts));
    }
  }
}
