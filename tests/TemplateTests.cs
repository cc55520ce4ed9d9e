/*
 * Tests that build game components straight into a scene and check what they do once the engine
 * has stepped. Each test gets its own temporary save folder: the constructor points EngineLoop at
 * it, silences output and replaces the two shared singletons, CacheData.Entity and
 * UnityProjectSetting.Entity, so values set by one test do not carry into the next. Most tests
 * follow the same order: seed saved or cached values, build the objects inside an EngineLoop.Build
 * lambda, call Step once so the components start, then assert. Add is called with a component type
 * and then alternating names and values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static SceneKit;
using Random = UnityEngine.Random;

// The game's classes that its own scenes do not place, built the way a scene holding them would be.
public class TemplateTests : IDisposable
{
    /// <summary>
    /// A Guid in "N" format gives each test instance a folder name of its own, so saved data from
    /// one test never reaches another.
    /// </summary>
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "template-tests-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Kept so the level-select tests can check, with Assert.Same, that a locked button shows this
    /// exact sprite.
    /// </summary>
    private Sprite _lockSprite;

    public TemplateTests()
    {
        // Reset must run before anything reads or writes saved data, so that UserData and
        // PlayerPrefsUtility use this folder.
        EngineLoop.Reset(_dir);
        EngineLoop.Output = TextWriter.Null;
        CacheData.Entity = new CacheData();
        UnityProjectSetting.Entity = new UnityProjectSetting();
    }

    public void Dispose()
    {
        // Fresh instances again, so StageNo, StageNum or GameType set by this test do not reach
        // later code that reads the singletons.
        CacheData.Entity = new CacheData();
        UnityProjectSetting.Entity = new UnityProjectSetting();
        // Undoes the TextWriter.Null set in the constructor.
        EngineLoop.Output = Console.Out;
        // The recursive delete removes the folder together with the saved files inside it.
        Directory.Delete(_dir, true);
    }

    // The four screen-fit components on a 640x960 and a 640x1136 screen (the basis is 640x1136,
    // so only the shorter screen moves and scales the UI).
    [Theory]
    [InlineData(960, 5.0704f, 42f, 1.11f, 0.2f, 0.6f)]
    [InlineData(1136, 6f, 20f, 1f, 0.145f, 0.71f)]
    public void ScreenFitComponentsAdjustToTheScreen(int height, float cameraSize, float y, float scale, float viewX, float viewWidth)
    {
        Screen.width = 640;
        Screen.height = height;
        // AspectRateType is a nonpublic nested enum, so its value is made from its number by
        // reflection and then passed as the base aspect type to both UI adjusters.
        object iPhone5 = Enum.ToObject(typeof(UIAdjuster).GetNestedType("AspectRateType", BindingFlags.NonPublic), 1);
        Camera fitted = null, view = null;
        RectTransform moved = null, scaled = null;
        EngineLoop.Build(() =>
        {
            GameObject main = Obj("Main Camera", null, new Vector3(0f, 0f, -10f));
            main.tag = "MainCamera";
            Camera source = main.AddComponent<Camera>();
            source.orthographic = true;
            fitted = Obj("FitCamera").AddComponent<Camera>();
            fitted.gameObject.AddComponent<CameraSizeAdjuster>();
            GameObject ui = new GameObject("Header", typeof(RectTransform));
            moved = (RectTransform)ui.transform;
            Add<UIPositionAdjuster>(ui, "_baseAspectRateType", iPhone5, "_baisisPos", new Vector2(10f, 20f), "_moveDistance", new Vector2(0f, 120f));
            GameObject board = new GameObject("Board", typeof(RectTransform));
            scaled = (RectTransform)board.transform;
            Add<UIScaleAdjuster>(board, "_baseAspectRateType", iPhone5, "_scalingValue", 0.6f);
            view = Obj("ViewportCamera").AddComponent<Camera>();
            Add<UIViewport>(view.gameObject, "topLeft", Obj("TopLeft", null, new Vector3(-2f, 2.5f, 0f)).transform,
                "bottomRight", Obj("BottomRight", null, new Vector3(2f, -2.5f, 0f)).transform, "fullSize", 4f);
        });
        // One Step lets the components start and apply their adjustments before they are read.
        EngineLoop.Step();

        // On 640x960 the expected size is the 640x1136 value scaled by the height ratio: 6 × 960 /
        // 1136 ≈ 5.0704.
        Assert.Equal(cameraSize, fitted.orthographicSize, 3);
        Assert.Equal(10f, moved.anchoredPosition.x, 3);
        // Both expectations for the shorter screen fit one factor, (1136 − 960) / 960 ≈ 0.1833.
        // The move is 120 × 0.1833 = 22, so y goes from 20 to 42, and the scale is 1 + 0.6 ×
        // 0.1833 = 1.11.
        Assert.Equal(y, moved.anchoredPosition.y, 3);
        Assert.Equal(scale, scaled.localScale.x, 3);
        Assert.Equal(scale, scaled.localScale.z, 3);
        // The rects match the corners' place in a main view 10 units tall. Height is 5/10 = 0.5
        // and y is (−2.5 + 5)/10 = 0.25. On 640x1136 the view is 10 × 640/1136 ≈ 5.63 wide, which
        // gives width 4/5.63 ≈ 0.71 and x (−2 + 2.82)/5.63 ≈ 0.145.
        Assert.Equal(viewX, view.rect.x, 3);
        Assert.Equal(0.25f, view.rect.y, 3);
        Assert.Equal(viewWidth, view.rect.width, 3);
        Assert.Equal(0.5f, view.rect.height, 3);
        Assert.Equal(2f, view.orthographicSize, 3);
    }

    // The level button prefab (as Resources holds it) and the level-select menu with its page arrows:
    // cols x rows buttons a page, 100 x 50 apart, pages 640 apart. The scene's own page is replaced.
    private LevelSelectMenu BuildLevelSelect(int cols, int rows)
    {
        _lockSprite = new Sprite();
        GameObject prefab = Obj("LevelSelectButton", null, default(Vector3), false);
        Text number = Obj("StageNo", prefab.transform).AddComponent<Text>();
        prefab.AddComponent<Image>();
        prefab.AddComponent<Button>();
        prefab.AddComponent<UISprite>();
        prefab.AddComponent<BoxCollider>();
        prefab.AddComponent<UIButton>();
        Add<LevelSelectButtonAssistant>(prefab, "_lockSprite", _lockSprite, "_stageNoText", number);
        // The prefab is registered under its Resources path, so the menu can load it by
        // "Prefab/UI/LevelSelectButton" when it builds its pages.
        EngineLoop.MakePrefab(prefab);
        EngineLoop.RegisterResource("Prefab/UI/LevelSelectButton", prefab);

        Transform ui = Obj("LevelSelect").transform;
        ButtonAssistant back = Button<ButtonAssistant>("BackTable", ui);
        ButtonAssistant next = Button<ButtonAssistant>("NextTable", ui);
        GameObject menu = Obj("Menu", ui);
        // OldButton stands for the scene's own page. The tests check that it is gone once the menu
        // has built its pages.
        Obj("OldButton", Obj("Table", menu.transform).transform);
        // The 640 step along x is what places each page 640 to the right of the one before it.
        Add<GridDeployer>(menu, "Space", new Vector2(640f, 0f));
        return Add<LevelSelectMenu>(menu, "_backTableButton", back, "_nextTableButton", next,
            "_buttonNumInTable", new Vector2(cols, rows), "_space", new Vector2(100f, 50f));
    }

    // Pages built from the settings' stage count, levels above the high score locked, opened on
    // the cached stage's page, the arrows shown for it and moving the pages.
    [Fact]
    public void LevelSelectMenuBuildsPagesLocksLevelsAndMovesBetweenPages()
    {
        // 7 stages at 2x2 per page give two pages, holding 4 and 3 buttons. High score 3 leaves
        // levels 1 to 4 open, and cached stage 5 is on the second page.
        UnityProjectSetting.Entity.StageNum = 7;
        UserData.HighScore = 3;
        CacheData.Entity.StageNo = 5;
        LevelSelectMenu menu = null;
        EngineLoop.Build(() => menu = BuildLevelSelect(2, 2));
        EngineLoop.Step();

        Transform pages = menu.transform;
        Assert.Equal(2, pages.childCount);
        Assert.Equal(new[] { 4, 3 }, new[] { pages.GetChild(0).childCount, pages.GetChild(1).childCount });
        Assert.Null(GameObject.Find("OldButton"));
        // To open on the second page, the whole menu is shifted one page width to the left.
        Assert.Equal(-640f, pages.localPosition.x, 3);
        Assert.Equal(new Vector3(640f, 0f, 0f), pages.GetChild(1).localPosition);
        // Button names are stage numbers padded to five digits. Level 4 is index 3, which is
        // column 1 and row 1, so it sits at (100, −50).
        GameObject open = GameObject.Find("00004");
        Assert.Equal(new Vector3(100f, -50f, 0f), open.transform.localPosition);
        Assert.Equal("4", open.GetComponentInChildren<Text>().text);
        Assert.True(open.GetComponent<Button>().enabled);
        GameObject locked = GameObject.Find("00005");
        Assert.Same(_lockSprite, locked.GetComponent<Image>().sprite);
        Assert.False(locked.GetComponent<Button>().enabled);
        // On a locked button the first child, the stage number text, is hidden.
        Assert.False(locked.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(GameObject.Find("BackTable").activeSelf);
        // The menu opens on the last page, so only the back arrow is shown.
        Assert.Null(GameObject.Find("NextTable"));

        Assert.True(UICamera.Click(GameObject.Find("BackTable")));
        // Half a second lets the pages slide back to the first page before the position is read.
        EngineLoop.Run(0.5f);
        Assert.Equal(0f, pages.localPosition.x, 3);
        Assert.Null(GameObject.Find("BackTable"));
        Assert.NotNull(GameObject.Find("NextTable"));
    }

    // Rules: a new page every cols x rows stages (one empty page for none), rows of cols in a page
    // (GridDeployer), the arrows on a single, first and last page, a level locked above high score + 1.
    [Theory]
    [InlineData(0, 1, 0, 1, false, false)]
    [InlineData(4, 1, 3, 1, false, false)]
    [InlineData(5, 1, 4, 2, false, true)]
    [InlineData(11, 9, 9, 3, true, false)]
    public void LevelPagesRowsArrowsAndLocksFollowTheRules(int stageNum, int stageNo, int highScore, int pageCount, bool back, bool next)
    {
        UnityProjectSetting.Entity.StageNum = stageNum;
        UserData.HighScore = highScore;
        CacheData.Entity.StageNo = stageNo;
        LevelSelectMenu menu = null;
        EngineLoop.Build(() => menu = BuildLevelSelect(2, 2));
        EngineLoop.Step();

        // Worked cases: 0 stages still give one empty page. 4 stages fit one page, so no arrows
        // show. 5 stages on page one show only the next arrow. 11 stages give ceil(11/4) = 3
        // pages, and stage 9 is on the last page, so only the back arrow shows.
        Assert.Equal(pageCount, menu.transform.childCount);
        for (int i = 0; i < stageNum; i++)
        {
            // Stage index i sits on page i / 4, in slot i % 4. For example, i = 6 is page 1, slot
            // 2.
            Transform button = menu.transform.GetChild(i / 4).GetChild(i % 4);
            Assert.Equal((i + 1).ToString("D5"), button.name);
            // The column is i % 2, 100 apart, and the row is i % 4 / 2, 50 apart going down. Slot
            // 2 therefore sits at (0, −50).
            Assert.Equal(new Vector3(i % 2 * 100f, -(i % 4 / 2) * 50f, 0f), button.localPosition);
            // A level is open up to one past the high score. With high score 3, level 4 is open
            // and level 5 is locked.
            Assert.Equal(i + 1 <= highScore + 1, button.GetComponent<Button>().enabled);
        }
        Assert.Equal(back, GameObject.Find("BackTable") != null);
        Assert.Equal(next, GameObject.Find("NextTable") != null);
    }

    // An open level's button, next level and load end fade out and load Game on the right stage.
    [Theory]
    [InlineData("00003", 3)]
    [InlineData("NextLevel", 6)]
    [InlineData("LoadEnd", 5)]
    public void LevelButtonsStartGameOnTheirStage(string button, int stage)
    {
        UnityProjectSetting.Entity.StageNum = 7;
        UserData.HighScore = 4;
        CacheData.Entity.StageNo = 5;
        // This first scene holds the navigator and fade components that the level buttons use to
        // change scenes.
        EngineLoop.Build(() => new GameObject("Managers", typeof(SceneNavigator), typeof(FadeTransition)));
        // Each registered builder runs when its scene name is loaded. The GameRoot object is how
        // the test tells that Game loaded.
        EngineLoop.RegisterScene("Game", () => Obj("GameRoot"));
        EngineLoop.RegisterScene("Select", () =>
        {
            BuildLevelSelect(2, 2);
            Button<NextLevelButtonAssistant>("NextLevel", null);
            Button<LoadEndButtonAssistant>("LoadEnd", null);
        });
        SceneManager.LoadScene("Select");
        EngineLoop.Step();

        // Expected stages: button 00003 picks stage 3, NextLevel moves the cached 5 on to 6, and
        // LoadEnd keeps 5.
        Assert.True(UICamera.Click(GameObject.Find(button)));
        EngineLoop.Run(0.5f);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("GameRoot"));
        Assert.Null(GameObject.Find("Menu"));
        Assert.Equal(stage, CacheData.Entity.StageNo);
    }

    // The result screen's score label, new-record object and stage number label.
    [Fact]
    public void ResultLabelsShowTheCachedResult()
    {
        CacheData.Entity.CurrentScore = 120;
        CacheData.Entity.StageNo = 3;
        // With the flag false, the NewRecordObject hides its own object.
        CacheData.Entity.IsNewRecored = false;
        UILabel score = null;
        Text stage = null;
        GameObject record = null;
        EngineLoop.Build(() =>
        {
            score = Obj("Score").AddComponent<UILabel>();
            Add<ResultLabel>(score.gameObject, "_textFormat", "{0} pts");
            record = Obj("NewRecord");
            record.AddComponent<NewRecordObject>();
            stage = Obj("Stage").AddComponent<Text>();
            Add<GameStageNoLabel>(stage.gameObject, "_textFormat", "Stage {0}");
        });
        EngineLoop.Step();

        Assert.Equal("120 pts", score.text);
        Assert.False(record.activeSelf);
        // The label pads stage 3 to two digits before filling "Stage {0}".
        Assert.Equal("Stage 03", stage.text);
    }

    // ResultUISwitcher enables the parts under it for the result (game over without a
    // clear; all clear at the last stage or in Mini; else clear) and the game type; others are disabled.
    [Theory]
    [InlineData(false, 24, GameType.LevelSelect, 1)]
    [InlineData(true, 23, GameType.LevelSelect, 4)]
    [InlineData(true, 24, GameType.LevelSelect, 2)]
    [InlineData(true, 1, GameType.Mini, 2)]
    public void ResultSwitcherEnablesThePartsForTheResult(bool isClear, int stageNo, GameType gameType, int result)
    {
        CacheData.Entity.IsClear = isClear;
        CacheData.Entity.StageNo = stageNo;
        UnityProjectSetting.Entity.GameType = gameType;
        // ResultType is nonpublic, so its values are built from numbers. The parts use 1, 2 and 4,
        // and the other-mode switcher uses 7, which includes every result.
        Type resultType = typeof(ResultUISwitcher).GetNestedType("ResultType", BindingFlags.NonPublic);
        var parts = new Dictionary<int, UILabel>();
        UILabel otherMode = null;
        EngineLoop.Build(() =>
        {
            foreach (int r in new[] { 1, 2, 4 })
            {
                GameObject go = Obj("Result" + r);
                Add<ResultUISwitcher>(go, "_targetResultType", Enum.ToObject(resultType, r), "_targetGameType", (GameType)7);
                parts[r] = Obj("Part", go.transform).AddComponent<UILabel>();
            }
            GameObject mode = Obj("OtherMode");
            // This switcher accepts every result but clears the current game type from its mask.
            // Its part must stay disabled, which shows that the game type has to match as well as
            // the result.
            Add<ResultUISwitcher>(mode, "_targetResultType", Enum.ToObject(resultType, 7), "_targetGameType", (GameType)7 & ~gameType);
            otherMode = Obj("Part", mode.transform).AddComponent<UILabel>();
        });
        EngineLoop.Step();

        foreach (KeyValuePair<int, UILabel> part in parts)
        {
            Assert.Equal(part.Key == result, part.Value.enabled);
        }
        Assert.False(otherMode.enabled);
        // Only the parts under a switcher are toggled; the switcher component itself stays
        // enabled.
        Assert.True(UnityEngine.Object.FindObjectOfType<ResultUISwitcher>().enabled);
    }

    // In mode select GameManager.End keeps a high score per stage, reports it under the stage's
    // ranking and marks a new record only above that stage's best.
    [Fact]
    public void ModeSelectEndKeepsAHighScorePerStage()
    {
        // Starting the app in the test folder and stepping once brings a GameManager into the
        // scene.
        new GameHost(_dir, TextWriter.Null);
        EngineLoop.Step();
        UnityProjectSetting.Entity.GameType = GameType.ModeSelect;
        UserData.HighScoreDict["3"] = 80;
        GameManager manager = UnityEngine.Object.FindObjectOfType<GameManager>();
        // The score stays at 50 for both End calls that follow, so only the stored best differs
        // between the two stages.
        manager.AddScore(50);

        CacheData.Entity.StageNo = 2;
        manager.End(false);
        Assert.Equal(50, UserData.HighScoreDict["2"]);
        Assert.True(CacheData.Entity.IsNewRecored);
        Assert.Equal(50, CacheData.Entity.CurrentScore);
        // The score is reported under the ranking of the cached stage, 2.
        Assert.Contains(EngineLoop.Reports, line => line.EndsWith(".reportScore(2, 50)"));

        CacheData.Entity.StageNo = 3;
        // 50 is below stage 3's seeded best of 80, so that best is kept and no new record is
        // marked.
        manager.End(false);
        Assert.Equal(80, UserData.HighScoreDict["3"]);
        Assert.False(CacheData.Entity.IsNewRecored);
    }

    // Each type saved survives a restart of the app; an absent key gives the default.
    [Fact]
    public void PlayerPrefsUtilityRoundTripsEveryType()
    {
        DateTime when = new DateTime(2026, 12, 13, 10, 30, 15, DateTimeKind.Utc);
        PlayerPrefsUtility.Save("int", 7);
        PlayerPrefsUtility.Save("float", 2.5f);
        PlayerPrefsUtility.Save("string", "text");
        PlayerPrefsUtility.Save("decimal", 12.34m);
        PlayerPrefsUtility.Save("date", when);
        PlayerPrefsUtility.Save("true", true);
        PlayerPrefsUtility.Save("false", false);
        PlayerPrefsUtility.SaveList("list", new List<int> { 3, 1, 2 });
        PlayerPrefsUtility.SaveDict("dict", new Dictionary<string, int> { { "a", 1 }, { "b", 2 } });
        // Resetting onto the same folder acts as an app restart. Every value below must be read
        // back from saved data.
        EngineLoop.Reset(_dir);

        Assert.Equal(7, PlayerPrefsUtility.Load("int", 0));
        Assert.Equal(2.5f, PlayerPrefsUtility.Load("float", 0f));
        Assert.Equal("text", PlayerPrefsUtility.Load("string", ""));
        Assert.Equal(12.34m, PlayerPrefsUtility.Load("decimal", 0m));
        DateTime loaded = PlayerPrefsUtility.Load("date", DateTime.MinValue);
        Assert.Equal(when, loaded);
        // The Kind is checked separately because the equality assert above does not compare it.
        Assert.Equal(DateTimeKind.Utc, loaded.Kind);
        Assert.True(PlayerPrefsUtility.Load("true", false));
        Assert.False(PlayerPrefsUtility.Load("false", true));
        Assert.Equal(new List<int> { 3, 1, 2 }, PlayerPrefsUtility.LoadList<int>("list"));
        Assert.Equal(new Dictionary<string, int> { { "a", 1 }, { "b", 2 } }, PlayerPrefsUtility.LoadDict<string, int>("dict"));
        Assert.Equal(9, PlayerPrefsUtility.Load("absent", 9));
        Assert.True(PlayerPrefsUtility.Load("absent", true));
        Assert.Empty(PlayerPrefsUtility.LoadList<int>("absent"));
    }

    // A fractional percent counts its fraction; weights pick keys in proportion, never a zero weight.
    [Fact]
    public void ProbabilityCalclatorDrawsAtTheGivenRates()
    {
        // A fixed seed makes the draws repeatable from run to run.
        Random.InitState(7);
        const int n = 200000;
        int fractional = 0, whole = 0;
        var picks = new Dictionary<string, int> { { "a", 0 }, { "none", 0 }, { "b", 0 }, { "x", 0 }, { "y", 0 } };
        var weights = new Dictionary<string, int> { { "a", 1 }, { "none", 0 }, { "b", 3 } };
        var floatWeights = new Dictionary<string, float> { { "x", 0.5f }, { "y", 1.5f } };
        for (int i = 0; i < n; i++)
        {
            // Each loop pass draws once from each percent and once from each dictionary. All
            // dictionary results land in one picks table, which works because the keys of the two
            // dictionaries differ.
            fractional += ProbabilityCalclator.DetectFromPercent(12.5f) ? 1 : 0;
            whole += ProbabilityCalclator.DetectFromPercent(25) ? 1 : 0;
            picks[ProbabilityCalclator.DetermineFromDict(weights)]++;
            picks[ProbabilityCalclator.DetermineFromDict(floatWeights)]++;
        }

        // With n = 200000 the standard error is about 0.0007 at 12.5% and 0.001 at 25%, so each
        // range allows roughly 3 errors either way.
        Assert.InRange(fractional / (double)n, 0.123, 0.127);
        Assert.InRange(whole / (double)n, 0.247, 0.253);
        // Weights 1, 0 and 3 give "a" 1/4 of the draws. The float weights 0.5 and 1.5 give "x"
        // 0.5/2 = 1/4 as well.
        Assert.InRange(picks["a"] / (double)n, 0.247, 0.253);
        Assert.Equal(0, picks["none"]);
        Assert.InRange(picks["x"] / (double)n, 0.247, 0.253);
    }

    // The aim angle in degrees toward a point and the unit direction between two points.
    [Fact]
    public void VectorCalculatorGivesAimAndDirection()
    {
        Assert.Equal(90f, VectorCalculator.GetAim(Vector2.zero, new Vector2(0f, 1f)), 3);
        // The step from (1,1) to (0,1) is (−1,0), which is 180°. With the −45° case below, this
        // shows that angles span both signs, as an atan2 result does.
        Assert.Equal(180f, VectorCalculator.GetAim(new Vector2(1f, 1f), new Vector2(0f, 1f)), 3);
        Assert.Equal(-45f, VectorCalculator.GetAim(Vector2.zero, new Vector2(1f, -1f)), 3);
        // The difference is (3,4,0), of length 5, so the unit direction is (0.6, 0.8, 0).
        Vector3 direction = VectorCalculator.GetDirection(new Vector3(1f, 2f, 3f), new Vector3(4f, 6f, 3f));
        Assert.Equal(0.6f, direction.x, 4);
        Assert.Equal(0.8f, direction.y, 4);
        Assert.Equal(0f, direction.z, 4);
    }

    // Random strings of the length asked, lowercase letters only.
    [Fact]
    public void StringUtilityMakesRandomLowercaseStrings()
    {
        string first = StringUtility.GenerateRandomString(12);
        Assert.Matches("^[a-z]{12}$", first);
        // With 26^12 possible strings, two equal draws are very unlikely.
        Assert.NotEqual(first, StringUtility.GenerateRandomString(12));
        // A length of zero must give the empty string rather than fail.
        Assert.Equal("", StringUtility.GenerateRandomString(0));
    }
}
