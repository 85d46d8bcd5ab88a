/*
 * Runs one engine step of startup and checks the loading text at three startup events, in order,
 * and the character sprite; after waiting half a second, it checks that the loading label is gone
 * and the shown output contains NewGame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Play {
  public class StartupTests {
    [Fact]
    public void Startup_ShowsEachLoadingStepAndACharacter_ThenMovesToThePlayScene() {
      var host = PlayFixture.Start();
      var loading = EngineHost.SceneObjects.Single(o => o.name == "Loading").GetComponent<Text>();
      var character = EngineHost.SceneObjects.Single(o => o.name == "Char").GetComponent<Image>();
      var seen = new List<string>();
      // Recording the label text at each event checks both the messages and their order.
      foreach (var step in new[] { "StartLoadConfig", "DidLoadedConfig", "DidConfigAd" }) {
        HF.GE.AttachEvent(step, 100, arg => seen.Add(loading.text));
      }

      EngineHost.Step();

      Assert.Equal(new[] { "Load config...", "Config done...", "Load game..." }, seen);
      Assert.Contains(character.sprite, GameData.SpriteAsset.listSprites);
      Assert.True(HF.AD.IsInstitialLoaded);

      host.Execute("wait 0.5");
      var shown = host.Execute("show");

      // Unity's bool conversion is false for a destroyed object, so this fails if the label was
      // only hidden.
      Assert.False(loading);
      Assert.Contains("NewGame", shown);
    }
  }
}
