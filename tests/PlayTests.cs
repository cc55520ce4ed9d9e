using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// The Game scene played through the host as a person plays it, then the rules those
// games rest on: where a bridge lands, the streak's score, stage bands, rewards and clear reports.
public class PlayTests
{
    private static GameManager Manager
    {
        get { return UnityEngine.Object.FindObjectOfType<GameManager>(); }
    }

    private static Transform Player
    {
        get { return UnityEngine.Object.FindObjectOfType<Player>().transform; }
    }

    // The target's width along the way the bridge falls (the landing succeeds within it).
    private static float Width(Play play)
    {
        Platform target = play.Game.TargetPlatform;
        Vector3 size = target.GetColliderSize();
        return play.Game.IsRight ? target.Base.localScale.x * size.x : target.Base.localScale.z * size.z;
    }

    // Lands on every centre up to the final platform, then waits for the clear dialog.
    private static void ClearToDialog(Play play)
    {
        play.ClearStage(0.5f);
        Assert.True(play.Until(() => Active("ClearDialog")));
        play.Host.Wait(1f / 60f);
    }

    private static void Near(float expected, float actual)
    {
        Assert.InRange(actual, expected - 0.15f, expected + 0.15f);
    }

    private static HashSet<int> Unlocked()
    {
        return new HashSet<int>(Enumerable.Range(1, 24).Where(id => UserData.GetCharacterStatus(id) != 0));
    }

    // A centre landing scores the stage, shows "+1", the perfect label and the first hit effect,
    // vibrates (when on), walks the player over, fills the bar a step, raises the next platform; the
    // stage's background is on and the camera keeps its distance.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CentreLandingScoresWalksOnAndRaisesTheNextPlatform(bool vibration)
    {
        using (Play play = new Play(() => UserData.Vibration = vibration))
        {
            Platform target = play.Game.TargetPlatform;
            Transform camera = GameObject.Find("CameraRig").transform;
            Vector3 offset = camera.position - Player.position;

            play.Land(0f, 0.5f);
            Assert.Equal(1, Manager.GetScore());
            Assert.Equal(1, play.Game.Bonus);
            Assert.Equal("1", Text("ScoreLabel"));
            Assert.Equal("+1", Text("BonusLabel"));
            Assert.True(Active("PerfectLabel"));
            Assert.True(Active("HitEffect1"));
            Assert.Equal(vibration ? 1 : 0, play.Reported(".vibrateLight()"));

            play.Host.Wait(2.5f);
            Assert.Same(target, play.Game.CurrentPlatform);
            Near(target.transform.position.x, Player.position.x);
            Near(target.transform.position.z, Player.position.z);
            Assert.Equal(vibration ? 1 : 0, play.Reported(".vibrateLightLong()"));
            Assert.Equal(1f / 6f, GameObject.Find("LevelProgressBar").GetComponent<UIProgressBar>().value, 3);
            Assert.NotSame(target, play.Game.TargetPlatform);
            Assert.Equal(0.02f, play.Game.TargetPlatform.transform.position.y, 3);
            Assert.True(Active("Background1"));
            Assert.False(Active("Background2"));
            Assert.Equal(offset.x, (camera.position - Player.position).x, 1);
            Assert.Equal(offset.z, (camera.position - Player.position).z, 1);
        }
    }

    // A bridge too short or too long drops the player, who sinks; the continue dialog opens,
    // with the new-best label once the saved best was passed.
    [Theory]
    [InlineData(false, 0)]
    [InlineData(true, 0)]
    [InlineData(true, 5)]
    public void MissDropsThePlayerAndOffersToContinue(bool tooLong, int best)
    {
        using (Play play = new Play(() => UserData.HighScore = best))
        {
            play.Land(0f);
            play.Land(tooLong ? 2f * Width(play) : -play.Reach);
            Assert.True(Player.position.y < -1f);
            Assert.True(Active("ContinueDialog"));
            Assert.False(Active("EndDialog"));
            Assert.Equal(best < 1, Active("NewBestLabel"));
            Assert.Equal(Math.Max(best, 1), UserData.HighScore);
        }
    }

