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
