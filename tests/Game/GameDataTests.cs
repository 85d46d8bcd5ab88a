/*
 * Checks the per-style level data that GameSetting and LevelConfig keep together: which level,
 * turn or fresh game comes next, which play time each style uses, that every style and mode pair
 * keeps its own progress and the last choice survives a rebuilt GameSetting, and that a restore
 * returns to the values present when StartGame was raised. Every test begins with NewSetting,
 * which replaces the statics in GameData, so no test sees another's settings or instances.
 */
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    public class GameDataTests
    {
        // A fresh engine, empty settings and no handlers; the game's GameSetting and the shipped LevelConfig.
        static GameSetting NewSetting()
        {
            // The reset runs first so that the GameSetting built below is the only one the new
            // engine knows.
            Tests.Framework.FrameworkFixture.Reset();
            GameData.LevelConfig = Resources.Load<LevelConfig>("LevelConfig");
            // The instance goes into GameData.GameSetting and is also returned, so callers and
            // code that reads GameData use the same object.
            return GameData.GameSetting = new GameObject("Setting").AddComponent<GameSetting>();
        }

        [Fact]
        public void NextLevelMovesOnThenNextTurnThenFreshGame()
        {
            var setting = NewSetting();
            // With empty settings this lands on PCClassic / Easy, as the third test shows.
            setting.ChangeCurrentDataToLastChange();
            var config = GameData.LevelConfig;
            var data = setting.LevelData;
            // A fresh game refills Swap and Remind to the setting's maximums.
            config.CreateNew();
            Assert.Equal(5, config.levels.Length);
            Assert.Equal(setting.maxSwap, data.Swap.Value);
            Assert.Equal(setting.maxRemind, data.Remind.Value);

            data.Score.Value = 50;
            data.MatrixSavedData.Value = "1,2";
            data.TimePlayed.Value = 12f;
            // Trace: level 0 becomes 1 and turn stays 0. The score of 50 carries over, while the
            // saved board string and the time played are cleared.
            config.CreateNextLevel();
            Assert.Equal((1, 0, 50, "", 0f), (data.LevelIndex.Value, data.Turn.Value, data.Score.Value, data.MatrixSavedData.Value, data.TimePlayed.Value));

            // Index 4 is the last of the five levels, so the next level wraps to 0 and the turn
            // goes up by one, still keeping the score.
            data.LevelIndex.Value = 4;
            config.CreateNextLevel();
            Assert.Equal((0, 1, 50), (data.LevelIndex.Value, data.Turn.Value, data.Score.Value));

            // At the last level of the last turn a fresh game starts: score 0, swaps refilled from
            // 0, and best score 90 kept.
            data.LevelIndex.Value = 4;
            data.Turn.Value = setting.maxTurn;
            data.BestScore.Value = 90;
            data.Swap.Value = 0;
            config.CreateNextLevel();
            Assert.Equal((0, 0, 0, setting.maxSwap, 90), (data.LevelIndex.Value, data.Turn.Value, data.Score.Value, data.Swap.Value, data.BestScore.Value));
        }

        [Fact]
        public void TimeToPlayFollowsTheStyle()
        {
            var setting = NewSetting();
            setting.ChangeCurrentData(GameStyle.Quest, GameMode.Easy);
            Assert.Equal(GameData.LevelConfig.levels[0].timeToPlay, GameData.LevelConfig.TimeToPlay);
            // Same level and mode, only the style changes, so the difference comes from the style
            // alone.
            setting.ChangeCurrentData(GameStyle.Timing, GameMode.Easy);
            Assert.Equal(GameData.LevelConfig.levels[0].playInTimingMode, GameData.LevelConfig.TimeToPlay);
        }

        [Fact]
        public void EachStyleAndModeKeepsItsOwnDataAndTheLastChoiceIsRemembered()
        {
            var setting = NewSetting();
            setting.ChangeCurrentDataToLastChange();
            Assert.Equal((GameStyle.PCClassic, GameMode.Easy), (setting.LevelData.Style, setting.LevelData.Mode));

            // A score written only to Timing / Hard must not show under other pairs.
            setting.ChangeCurrentData(GameStyle.Timing, GameMode.Hard);
            setting.LevelData.Score.Value = 30;
            setting.ChangeCurrentData(GameStyle.Timing, GameMode.Easy);
            Assert.Equal(0, setting.LevelData.Score.Value);
            setting.ChangeCurrentData(GameStyle.Quest, GameMode.Hard);
            Assert.Equal(0, setting.LevelData.Score.Value);
            // Switching back last makes Timing / Hard the choice a new GameSetting should restore.
            setting.ChangeCurrentData(GameStyle.Timing, GameMode.Hard);

            // As after a restart: a new GameSetting over the same saved settings.
            EngineHost.Reset();
            // NewSetting is not called here, so the saved settings from before the reset are still
            // present.
            var again = new GameObject("Setting").AddComponent<GameSetting>();
            again.ChangeCurrentDataToLastChange();
            Assert.Equal((GameStyle.Timing, GameMode.Hard, 30), (again.LevelData.Style, again.LevelData.Mode, again.LevelData.Score.Value));
            // The framework lookup must return the rebuilt instance rather than the one from
            // before the reset.
            Assert.Same(again, HF.GC.Find<GameSetting>());
        }

        [Fact]
        public void RestoreTakesBackTheLevelStartButKeepsTheBestScore()
        {
            var setting = NewSetting();
            setting.ChangeCurrentData(GameStyle.PCClassic, GameMode.Normal);
            GameData.LevelConfig.CreateNew();
            setting.LevelData.Score.Value = 40;
            setting.LevelData.MatrixSavedData.Value = "3,3";
            // Score 40 and board "3,3" as they are at this event become the level start that a
            // restore goes back to.
            HF.GE.RaiseEvent("StartGame");

            setting.LevelData.Score.Value = 70;
            setting.UpdateBestScore();
            setting.LevelData.Swap.Value = 1;
            setting.LevelData.MatrixSavedData.Value = "4,4";
            // Trace: score 70 → 40, swap 1 → maxSwap, board "4,4" → "3,3", while the best score of
            // 70 set just before is kept.
            setting.RestoreLevelData();
            Assert.Equal((40, setting.maxSwap, "3,3", 70), (setting.LevelData.Score.Value, setting.LevelData.Swap.Value, setting.LevelData.MatrixSavedData.Value, setting.LevelData.BestScore.Value));
            // A second update with the restored score of 40 leaves 70, so the best score never
            // goes down.
            setting.UpdateBestScore();
            Assert.Equal(70, setting.LevelData.BestScore.Value);
        }
    }
}