    // Once the video was used in this game, a second miss opens the end dialog instead.
    [Fact]
    public void MissAfterTheVideoWasUsedEnds()
    {
        using (Play play = new Play())
        {
            play.Miss();
            play.WatchVideo("true");
            Assert.True(UserData.WatchedVideo);
            play.Land(-play.Reach);
            Assert.True(Active("EndDialog"));
            Assert.False(Active("ContinueDialog"));
        }
    }

    // The video button asks for a reward video; "true" puts the player back on the last platform,
    // a fresh one, and the next landing scores.
    [Fact]
    public void VideoRevivesOnTheLastPlatform()
    {
        using (Play play = new Play())
        {
            Transform camera = GameObject.Find("CameraRig").transform;
            Vector3 offset = camera.position - Player.position;
            play.Land(0f);
            Vector3 last = play.Game.CurrentPlatform.transform.position;
            play.Miss();
            Assert.True(play.Host.Click("VideoButton"));
            Assert.Equal(1, play.Reports.Count(line => line == "Mopub ShowRewardVideo"));
            play.Host.Wait(6f);
            Assert.True(Active("ContinueDialog"));

            play.Host.Send("Managers", "FinishedPlayingMovieAd", "true");
            Assert.False(Active("ContinueDialog"));
            Platform reset = play.Game.CurrentPlatform;
            Assert.Equal("ResetPlatform", reset.name);
            Assert.Equal(last, reset.transform.position);
            Near(last.x, Player.position.x);
            Near(last.z, Player.position.z);
            Assert.True(Player.position.y > -0.1f);

            play.Land(0f);
            Assert.Equal(2, Manager.GetScore());
            Near(play.Game.CurrentPlatform.transform.position.z, Player.position.z);
            Assert.Equal(offset.z, (camera.position - Player.position).z, 1);
            Assert.False(Active("ContinueDialog"));
        }
    }

    // The ad network's "false" opens the end dialog.
    [Fact]
    public void VideoNotWatchedEnds()
    {
        using (Play play = new Play())
        {
            play.Miss();
            play.WatchVideo("false");
            Assert.True(Active("EndDialog"));
            Assert.False(Active("ContinueDialog"));
        }
    }

    // Skip (shown after 0.8 s) or the full countdown drops the carried score and reloads Game.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SkipOrCountdownResetsTheScoreAndReloads(bool skip)
    {
        using (Play play = new Play(() => UserData.CurrentScore = 50))
        {
            GameController game = play.Game;
            play.Land(0f);
            Assert.Equal(51, Manager.GetScore());
            play.Miss();
            if (skip)
            {
                Assert.False(play.Host.Click("SkipButton"));
                play.Host.Wait(0.8f);
                Assert.True(play.Host.Click("SkipButton"));
                play.Host.Wait(1f);
            }
            else
            {
                play.Host.Wait(4.5f);
                Assert.Same(game, play.Game);
                play.Host.Wait(1f);
            }
            Assert.NotSame(game, play.Game);
            Assert.Equal(0, UserData.CurrentScore);
            Assert.Equal(0, Manager.GetScore());
            Assert.False(Active("ContinueDialog"));
        }
    }

    // Tap to retry keeps the best, reports the score and the play count, reloads Game at 0.
    [Fact]
    public void TapToRetryReportsAndReloads()
    {
        using (Play play = new Play(() => UserData.HighScore = 10))
        {
            play.Land(0f);
            play.Land(0.3f * Width(play));
            GameController game = play.Game;
            play.Miss();
            play.WatchVideo("false");
            Assert.Equal(1, play.Reported(".reportSessionPlayCount(1)"));

            Assert.True(play.Host.Click("TapToRetryButton"));
            play.Host.Wait(1f);
            Assert.Equal(1, play.Reported(".reportScore(1, 2)"));
            Assert.Equal(10, UserData.HighScore);
            Assert.Equal(1, UserData.PlayCount);
            Assert.NotSame(game, play.Game);
            Assert.Equal(0, Manager.GetScore());
            Assert.Equal("0", Text("ScoreLabel"));
        }
    }

