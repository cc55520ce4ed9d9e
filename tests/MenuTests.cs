/*
 * Plays the Game scene's menus (daily gift, settings, pause, share, house ad, scene loads,
 * retention, splash ads, language, scene effects, help and cheat) through the Play harness. Each
 * test builds a Play, sometimes with a setup action that writes saved data the first screen is
 * then expected to reflect. It presses named objects with play.Host.Click, advances game time with
 * Wait, and checks object activity, UserData and PlayerPrefs values, and play.Reports, the log of
 * plugin, ad and URL calls. The tests read play.Reported as a count of matching report lines from
 * a given index, so several record Reports.Count before an action to look only at what that action
 * logged. Play.Restart is used to check what survives a restart. Tests that change the UI culture
 * or the app language rely on Dispose to put both back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;
using static SceneKit;

// The Game scene's menus and services, played through the host on a fresh
// save folder.
public class MenuTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this holds the culture that was in effect
    /// before that test ran, and Dispose restores it.
    /// </summary>
    private readonly CultureInfo _culture = CultureInfo.CurrentUICulture;

    /// <summary>
    /// Runs after every test in this class. It undoes Culture and resets Localization.language,
    /// which the popup test sets to Japanese, so the next test's app does not start in another
    /// language.
    /// </summary>
    public void Dispose()
    {
        CultureInfo.CurrentUICulture = _culture;
        Localization.language = "English";
    }

    /// <summary>
    /// Called before new Play wherever the first screen depends on the device language. CultureInfo
    /// throws CultureNotFoundException for a name it does not know.
    /// </summary>
    private static void Culture(string name)
    {
        CultureInfo.CurrentUICulture = new CultureInfo(name);
    }

    // A short bridge: the player falls, the continue offer's video is not watched to the end, the
    // end dialog shows.
    private static void EndDialog(Play play)
    {
        // Used before a retry or an end tweet, both of which need this dialog up; the loss also
        // counts as a play (PlayCount rises).
        play.Miss();
        play.WatchVideo("false");
        Assert.True(Active("EndDialog"));
    }

    // Claimable gift shakes; claim → confirm → video → next character shown, equipped; then the
    // timer counts down and the gift opens the info dialog.
    [Fact]
    public void DailyRewardVideoUnlocksTheNextCharacterThenTheGiftCountsDown()
    {
        using (Play play = new Play())
        {
            // A tenth of a second of game time lets the scene start before the claimable gift's
            // rotation tween is checked.
            play.Host.Wait(0.1f);
            Assert.True(GameObject.Find("GiftButton").GetComponent<TweenRotation>().enabled);
            // On a fresh save the gift is claimable, so its countdown label stays hidden.
            Assert.False(Active("GiftTimerLabel"));

            Assert.True(play.Host.Click("GiftButton"));
            Assert.True(Active("ConfirmDialog"));
            Assert.True(play.Host.Click("WatchVideoButton"));
            Assert.False(Active("ConfirmDialog"));
            // The press only requests the ad, so character 2 stays locked (status 0) until the
            // ad's callback arrives.
            Assert.Equal("Mopub ShowRewardVideo", play.Reports.Last());
            Assert.Equal(0, UserData.GetCharacterStatus(2));
            // Stands in for the ad SDK's callback on Managers. "true" means watched to the end:
            // character 2 goes from 0 to 1 (unlocked, unseen), and a 24-hour countdown starts, so
            // the label reads 23:59:ss.
            play.Host.Send("Managers", "FinishedPlayingMovieAd", "true");
            Assert.Equal(1, UserData.GetCharacterStatus(2));
            Assert.True(Active("DailyRewardDialog"));
            Assert.True(Active("DailyCharacter2Label"));
            Assert.Matches("^23:59:[0-5][0-9]$", Text("GiftTimerLabel"));

            // Equipping from the reward dialog selects character 2, marks it seen (status 2) and
            // swaps the Player1 model for Player2.
            Assert.True(play.Host.Click("ChangeCharacterButton"));
            Assert.False(Active("DailyRewardDialog"));
            Assert.Equal(2, UserData.SelectedCharacter);
            Assert.Equal(2, UserData.GetCharacterStatus(2));
            Assert.True(Active("Player2"));
            Assert.False(Active("Player1"));

            // While the countdown runs, the gift opens the info dialog instead of the video offer.
            Assert.True(play.Host.Click("GiftButton"));
            Assert.True(Active("InfoDialog"));
            Assert.False(Active("ConfirmDialog"));
            Assert.True(play.Host.Click("CloseInfoButton"));
            Assert.False(Active("InfoDialog"));

            // After a restart the gift no longer shakes and the countdown still reads just under
            // 24 hours, so the claim time was saved.
            play.Restart();
            play.Host.Wait(1f);
            Assert.False(GameObject.Find("GiftButton").GetComponent<TweenRotation>().enabled);
            UILabel timer = GameObject.Find("GiftTimerLabel").GetComponent<UILabel>();
            string before = timer.text;
            Assert.Matches("^23:59:[0-5][0-9]$", before);
            // The sleep lets more than a wall-clock second pass, while Wait advances only 0.1 s of
            // game time. A lower label therefore shows the countdown follows the clock.
            Thread.Sleep(1100);
            play.Host.Wait(0.1f);
            // The label is fixed-width HH:MM:SS, so ordinal order is time order: "23:59:58" <
            // "23:59:59", and a rollover such as "23:58:59" < "23:59:00" still compares lower.
            Assert.True(string.CompareOrdinal(timer.text, before) < 0);
            Assert.True(play.Host.Click("GiftButton"));
            Assert.True(Active("InfoDialog"));
        }
    }

    // The last daily character hides the gift for good; closing the reward shows the skin's badge.
    [Fact]
    public void TheLastDailyCharacterHidesTheGift()
    {
        // A streak of 16 written before start makes this claim give character 17, which the test
        // treats as the last daily character.
        using (Play play = new Play(() => PlayerPrefs.SetInt("reward_streak", 16)))
        {
            play.Host.Click("GiftButton");
            play.Host.Click("WatchVideoButton");
            play.Host.Send("Managers", "FinishedPlayingMovieAd", "true");
            Assert.Equal(1, UserData.GetCharacterStatus(17));
            Assert.True(Active("DailyCharacter17Label"));
            Assert.False(Active("GiftButton"));

            // Closing instead of equipping leaves character 1 selected and 17 at status 1, so the
            // title's skin badge for a new character shows.
            Assert.True(play.Host.Click("CloseRewardButton"));
            Assert.False(Active("DailyRewardDialog"));
            Assert.True(Active("SkinNewIcon"));
            Assert.Equal(1, UserData.SelectedCharacter);

            // The gift stays hidden after a restart, so the end of the daily sequence is saved.
            play.Restart();
            Assert.False(Active("GiftButton"));
        }
    }

    // The gear opens and closes the panel; sound (saved, music muted), vibration, rate, ranking.
    [Fact]
    public void SettingsPanelSwitchesSoundAndVibrationAndOpensStoreAndRanking()
    {
        using (Play play = new Play())
        {
            // The music is the AudioSource on Managers. It is fetched again after the restart so
            // the later checks read the source present then.
            AudioSource music = GameObject.Find("Managers").GetComponent<AudioSource>();
            Assert.True(play.Host.Click("SettingButton"));
            // Half a second of game time lets the panel finish opening before its contents are
            // checked; the same wait follows each press of the gear.
            play.Host.Wait(0.5f);
            Assert.True(Active("SettingPanel"));
            // Sound and mute are one switch shown as two buttons; only the one for the current
            // state is active.
            Assert.False(Active("MuteButton"));

            Assert.True(play.Host.Click("SoundButton"));
            Assert.True(UserData.IsMute);
            Assert.True(music.mute);
            Assert.True(Active("MuteButton"));
            Assert.False(Active("SoundButton"));

            Assert.True(play.Host.Click("VibrateButton"));
            Assert.False(UserData.Vibration);
            Assert.True(play.Host.Click("RateButton"));
            // The private field _storeUrlAndroid is read by name, and the report must equal
            // "OpenURL " plus that URL exactly.
            string store = Get<string>(UnityEngine.Object.FindObjectOfType<RateButtonAssistant>(), "_storeUrlAndroid");
            Assert.StartsWith("https://play.google.com/store/apps/details?id=", store);
            Assert.Equal("OpenURL " + store, play.Reports.Last());
            Assert.True(play.Host.Click("RankingButton"));
            Assert.EndsWith("CommonPlugin.showLeaderBoard(0)", play.Reports.Last());

            Assert.True(play.Host.Click("SettingButton"));
            play.Host.Wait(0.5f);
            Assert.False(Active("SettingPanel"));
            // Closing the panel also hides its buttons, RankingButton among them.
            Assert.False(Active("RankingButton"));

            // Mute and vibration survive the restart, and with sound off the panel shows
            // MuteButton, whose press turns the music back on.
            play.Restart();
            music = GameObject.Find("Managers").GetComponent<AudioSource>();
            Assert.True(music.mute);
            Assert.False(UserData.Vibration);
            play.Host.Click("SettingButton");
            play.Host.Wait(0.5f);
            Assert.False(Active("SoundButton"));
            Assert.True(play.Host.Click("MuteButton"));
            Assert.False(UserData.IsMute);
            Assert.False(music.mute);
        }
    }

    /// <summary>
    /// Pause means time stopped, the pause screen up, the music stopped and, as the last report,
    /// the pause's ad-slot update.
    /// </summary>
    private static void AssertPaused(Play play, AudioSource music)
    {
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Active("PauseScreen"));
        Assert.False(music.isPlaying);
        Assert.EndsWith("CommonPlugin.updateAdByScene(10000)", play.Reports.Last());
    }

    // The music plays from the start; the pause button or the app going to the background;
    // resume; back to the title; a game's end, then the reloaded Game plays the music again.
    [Fact]
    public void PauseStopsTimeAndMusicAndResumeOrBackToTitleUndoesIt()
    {
        using (Play play = new Play())
        {
            AudioSource music = GameObject.Find("Managers").GetComponent<AudioSource>();
            Assert.True(music.isPlaying);
            Assert.True(play.Host.Click("PauseButton"));
            AssertPaused(play, music);
            Assert.True(play.Host.Click("ResumeButton"));
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Active("PauseScreen"));
            Assert.True(music.isPlaying);
            Assert.EndsWith("CommonPlugin.updateAdByScene(3)", play.Reports.Last());

            // Execute("pause") stands for the app going to the background and must give the same
            // paused state as the button.
            play.Host.Execute("pause");
            AssertPaused(play, music);
            // Coming back from the background does not unpause: the pause screen and a time scale
            // of 0 stay until a button is pressed.
            play.Host.Execute("resume");
            Assert.True(Active("PauseScreen"));
            Assert.Equal(0f, Time.timeScale);
            int from = play.Reports.Count;
            Assert.True(play.Host.Click("BackTitleButton"));
            // Checked anywhere after `from`, not only as the last line, since the return to the
            // title may log more after it.
            Assert.True(play.Reported("CommonPlugin.updateAdByScene(3)", from) > 0);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(music.isPlaying);

            play.Host.Wait(2f);
            EndDialog(play);
            // Compared with == rather than Assert.Null, so the check goes through
            // UnityEngine.Object's operator, which reports a destroyed object as null. The retry
            // reloads Game, and the old controller must be gone two seconds later.
            GameController ended = play.Game;
            Assert.True(play.Host.Click("TapToRetryButton"));
            play.Host.Wait(2f);
            Assert.True(ended == null);
            Assert.True(music.isPlaying);
            Assert.Equal(1f, music.volume);
        }
    }

    /// <summary>
    /// Builds the expected share line: the text, tag and store URL joined by newlines, then ", "
    /// and the image path. For example, text "Hi", tag "#t", URL "u" and path "/d/Screenshot.png"
    /// give "CommonPlugin.launchTwitterWithImage(Hi\n#t\nu, /d/Screenshot.png)".
    /// </summary>
    private static string Shared(string text, string path)
    {
        UnityProjectSetting settings = UnityProjectSetting.Entity;
        return "CommonPlugin.launchTwitterWithImage(" + text + "\n" + settings.Tag + "\n" + settings.StoreURL + ", " + path + ")";
    }

    // The title's tweet (Japanese device) and the end dialog's tweet with the stage reached.
    [Fact]
    public void TweetSharesTheTextTagStoreUrlAndScreenshot()
    {
        Culture("ja-JP");
        using (Play play = new Play())
        {
            // The capture report names only "/Screenshot.png", while the share carries the full
            // path under the save folder.
            string shot = play.SaveDir + "/Screenshot.png";
            Dictionary<ShareLocation, string> texts = UnityProjectSetting.Entity.ShareFormatDict;
            // Each share goes out after its own capture is written, at the end of the frame.
            Assert.True(play.Host.Click("TweetButton"));
            play.Host.Wait(0.05f);
            // Reports[Count - 2] means the capture line must come directly before the share line.
            Assert.Equal("CaptureScreenshot /Screenshot.png", play.Reports[play.Reports.Count - 2]);
            Assert.EndsWith(Shared(texts[ShareLocation.Title], shot), play.Reports.Last());

            // A result shares the cached stage number (set by the level-select modes).
            Culture("en-US");
            CacheData.Entity.StageNo = 2;
            EndDialog(play);
            Assert.True(play.Host.Click("EndTweetButton"));
            play.Host.Wait(0.05f);
            Assert.Equal("CaptureScreenshot /Screenshot.png", play.Reports[play.Reports.Count - 2]);
            // The miss text is a format string whose {0} takes the cached stage, here 2.
            Assert.EndsWith(Shared(string.Format(texts[ShareLocation.Miss], 2), shot), play.Reports.Last());
        }
    }

    // A new install shows the badge; a press opens the device language's page, saves the time.
    [Theory]
    [InlineData("ja-JP", "showCommonWebJPN()")]
    [InlineData("en-US", "showCommonWebUSA()")]
    public void HouseAdPressOpensTheLanguagesPageAndClearsTheBadge(string culture, string call)
    {
        Culture(culture);
        using (Play play = new Play())
        {
            // A new install has no saved press time, so the badge shows.
            Assert.True(Active("HouseAdBadge"));
            Assert.True(play.Host.Click("HouseAdButton"));
            Assert.EndsWith("CommonPlugin." + call, play.Reports.Last());
            Assert.False(Active("HouseAdBadge"));
            // The press saves DateTime.Now; the 60-second range only allows for the test's own
            // running time.
            Assert.InRange((DateTime.Now - UserData.TimeOfPushedHouseAdButton).TotalSeconds, 0, 60);
            play.Restart();
            Assert.False(Active("HouseAdBadge"));
        }
    }

    // The badge comes back once 10 whole days have passed since the last press.
    [Theory]
    [InlineData(9.9, false)]
    [InlineData(10, true)]
    public void HouseAdBadgeShowsTenDaysAfterTheLastPress(double days, bool badge)
    {
        // The press time is written before start. 9.9 days ago gives 9 whole days and no badge; 10
        // days gives 10 and the badge.
        using (Play play = new Play(() => UserData.TimeOfPushedHouseAdButton = DateTime.Now.AddDays(-days)))
        {
            Assert.Equal(badge, Active("HouseAdBadge"));
        }
    }

    // Plain loads (skins and back), a fade load (pause, back to title), the scene before, the
    // title hidden on return, the game-start report on scene 0, the ad slot per scene.
    [Fact]
    public void ScenesLoadWithAndWithoutTheFadeAndReportTheirAdSlot()
    {
        using (Play play = new Play())
        {
            // The same navigator reference is read after every load below, so it keeps
            // BeforeSceneName across scene loads.
            SceneNavigator navigator = SingletonMonoBehaviour<SceneNavigator>.Instance;
            Assert.Equal(1, play.Reported("CommonPlugin.reportToFlurry(T_GAME_START)"));
            Assert.EndsWith("CommonPlugin.updateAdByScene(3)", play.Reports.Last());
            // On the first load there is no scene before, so the name is empty.
            Assert.Equal("", navigator.BeforeSceneName);
            Assert.True(Active("TitleUI"));

            int from = play.Reports.Count;
            Assert.True(play.Host.Click("SkinButton"));
            Assert.Equal("Collection", SceneManager.GetActiveScene().name);
            Assert.Equal("Game", navigator.BeforeSceneName);
            Assert.Equal(1, play.Reported("CommonPlugin.updateAdByScene(4)", from));
            // A part of the event name is enough: no game-start report of any kind since the
            // press.
            Assert.Equal(0, play.Reported("T_GAME_START)", from));

            from = play.Reports.Count;
            Assert.True(play.Host.Click("BackButton"));
            Assert.Equal("Game", SceneManager.GetActiveScene().name);
            Assert.Equal("Collection", navigator.BeforeSceneName);
            // Returning from Collection skips the title and reports the game start again, once.
            Assert.False(Active("TitleUI"));
            Assert.Equal(1, play.Reported("CommonPlugin.reportToFlurry(T_GAME_START)", from));
            Assert.EndsWith("CommonPlugin.updateAdByScene(3)", play.Reports.Last());

            GameController before = play.Game;
            play.Host.Click("PauseButton");
            Assert.True(play.Host.Click("BackTitleButton"));
            play.Host.Wait(0.1f);
            // 0.1 s after the press the old controller is still the current one, so the fade holds
            // the load back. By 0.4 s it has been destroyed and a new Game is running.
            Assert.Same(before, play.Game);
            play.Host.Wait(0.3f);
            Assert.True(before == null);
            Assert.NotNull(play.Game);
            // Game reloaded from Game, so the scene before is Game again and the title stays
            // hidden.
            Assert.Equal("Game", navigator.BeforeSceneName);
            Assert.False(Active("TitleUI"));
            Assert.False(Active("PauseScreen"));
        }
    }

    // The install date saved on the first start; a clear and a loss each count and report a play.
    [Fact]
    public void FirstStartSavesTheInstallDateAndPlaysAndClearsAreReported()
    {
        using (Play play = new Play())
        {
            // The -1 default tells a saved 0 apart from a missing key: on the first start the
            // count is saved as 0, and no retention report is sent.
            Assert.Equal(0, PlayerPrefs.GetInt("RetentionCountKey", -1));
            // The install date is stored as DateTime.ToBinary written as a decimal string, and is
            // read back the same way.
            DateTime installed = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("InstallDateKey")));
            Assert.InRange((DateTime.Now - installed).TotalSeconds, 0, 60);
            Assert.DoesNotContain(play.Reports, line => line.Contains(".reportRetentionCount("));

            // Clearing stage 1 moves to stage 2 and reports the clear and a session play count of
            // 1; the loss after it makes 2.
            play.ClearStage();
            Assert.Equal(2, UserData.CurrentStage);
            Assert.Equal(1, play.Reported("CommonPlugin.reportToFlurry(Lv_1_Clear)"));
            Assert.Equal(1, play.Reported("CommonPlugin.reportSessionPlayCount(1)"));

            EndDialog(play);
            Assert.Equal(2, UserData.PlayCount);
            Assert.EndsWith("CommonPlugin.reportSessionPlayCount(2)", play.Reports.Last());
        }
    }

    // Whole days since install, reported once each time the count rises.
    [Theory]
    [InlineData(3, 3, 3)]
    [InlineData(5, 3, 5)]
    public void RetentionDayCountIsReportedOnlyWhenItRises(int daysAgo, int count, int saved)
    {
        using (Play play = new Play(() =>
        {
            // Written in the same ToBinary-string form the app reads. For 5 days ago with a saved
            // count of 3, the count becomes 5 and one report of 5 is sent; for 3 and 3 nothing
            // changes and nothing is reported.
            PlayerPrefs.SetString("InstallDateKey", DateTime.Now.AddDays(-daysAgo).ToBinary().ToString());
            PlayerPrefs.SetInt("RetentionCountKey", count);
        }))
        {
            Assert.Equal(saved, PlayerPrefs.GetInt("RetentionCountKey"));
            List<string> reported = play.Reports.FindAll(line => line.Contains(".reportRetentionCount("));
            if (saved > count)
            {
                Assert.EndsWith("CommonPlugin.reportRetentionCount(" + saved + ")", Assert.Single(reported));
            }
            else
            {
                Assert.Empty(reported);
            }
        }
    }

    /// <summary>
    /// Reports whether a retry shows the splash ad, counting only lines after `from`. The end
    /// dialog alone must not show it. List.IndexOf(item, index) matches a whole line from that
    /// index, and 0.5 s of game time is allowed for the retry.
    /// </summary>
    private static bool RetryShowsAnAd(Play play)
    {
        int from = play.Reports.Count;
        EndDialog(play);
        Assert.Equal(-1, play.Reports.IndexOf("Mopub ShowInterstitial", from));
        Assert.True(play.Host.Click("TapToRetryButton"));
        play.Host.Wait(0.5f);
        return play.Reports.IndexOf("Mopub ShowInterstitial", from) >= 0;
    }

    // Retrying shows the splash ad only after stage 3.
    [Theory]
    [InlineData(3, false)]
    [InlineData(4, true)]
    public void RetryShowsTheSplashAdOnlyAfterStageThree(int stage, bool shown)
    {
        // Stage 3 gives no ad on retry and stage 4 gives one.
        using (Play play = new Play(() => UserData.CurrentStage = stage))
        {
            Assert.Equal(shown, RetryShowsAnAd(play));
        }
    }

    // Turned off, splash ads stay off until 30 s after being turned back on.
    [Fact]
    public void SplashAdsComeBackThirtySecondsAfterBeingTurnedOn()
    {
        using (Play play = new Play(() => UserData.CurrentStage = 4))
        {
            AdManager ads = SingletonMonoBehaviour<AdManager>.Instance;
            ads.DisableSplashAds();
            ads.EnableSplashAds();
            // Disable and Enable at once, so the 30 s count starts at `on`.
            float on = Time.time;
            play.Host.Wait(22f);
            Assert.False(RetryShowsAnAd(play));
            // RetryShowsAnAd advances time itself (the fall, the video, 0.5 s). This range checks
            // the first retry ended before the 30 s mark. The wait that follows makes up the rest;
            // if the first retry ended at 27 s, it waits 3 s more.
            Assert.InRange(Time.time - on, 25f, 30f);
            play.Host.Wait(30f - (Time.time - on));
            Assert.True(RetryShowsAnAd(play));
        }
    }

    // Labels keep their Japanese text, or take the English or Chinese one, by the system language.
    [Theory]
    [InlineData("ja-JP", "タップしてスタート")]
    [InlineData("en-US", "TAP TO START")]
    [InlineData("zh-CN", "点击开始")]
    public void LabelsFollowTheSystemLanguage(string culture, string tapToStart)
    {
        Culture(culture);
        using (Play play = new Play())
        {
            // Japanese keeps the scene's own text; English and Chinese take their translations.
            Assert.Equal(tapToStart, Text("TapToStartLabel"));
            play.Host.Click("HelpButton");
            string help = Text("HelpLabel");
            // The help text must hold real line breaks, not a backslash followed by n.
            Assert.Contains("\n", help);
            Assert.DoesNotContain("\\n", help);
        }
    }

    // The title's language popup lists Localization's languages and a pick sets the app's language.
    [Fact]
    public void LanguagePopupListsTheKnownLanguagesAndAPickSetsTheLanguage()
    {
        using (Play play = new Play())
        {
            // Host.Show describes the scene. The popup's line gives the current value, English,
            // and the two choices, English and Japanese.
            Assert.Contains("popup LanguagePopup: English (English Japanese)", play.Host.Show());
            Assert.True(play.Host.Pick("LanguagePopup", "Japanese"));
            Assert.Equal("Japanese", Localization.language);
        }
    }

    // Leaves, fish, water drops, the tap hand's frames, the water's render queue, the sun's
    // halo and the splash that turns itself off.
    [Fact]
    public void SceneDetailsDoTheirWork()
    {
        using (Play play = new Play())
        {
            Transform leaves = GameObject.Find("Leaves").transform;
            Transform fishes = GameObject.Find("Fishes").transform;
            int hidden = 0, swimming = 0;
            // Only the first six children of each group are counted. Between 3 and 4 leaves are
            // hidden and 1 or 2 fish swim. The boundary checks (child hidden-1 off, child hidden
            // on) fit the hidden leaves coming first and the swimming fish coming first.
            for (int i = 0; i < 6; i++)
            {
                hidden += leaves.GetChild(i).gameObject.activeSelf ? 0 : 1;
                swimming += fishes.GetChild(i).gameObject.activeSelf ? 1 : 0;
            }
            Assert.InRange(hidden, 3, 4);
            Assert.False(leaves.GetChild(hidden - 1).gameObject.activeSelf);
            Assert.True(leaves.GetChild(hidden).gameObject.activeSelf);
            Assert.InRange(swimming, 1, 2);
            Assert.True(fishes.GetChild(swimming - 1).gameObject.activeSelf);
            Assert.False(fishes.GetChild(swimming).gameObject.activeSelf);
            Assert.Equal(3000, GameObject.Find("Surface").GetComponent<Renderer>().materials[0].renderQueue);

            UISprite hand = GameObject.Find("TapHand").GetComponent<UISprite>();
            Light halo = GameObject.Find("Halo").GetComponent<Light>();
            List<string> frames = new List<string>();
            // Frames are sampled at 0.25, 0.75, 1.25 and 1.75 s of game time and must read tap_1,
            // tap_1, tap_2, tap_1.
            for (int i = 0; i < 4; i++)
            {
                play.Host.Wait(i == 0 ? 0.25f : 0.5f);
                frames.Add(hand.spriteName);
            }
            Assert.Equal(new[] { "tap_1", "tap_1", "tap_2", "tap_1" }, frames);
            // At 1.75 s the halo is still between 0.5 and 1.9; 2.5 s later it is 2 to three
            // decimal places.
            Assert.InRange(halo.intensity, 0.5f, 1.9f);
            play.Host.Wait(2.5f);
            Assert.Equal(2f, halo.intensity, 3);

            play.Host.Wait(1f);
            Transform drops = GameObject.Find("WaterDrops").transform;
            List<Transform> falling = new List<Transform>();
            foreach (Transform drop in drops)
            {
                if (drop.gameObject.activeSelf)
                {
                    falling.Add(drop);
                }
            }
            // After another second exactly one drop is active. Its particle system does not loop,
            // its start size is between 0.75 and 1.75, and it is still playing 5 s later.
            ParticleSystem rain = Assert.Single(falling).GetComponent<ParticleSystem>();
            Assert.False(rain.main.loop);
            Assert.InRange(rain.main.startSize.constant, 0.75f, 1.75f);
            play.Host.Wait(5f);
            Assert.True(rain.isPlaying);

            // The splash is the controller's private _waterFx. Landing at -Reach must switch it
            // on.
            GameObject splash = Get<GameObject>(play.Game, "_waterFx");
            play.Land(-play.Reach, 0f);
            Assert.True(play.Until(() => splash.activeSelf));
            float fell = Time.time;
            Assert.True(play.Until(() => !splash.activeSelf));
            // == goes through UnityEngine.Object's operator, so this shows the splash was switched
            // off after about 5 s (4.9 to 5.1) rather than destroyed.
            Assert.True(splash != null);
            Assert.InRange(Time.time - fell, 4.9f, 5.1f);
        }
    }

    // Help opens its panel (the help ad slot) and its OK hides it; the cheat button sets the
    // stage typed in its label, clamped to 1..300, and reloads the game.
    [Fact]
    public void HelpAndCheatButtonsDoTheirWork()
    {
        using (Play play = new Play())
        {
            Assert.True(play.Host.Click("HelpButton"));
            Assert.True(Active("HelpPanel"));
            // Opening help reports its own ad slot, and a press on the panel itself hides it.
            Assert.EndsWith("CommonPlugin.updateAdByScene(1000)", play.Reports.Last());
            Assert.True(play.Host.Click("HelpPanel"));
            Assert.False(Active("HelpPanel"));

            GameController before = play.Game;
            // 500 typed into the label is clamped to 300. The old controller is destroyed by the
            // reload, and the new game shows "LEVEL 300".
            Assert.True(play.Host.Type("CheatStageLabel", "500"));
            Assert.True(play.Host.Click("CheatButton"));
            Assert.Equal(300, UserData.CurrentStage);
            Assert.True(before == null);
            Assert.Equal("LEVEL 300", Text("LevelLabel"));
        }
    }
}
