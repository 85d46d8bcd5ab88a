using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Play {
  public class PauseAdsScreenTests {
    static Host Open(string screen = "screen 1280 720") {
      var host = PlayFixture.Start();
      host.Execute(screen);
      EngineHost.Step();
      host.Execute("wait 1");
      return host;
    }

    static void Tap(Host host, string name, string wait = "wait 1") {
      Assert.Equal("", host.Execute("tap " + name));
      host.Execute(wait);
    }

    static void RemovePair(Host host) {
      foreach (var c in GridData.Instance.FindPathInMatrix()) Tap(host, "Cell " + c.X + "x" + c.Y, "wait 0.2");
      host.Execute("wait 1");
    }

    static string[] AdCalls(Action act) {
      var log = new StringWriter();
      var err = Console.Error;
      Console.SetError(log);
      try { act(); } finally { Console.SetError(err); }
      return log.ToString().Split('\n').Where(l => l.StartsWith("[ads")).Select(l => l.Substring(l.IndexOf(']') + 2).Trim()).ToArray();
    }

    [Fact]
    public void Probe() {
      string[] a = null;
      var host = PlayFixture.Start();
      host.Execute("screen 720 1280");
      a = AdCalls(() => { EngineHost.Step(); host.Execute("wait 1"); });
      Console.WriteLine("start: " + string.Join(", ", a));
      a = AdCalls(() => Tap(host, "NewGame", "wait 2"));
      Console.WriteLine("new: " + string.Join(", ", a));
      a = AdCalls(() => Tap(host, "Pause"));
      Console.WriteLine("pause: " + string.Join(", ", a));
      a = AdCalls(() => Tap(host, "Resume"));
      Console.WriteLine("resume: " + string.Join(", ", a));
      Tap(host, "Pause");
      a = AdCalls(() => Tap(host, "Exit"));
      Console.WriteLine("exit: " + string.Join(", ", a));
      a = AdCalls(() => { host.Execute("screen 1280 720"); host.Execute("wait 1"); });
      Console.WriteLine("land: " + string.Join(", ", a));
      var l = HF.GC.Find<PlayBoardUILayout>();
      Console.WriteLine(l.gridLayout.bootomAd.sizeDelta + " " + l.GridContainer.offsetMin + " " + l.GridContainer.rect + " " + GridData.Instance.cellSize);
    }
  }
}