    // After the last platform the clear dialog opens, the stage goes up and is reported, and
    // Game reloads on the next stage with the score carried over; stage 1 has no reward to unlock.
    [Fact]
    public void ClearingTheStageCarriesTheScoreToTheNext()
    {
        using (Play play = new Play())
        {
            GameController game = play.Game;
            ClearToDialog(play);
            int score = Manager.GetScore();
            Assert.True(score >= 6);
            Assert.Equal(2, UserData.CurrentStage);
            Assert.Equal(score, UserData.CurrentScore);
            Assert.Equal(1, play.Reported(".reportToFlurry(Lv_1_Clear)"));
            Assert.Equal("LEVEL 1", Text("ClearLevelLabel"));

            play.Host.Wait(4f);
            Assert.NotSame(game, play.Game);
            Assert.Equal(8, play.Game.MaxPlatformNumber);
            Assert.Equal(score, Manager.GetScore());
            Assert.Equal("LEVEL 2", Text("LevelLabel"));
            Assert.False(Active("ClearRewardDialog"));
            Assert.Equal(new HashSet<int> { 1 }, Unlocked());
        }
    }

    // Clearing stage 5 shows character 13 after the reload; the change button equips it.
    [Fact]
    public void RewardStageShowsTheNewCharacterToEquip()
    {
        using (Play play = new Play(() => UserData.CurrentStage = 5))
        {
            ClearToDialog(play);
            Assert.True(play.Until(() => Active("ClearRewardDialog")));
            Assert.True(Active("ClearCharacter13Label"));
            Assert.Equal(1, UserData.GetCharacterStatus(13));

            Assert.True(play.Host.Click("ClearChangeCharacterButton"));
            Assert.False(Active("ClearRewardDialog"));
            Assert.Equal(13, UserData.SelectedCharacter);
            Assert.Equal(2, UserData.GetCharacterStatus(13));
            Assert.Equal("Player13", Player.name);
        }
    }

    // A seeded stage sets the platform count and background, and unlocks the characters of the
    // reward stages already passed (one already seen stays seen).
    [Fact]
    public void StartOnAStageSetsItsRulesAndUnlocksPassedRewards()
    {
        using (Play play = new Play(() =>
        {
            UserData.CurrentStage = 12;
            UserData.SetCharacterStatus(14, 2);
        }))
        {
            Assert.Equal(20, play.Game.MaxPlatformNumber);
            Assert.Equal(4, play.Game.BackgroundIndex);
            Assert.True(Active("Background4"));
            Assert.Equal(new HashSet<int> { 1, 13, 14 }, Unlocked());
            Assert.Equal(1, UserData.GetCharacterStatus(13));
            Assert.Equal(2, UserData.GetCharacterStatus(14));
            Assert.Equal("LEVEL 12", Text("LevelLabel"));
        }
    }

    // Rule: where the tip stops, in target widths past its centre, along x (first gap) or z (after
    // a centre landing): short of the near edge misses, inside but off the centre scores and ends
    // the streak, the centre builds it (along x: the centre landing test above), past the far edge misses.
    [Theory]
    [InlineData(false, -0.7f, false, 0, 0)]
    [InlineData(false, 0.3f, true, 1, 0)]
    [InlineData(false, 0.7f, false, 0, 0)]
    [InlineData(true, -0.7f, false, 1, 0)]
    [InlineData(true, 0f, true, 2, 2)]
    [InlineData(true, 0.3f, true, 2, 0)]
    [InlineData(true, 0.7f, false, 1, 0)]
    public void LandingDependsOnWhereTheTipStops(bool alongZ, float widths, bool lands, int score, int bonus)
    {
        using (Play play = new Play())
        {
            if (alongZ)
            {
                play.Land(0f);
            }
            Assert.Equal(!alongZ, play.Game.IsRight);
            Platform target = play.Game.TargetPlatform;
            play.Land(widths * Width(play));
            Assert.Equal(score, Manager.GetScore());
            Assert.Equal(bonus, play.Game.Bonus);
            Assert.Equal(lands, play.Game.CurrentPlatform == target);
            Assert.Equal(!lands, Active("ContinueDialog"));
        }
    }

