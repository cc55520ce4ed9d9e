/*
 * Builds the Game scene's NGUI hierarchy under one root object and hands the pieces to the scene's
 * GameManager and GameController. Build creates everything in one pass: HUD, title UI with its
 * settings menu, the gift, help, pause, continue, end, clear and clear-reward dialogs. The links
 * to the manager and controller are made last, once every object they point to exists. Some go
 * through public fields and others through Set with a field name. Words, Back and Models are small
 * builders reused by the dialogs. Most dialogs and icons are created inactive and are left for the
 * game scripts to show.
 */
using UnityEngine;
using static SceneKit;

/// <summary>
/// The Game scene's NGUI layer, joined to GameManager and GameController as the scene file joins
/// them: the play HUD, the title UI (hidden by Title on any return and by the first touch), the
/// settings, daily reward, help and pause screens, and the continue, end, clear and clear-reward
/// dialogs. The root sits far above the 3D world, so its button colliders never meet a bridge's
/// line cast or a trigger.
/// </summary>
public static class GameUI
{
    public static void Build(GameManager gameManager, GameController gameController)
    {
        // Every UI object hangs under this root, so moving or hiding it affects the whole layer.
        Transform root = Obj("UIRoot", null, new Vector3(0, 1000, 0)).transform;

        // Play HUD.
        Transform hud = Obj("HUD", root).transform;
        // The label's GameObject, not the component, is kept; it is given to GameManager as
        // _scoreLbl further down.
        GameObject score = Add<GameScoreLabel>(Label("ScoreLabel", hud, "0").gameObject, "_update", true).gameObject;
        GameObject best = Add<BestLabel>(Label("BestLabel", hud).gameObject, "_textFormat", "BEST {0}").gameObject;
        GameObject bar = Sprite("LevelProgressBar", hud, "progress_bar");
        // The same object carries the NGUI progress bar, starting empty, and LevelProgressBar. The
        // object goes to GameManager as _progressBar and the LevelProgressBar to GameController as
        // _levelBar.
        bar.AddComponent<UIProgressBar>().value = 0;
        LevelProgressBar levelBar = bar.AddComponent<LevelProgressBar>();
        Add<LevelLabel>(Label("LevelLabel", bar.transform).gameObject, "_format", "LEVEL {0}");
        // Given only to GameController, as _testCountLbl.
        UILabel testCount = Label("TestCountLabel", hud, "0");
        PauseButtonAssistant pause = Button<PauseButtonAssistant>("PauseButton", hud, "btn_pause");

        GameObject coin = Sprite("Coin", hud, "icon_coin");
        TotalCoin totalCoin = coin.AddComponent<TotalCoin>();
        Label("CoinLabel", coin.transform);
        // The "+1" starts hidden; its two 0.5 s tweens fade it to alpha 0 while moving it to y 60.
        GameObject bonusCoin = Label("BonusCoinLabel", coin.transform, "+1", false).gameObject;
        Tween<TweenAlpha>(bonusCoin, 0.5f).to = 0;
        Tween<TweenPosition>(bonusCoin, 0.5f).to = new Vector3(0, 60, 0);
        bonusCoin.AddComponent<BonusCoinLabel>();

        // Stored twice: as a UILabel in GameManager._bonusLabel and as a GameObject in
        // GameController's _bonusLabel.
        UILabel bonus = Label("BonusLabel", hud, "", false);
        Tween<TweenScale>(bonus.gameObject, 0.3f).from = new Vector3(0.5f, 0.5f, 1);
        bonus.gameObject.AddComponent<BonusLabel>();
        // Scales up from zero over 0.3 s; the Japanese text is the one set on the label.
        TweenScale perfect = Tween<TweenScale>(Words("PerfectLabel", hud, "パーフェクト！", "PERFECT!", "完美！", false).gameObject, 0.3f);
        perfect.from = Vector3.zero;

        GameObject[] hitEffects = new GameObject[4];
        // Four half-scale effects, HitEffect1 to HitEffect4 with sprites effect_hit_1 to
        // effect_hit_4, passed as one array to GameController.
        for (int i = 0; i < 4; i++)
        {
            hitEffects[i] = Sprite("HitEffect" + (i + 1), hud, "effect_hit_" + (i + 1), false);
            hitEffects[i].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            hitEffects[i].AddComponent<HitEffect>();
        }
        GameObject starBackground = Sprite("StarBackground", hud, "bg_star");
        // Alpha starts at 0 to match the tween's from value, so the first play does not jump.
        starBackground.GetComponent<UISprite>().alpha = 0;
        TweenAlpha starAlpha = Tween<TweenAlpha>(starBackground, 0.5f);
        starAlpha.from = 0;
        ParticleSystem[] stars = { Particle("StarFx1", hud), Particle("StarFx2", hud) };
        GameObject sunShaft = Sprite("SunShaft", hud, "sun_shaft");

        // Title UI.
        GameObject titleUI = Obj("TitleUI", root);
        titleUI.AddComponent<Title>();
        Transform title = titleUI.transform;
        Words("TapToStartLabel", title, "タップしてスタート", "TAP TO START", "点击开始");
        // The first frame is tap_1, matching the "tap_{0}" format with a count of 2 and a 0.5
        // delay.
        Add<CustomSpriteAnimation>(Sprite("TapHand", title, "tap_1"), "_formatName", "tap_{0}", "_number", 2, "_delay", 0.5f);

        SettingButtonAssistant setting = Button<SettingButtonAssistant>("SettingButton", title, "btn_set_off");
        // Shared origin: the gear button, its panel and every menu item start here and slide out
        // from it.
        Vector3 gearPosition = new Vector3(-250, 480, 0);
        setting.transform.localPosition = gearPosition;
        setting._gearIcon = Tween<TweenRotation>(Sprite("SettingGearIcon", setting.transform, "icon_gear", false), 0.25f);
        setting._gearIcon.to = new Vector3(0, 0, -180);
        setting._back = Sprite("SettingPanel", title, "setting_back", false).AddComponent<SettingBack>();
        setting._back.transform.localPosition = gearPosition;
        setting._back.GetComponent<UISprite>().height = 80;
        // The panel and the button point at each other, so either side can reach the other.
        setting._back._button = setting;
        GameObject sound = Obj("SoundButtons", title, default(Vector3), false);
        SoundButtonAssistant soundOn = Button<SoundButtonAssistant>("SoundButton", sound.transform, "btn_sound_on");
        SoundButtonAssistant soundOff = Button<SoundButtonAssistant>("MuteButton", sound.transform, "btn_sound_off");
        // The two sound buttons point at each other through _otherButton; only the mute one has
        // _isMute set. Their container starts hidden.
        Set(soundOn, "_otherButton", soundOff.gameObject);
        Set(soundOff, "_otherButton", soundOn.gameObject);
        Set(soundOff, "_isMute", true);
        // The order here is the slide order. Item i goes 80 × (i + 1) below the gear: sound to y
        // 400, vibrate to 320, rate to 240 and ranking to 160.
        GameObject[] items =
        {
            sound,
            Button<VibrateButtonAssistant>("VibrateButton", title, "btn_vibration_on", false).gameObject,
            Button<RateButtonAssistant>("RateButton", title, "btn_rate", false).gameObject,
            Button<RankingButtonAssistant>("RankingButton", title, "btn_ranking", false).gameObject,
        };
        // Sized from items, so an item added to the list gets its own tween.
        setting._buttons = new TweenPosition[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            items[i].transform.localPosition = gearPosition;
            setting._buttons[i] = Move(items[i], 0.2f, gearPosition + new Vector3(0, -80 * (i + 1), 0));
        }

        SkinButtonAssistant skin = Button<SkinButtonAssistant>("SkinButton", title, "btn_skin");
        skin._icon = Sprite("SkinNewIcon", skin.transform, "icon_new", false);
        GachaButtonAssistant gacha = Button<GachaButtonAssistant>("GachaButton", title, "btn_gacha");
        gacha._icon = Sprite("GachaIcon", gacha.transform, "icon_gacha", false);
        HouseAdButtonAssistant houseAd = Button<HouseAdButtonAssistant>("HouseAdButton", title, "btn_more_apps");
        Set(houseAd, "_newBadge", Sprite("HouseAdBadge", houseAd.transform, "icon_new", false));
        HelpButtonAssistant help = Button<HelpButtonAssistant>("HelpButton", title, "btn_help");
        Button<TweetButtonAssistant>("TweetButton", title, "btn_tweet");
        // The cheat button's label is created showing "1".
        Set(Button<CheatButton>("CheatButton", title, "btn_cheat"), "_label", Label("CheatStageLabel", title, "1"));
        GameObject language = Obj("LanguagePopup", title);
        language.AddComponent<UIPopupList>();
        language.AddComponent<LanguageSelection>();

        // The gift: shakes when claimable, else shows its timer; its dialogs sit outside the title.
        GiftButtonAssistant gift = Button<GiftButtonAssistant>("GiftButton", title, "btn_gift");
        Tween<TweenRotation>(gift.gameObject, 0.25f);
        // The reward manager sits on the gift button itself. Its timer label starts hidden, and
        // the manager, the gift and the skin button are linked both ways below.
        DailyRewardManager daily = Add<DailyRewardManager>(gift.gameObject, "_lblTimer", Label("GiftTimerLabel", gift.transform, "", false));
        gift._rewardManager = daily;
        daily._button = gift.GetComponent<UIButton>();
        daily._skinBtn = skin;

        Transform dialogs = Obj("Dialogs", root).transform;
        // Back returns the backdrop's TweenAlpha, which is what the manager keeps.
        daily._back = Back("InfoBack", dialogs);
        daily._dialog = Obj("InfoDialog", dialogs, default(Vector3), false);
        Words("InfoLabel", daily._dialog.transform, "次のプレゼントはまだです。\nまた来てね！", "THE NEXT GIFT IS NOT READY YET.\\nCOME BACK LATER!", "下一个礼物还没准备好。\\n请稍后再来！");
        Button<CloseDialogButtonAssistant>("CloseInfoButton", daily._dialog.transform, "btn_close");

        daily._backConfirm = Back("ConfirmBack", dialogs);
        daily._dialogConfirm = Obj("ConfirmDialog", dialogs, default(Vector3), false);
        Words("ConfirmLabel", daily._dialogConfirm.transform, "動画を見て新しいキャラクターをもらう？", "WATCH A VIDEO TO GET A NEW CHARACTER?", "观看视频领取新角色？");
        CloseConfirmDialogButtonAssistant watch = Button<CloseConfirmDialogButtonAssistant>("WatchVideoButton", daily._dialogConfirm.transform, "btn_video");
        // This button carries two assistants: the confirm closer with _watchVideo true and
        // WatchVideoButtonAssistant. The plain close button has _watchVideo false.
        watch._watchVideo = true;
        watch.gameObject.AddComponent<WatchVideoButtonAssistant>();
        Button<CloseConfirmDialogButtonAssistant>("CloseConfirmButton", daily._dialogConfirm.transform, "btn_close")._watchVideo = false;

        daily._reward = Obj("DailyRewardDialog", dialogs, default(Vector3), false);
        Words("DailyRewardLabel", daily._reward.transform, "新しいキャラクター！", "NEW CHARACTER!", "新角色！");
        daily._model = Models("DailyCharacter", daily._reward.transform);
        // _dailyReward true marks these as the daily reward's buttons. The same two types in the
        // clear-reward dialog get false.
        Button<ChangeCharacterButtonAssistant>("ChangeCharacterButton", daily._reward.transform, "btn_use")._dailyReward = true;
        Button<CloseRewardButtonAssistant>("CloseRewardButton", daily._reward.transform, "btn_close")._dailyReward = true;

        // Help: the whole panel is its OK button (TitleHelp hides the object it sits on).
        GameObject helpPanel = Button<TitleHelp>("HelpPanel", dialogs, "help_back", false).gameObject;
        Words("HelpLabel", helpPanel.transform, "長押しで橋をのばして、はなすと倒れるよ。\n次の足場にとどけば成功！", "HOLD TO GROW THE BRIDGE, RELEASE TO DROP IT.\\nREACH THE NEXT PLATFORM!", "长按让桥变长，松开让桥倒下。\\n到达下一个平台就成功！");
        Set(help, "_helpCanvas", helpPanel);

        // Pause screen. Back to title also resumes time (its ResumeButtonAssistant) and fades to Game.
        GameObject pauseScreen = Obj("PauseScreen", root, default(Vector3), false);
        // The pause button and the resume button both point at this screen as _canvas.
        Set(pause, "_canvas", pauseScreen);
        Words("PauseLabel", pauseScreen.transform, "ポーズ", "PAUSE", "暂停");
        Set(Button<ResumeButtonAssistant>("ResumeButton", pauseScreen.transform, "btn_resume"), "_canvas", pauseScreen);
        BackTitleButtonAssistant backTitle = Button<BackTitleButtonAssistant>("BackTitleButton", pauseScreen.transform, "btn_title");
        Set(backTitle, "_location", BackTitleButtonAssistant.Location.Game);
        // All three assistants sit on one object, so one click reaches each of them.
        backTitle.gameObject.AddComponent<RetryButtonAssistant>();
        Set(backTitle.gameObject.AddComponent<ResumeButtonAssistant>(), "_canvas", pauseScreen);

        // Continue dialog with its backdrop.
        GameObject continueBack = Sprite("ContinueBack", root, "back_black", false);
        GameObject continueDialog = Obj("ContinueDialog", root, default(Vector3), false);
        Transform cont = continueDialog.transform;
        UILabel continueLabel = Words("ContinueLabel", cont, "コンティニュー？", "CONTINUE?", "继续？");
        GameObject newBest = Words("NewBestLabel", cont, "ハイスコア更新！", "NEW BEST!", "新纪录！", false).gameObject;
        GameObject circle = Obj("ContinueCircle", cont);
        Pulse(circle);
        GameObject gauge = Sprite("CountDownGauge", circle.transform, "continue_gauge");
        // The countdown gauge starts with no fill.
        gauge.GetComponent<UISprite>().fillAmount = 0;
        ContinueCountDown countDown = gauge.AddComponent<ContinueCountDown>();
        VideoButtonAssistant video = Button<VideoButtonAssistant>("VideoButton", circle.transform, "btn_video");
        Set(video, "_countDown", countDown);
        Words("VideoLabel", video.transform, "動画を見て復活", "WATCH A VIDEO TO CONTINUE", "观看视频继续");
        SkipButtonAssistant skip = Button<SkipButtonAssistant>("SkipButton", cont, "btn_skip", false);
        // Skip starts hidden; its click calls the countdown's ShowEnding.
        EventDelegate.Add(skip.GetComponent<UIButton>().onClick, countDown.ShowEnding);
        Words("SkipLabel", skip.transform, "スキップ", "SKIP", "跳过");
        // The countdown gets the continue label and video button, then the skip button. The end
        // dialog is added below, once it exists.
        countDown._continue = new[] { continueLabel.gameObject, video.gameObject };
        countDown._skipBtn = skip.gameObject;

        // End dialog.
        GameObject endDialog = Obj("EndDialog", root, default(Vector3), false);
        Transform end = endDialog.transform;
        // EndDialog keeps the video coin sprite it is created with.
        endDialog.AddComponent<EndDialog>()._videoCoin = Sprite("VideoCoin", end, "icon_video_coin");
        Words("GameOverLabel", end, "ゲームオーバー", "GAME OVER", "游戏结束");
        Add<GameScoreLabel>(Label("EndScoreLabel", end, "0").gameObject, "_update", true);
        Add<BestLabel>(Label("EndBestLabel", end).gameObject, "_textFormat", "BEST {0}");
        Words("TapToRetryLabel", Button<TapToRetryButtonAssistant>("TapToRetryButton", end, "back_clear").transform, "タップしてリトライ", "TAP TO RETRY", "点击重试");
        Button<TweetButtonAssistant>("EndTweetButton", end, "btn_tweet");
        Button<RankingButtonAssistant>("EndRankingButton", end, "btn_ranking");
        // Set here rather than with the other countdown fields because the end dialog is only
        // built now.
        countDown._continueEnding = endDialog;

        // Clear dialog (the stage just cleared) and the clear-reward dialog shown after the reload.
        GameObject clearDialog = Obj("ClearDialog", root, default(Vector3), false);
        Words("ClearLabel", clearDialog.transform, "ステージクリア！", "STAGE CLEAR!", "过关！");
        // Unlike the HUD's level label, this one has _isEnding set and no format.
        Add<LevelLabel>(Label("ClearLevelLabel", clearDialog.transform).gameObject, "_isEnding", true);
        GameObject clearReward = Obj("ClearRewardDialog", root, default(Vector3), false);
        Words("ClearRewardLabel", clearReward.transform, "新しいキャラクター！", "NEW CHARACTER!", "新角色！");
        // Kept for GameManager._model; index i holds character i + 1.
        GameObject[] clearModels = Models("ClearCharacter", clearReward.transform);
        Button<ChangeCharacterButtonAssistant>("ClearChangeCharacterButton", clearReward.transform, "btn_use")._dailyReward = false;
        Button<CloseRewardButtonAssistant>("ClearCloseRewardButton", clearReward.transform, "btn_close")._dailyReward = false;

        // GameManager and GameController receive their links only after every referenced object is
        // built.
        Set(gameManager, "_endDialog", endDialog);
        Set(gameManager, "_continueDialog", continueDialog);
        Set(gameManager, "_clearDialog", clearDialog);
        Set(gameManager, "_progressBar", bar);
        Set(gameManager, "_scoreLbl", score);
        Set(gameManager, "_bestLbl", best);
        Set(gameManager, "_newBestScoreLbl", newBest);
        gameManager._back = continueBack;
        gameManager._coin = totalCoin;
        gameManager._bonusLabel = bonus;
        gameManager._dialogClearReward = clearReward;
        gameManager._model = clearModels;
        gameManager._skinBtn = skin;

        // The controller's effects, labels, star and sun-shaft parts, level bar and test counter.
        // The title UI goes through a public field.
        Set(gameController, "_hitEffect", hitEffects);
        Set(gameController, "_bonusLabel", bonus.gameObject);
        Set(gameController, "_tweenPerfectLbl", perfect);
        Set(gameController, "_starFx", stars);
        Set(gameController, "_starBg", starAlpha);
        Set(gameController, "_sunShaft", sunShaft);
        Set(gameController, "_levelBar", levelBar);
        Set(gameController, "_testCountLbl", testCount);
        gameController._titleUI = titleUI;
    }