    // Rule: centre hits add the stage twice, then (streak - 1) x stage, whether vibration is on or
    // off; an off-centre hit adds the stage and ends the streak. The "+N" label shows the same.
    [Theory]
    [InlineData(1, true, new[] { 0f, 0f, 0f, 0f }, new[] { 1, 1, 2, 3 })]
    [InlineData(2, true, new[] { 0f, 0f, 0f, 0.3f, 0f }, new[] { 2, 2, 4, 2, 2 })]
    [InlineData(1, false, new[] { 0f, 0f, 0f, 0f }, new[] { 1, 1, 2, 3 })]
    public void StreakScoresGrowWithTheStage(int stage, bool vibration, float[] offsets, int[] gains)
    {
        using (Play play = new Play(() =>
        {
            UserData.CurrentStage = stage;
            UserData.Vibration = vibration;
        }))
        {
            int before = 0;
            List<int> seen = new List<int>();
            foreach (float offset in offsets)
            {
                play.Land(offset * Width(play), 0.5f);
                seen.Add(Manager.GetScore() - before);
                Assert.Equal("+" + seen.Last(), Text("BonusLabel"));
                before = Manager.GetScore();
                play.Host.Wait(2.5f);
            }
            Assert.Equal(gains, seen);
        }
    }

    // Rule: platforms per stage band and the background wrapping over 1..8.
    [Theory]
    [InlineData(1, 6, 1)]
    [InlineData(5, 15, 5)]
    [InlineData(6, 20, 6)]
    [InlineData(9, 20, 1)]
    [InlineData(14, 20, 6)]
    [InlineData(15, 22, 7)]
    [InlineData(16, 22, 8)]
    [InlineData(270, 50, 6)]
    public void PlatformCountAndBackgroundFollowTheStage(int stage, int platforms, int background)
    {
        using (Play play = new Play(() => UserData.CurrentStage = stage))
        {
            Assert.Equal(platforms, play.Game.MaxPlatformNumber);
            Assert.Equal(background, play.Game.BackgroundIndex);
            for (int i = 1; i <= 8; i++)
            {
                Assert.Equal(i == background, Active("Background" + i));
            }
        }
    }

    // Rule: clearing a reward stage unlocks its character and shows it; closing keeps the one in use.
    // (A stage without a reward unlocks nothing: the clearing test above.)
    [Theory]
    [InlineData(5, 13)]
    [InlineData(30, 17)]
    public void ClearingARewardStageUnlocksItsCharacter(int stage, int reward)
    {
        using (Play play = new Play(() => UserData.CurrentStage = stage))
        {
            HashSet<int> unlocked = Unlocked();
            unlocked.Add(reward);
            ClearToDialog(play);
            play.Host.Wait(4f);
            Assert.True(Active("ClearCharacter" + reward + "Label"));
            Assert.True(play.Host.Click("ClearCloseRewardButton"));
            Assert.Equal(stage + 1, UserData.CurrentStage);
            Assert.False(Active("ClearRewardDialog"));
            Assert.Equal(unlocked, Unlocked());
            Assert.Equal(1, UserData.SelectedCharacter);
        }
    }

    // Rule: a clear is reported for stages under 20 and every tenth above 20.
    [Theory]
    [InlineData(19, true)]
    [InlineData(20, false)]
    [InlineData(25, false)]
    [InlineData(30, true)]
    public void StageClearsAreReportedUnder20AndEveryTenthAbove(int stage, bool reported)
    {
        using (Play play = new Play(() => UserData.CurrentStage = stage))
        {
            ClearToDialog(play);
            Assert.Equal(reported ? 1 : 0, play.Reported(".reportToFlurry(Lv_" + stage + "_Clear)"));
            Assert.Equal(stage + 1, UserData.CurrentStage);
        }
    }
}