    // A label with words: the Japanese text on the label, the English and Chinese ones in LocalizeLable.
    private static UILabel Words(string name, Transform parent, string japanese, string english, string chinese, bool active = true)
    {
        // The label shows the Japanese text; LocalizeLable holds the English and Chinese ones.
        UILabel label = Label(name, parent, japanese, active);
        Add<LocalizeLable>(label.gameObject, "_englishText", english, "_chineseText", chinese);
        return label;
    }

    // A dialog's dark backdrop, faded in by its TweenAlpha.
    private static TweenAlpha Back(string name, Transform parent)
    {
        GameObject go = Sprite(name, parent, "back_black");
        // The backdrop starts clear and fades to 0.6 alpha over 0.25 s when its tween plays.
        go.GetComponent<UISprite>().alpha = 0;
        TweenAlpha tween = Tween<TweenAlpha>(go, 0.25f);
        tween.from = 0;
        tween.to = 0.6f;
        return tween;
    }

    // The 24 character models of a reward dialog, hidden until one is shown; blank art: a label
    // naming the character.
    private static GameObject[] Models(string prefix, Transform parent)
    {
        GameObject[] models = new GameObject[24];
        for (int i = 0; i < models.Length; i++)
        {
            // With prefix "ClearCharacter", i = 0 gives the object "ClearCharacter1Label" with
            // text "CHARACTER 1".
            models[i] = Label(prefix + (i + 1) + "Label", parent, "CHARACTER " + (i + 1), false).gameObject;
        }
        return models;
    }
}
