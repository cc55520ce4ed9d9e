using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;
using Random = UnityEngine.Random;

// The Collection and Gacha scenes through the host, from the title of a fresh app.
public class CollectionGachaTests
{
    // From the press of the draw button to the character shown (handle, machine, balls, split).
    private const float Show = 2.8f;

    private static string[] Shown(string prefix, int count, string suffix = "")
    {
        return Enumerable.Range(1, count).Select(i => prefix + i + suffix).Where(Active).ToArray();
    }

    private static void Enter(Play play, string button, string scene)
    {
        Assert.True(play.Host.Click(button));
        play.Host.Wait(0.1f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    // The one character the machine shows.
    private static int Drawn()
    {
        return int.Parse(Assert.Single(Shown("GachaCharacter", 8)).Substring("GachaCharacter".Length));
    }

    // Draws once and waits for the model; returns the character shown (2..8).
    private static int Draw(Play play)
    {
        Assert.True(play.Host.Click("UseGachaButton"));
        play.Host.Wait(Show);
        return Drawn();
    }

    private static void Dismiss(Play play)
    {
        play.Host.Wait(1.1f);
        Assert.True(play.Host.Click("ResultButton"));
    }

    // The skin button (new icon for the unseen character 3) opens Collection; a press on 3
    // selects it, saves it and marks it seen; back returns to Game, which then plays character 3.
    [Fact]
    public void CollectionSelectsACharacterThatGameThenPlays()
    {
        using (Play play = new Play(() => { UserData.SetCharacterStatus(3, 1); UserData.SetCharacterStatus(5, 2); }))
        {
            Assert.True(Active("SkinNewIcon"));
            Enter(play, "SkinButton", "Collection");
            Assert.Equal(new[] { "Character1SelectIcon" }, Shown("Character", 24, "SelectIcon"));
            Assert.Equal(new[] { "Character3NewIcon" }, Shown("Character", 24, "NewIcon"));
            Assert.Equal(new[] { "Character1Model", "Character3Model", "Character5Model" },
                Shown("Character", 24, "Model"));
            Assert.True(Active("Character4Cover"));

            Assert.True(play.Host.Click("Character3Button"));
            Assert.Equal(3, UserData.SelectedCharacter);
            Assert.Equal(2, UserData.GetCharacterStatus(3));
            Assert.True(Active("Character3SelectIcon"));
            Assert.False(Active("Character3NewIcon"));
            Assert.False(Active("Character1SelectIcon"));

            Enter(play, "BackButton", "Game");
            Assert.Equal(new[] { "Player3" }, Shown("Player", 24));
        }
    }

    // The gacha button (icon with 250 coins) opens Gacha; a draw spends 100 (the label counts
    // down), plays the machine and shows a character 2..8, now unlocked; the result is ignored
    // until the show ends, then dismissed; the next draw leaves 50 and hides the button.
    [Fact]
    public void GachaDrawSpendsCoinsAndUnlocksACharacter()
    {
        using (Play play = new Play(() => UserData.SetTotalCoin(250)))
        {
            Assert.True(Active("GachaIcon"));
            Enter(play, "GachaButton", "Gacha");
            Assert.Equal("250", Text("CoinLabel"));

            Assert.True(play.Host.Click("UseGachaButton"));
            Assert.Equal(150, UserData.GetTotalCoin());
            Assert.False(play.Host.Click("UseGachaButton"));
            UISprite machine = GameObject.Find("GachaMachine").GetComponent<UISprite>();
            var labels = new List<string> { Text("CoinLabel") };
            var seen = new HashSet<string>();
            for (int frame = 1; frame < Show * 60; frame++)
            {
                play.Host.Wait(1 / 60f);
                if (labels[labels.Count - 1] != Text("CoinLabel"))
                {
                    labels.Add(Text("CoinLabel"));
                }
                seen.Add(machine.spriteName);
                seen.UnionWith(new[] { "SmallBall", "BigBall" }.Where(Active));
            }
            Assert.Equal(Enumerable.Range(0, 11).Select(i => (250 - 10 * i).ToString()), labels);
            Assert.Equal(new[] { "BigBall", "SmallBall", "gacha_machine_1", "gacha_machine_2", "gacha_machine_3" }, seen.OrderBy(x => x, StringComparer.Ordinal));
            Assert.True(Active("Aura"));
            int drawn = Drawn();
            Assert.InRange(drawn, 2, 8);
            Assert.Equal(1, UserData.GetCharacterStatus(drawn));

            Assert.True(play.Host.Click("ResultButton"));
            Assert.True(Active("Aura"));
            Dismiss(play);
            Assert.False(Active("Aura"));
            Assert.Empty(Shown("GachaCharacter", 8));
            Assert.False(Active("BigBall"));
            Assert.True(play.Host.Click("UseGachaButton"));
            Assert.Equal(50, UserData.GetTotalCoin());
            play.Host.Wait(0.1f);
            Assert.False(Active("UseGachaButton"));
        }
    }

    // Items: locked (cover, no model, a press selects nothing), new (new icon) or seen; character 1 is
    // always open. The title's skin icon shows only for a new character among 2..24.
    [Theory]
    [InlineData(1, 0, true, false, false)]
    [InlineData(1, 1, true, true, false)]
    [InlineData(4, 0, false, false, false)]
    [InlineData(24, 1, true, true, true)]
    [InlineData(24, 2, true, false, false)]
    public void ItemsShowTheirStatusAndOpenOnesAreSelected(int id, int status, bool open, bool isNew, bool skinIcon)
    {
        using (Play play = new Play(() => { UserData.SetCharacterStatus(id, status); UserData.SelectedCharacter = 2; UserData.SetCharacterStatus(2, 2); }))
        {
            Assert.Equal(skinIcon, Active("SkinNewIcon"));
            Enter(play, "SkinButton", "Collection");
            string item = "Character" + id;
            Assert.Equal(!open, Active(item + "Cover"));
            Assert.Equal(open, Active(item + "Model"));
            Assert.Equal(isNew, Active(item + "NewIcon"));

            Assert.True(play.Host.Click(item + "Button"));
            Assert.Equal(open ? id : 2, UserData.SelectedCharacter);
            Assert.Equal(open ? 2 : status, UserData.GetCharacterStatus(id));
            Assert.Equal(open, Active(item + "SelectIcon"));
            Assert.False(Active(item + "NewIcon"));
        }
    }

    // One select icon at a time, across presses and a restart; a seen character stays seen.
    [Fact]
    public void OnlyTheLastPressedItemIsSelected()
    {
        using (Play play = new Play(() => { UserData.SetCharacterStatus(3, 2); UserData.SetCharacterStatus(6, 1); UserData.SelectedCharacter = 3; }))
        {
            Enter(play, "SkinButton", "Collection");
            Func<string[]> selected = () => Shown("Character", 24, "SelectIcon");
            Assert.Equal(new[] { "Character3SelectIcon" }, selected());
            play.Host.Click("Character6Button");
            Assert.Equal(new[] { "Character6SelectIcon" }, selected());
            play.Host.Click("Character1Button");
            Assert.Equal(new[] { "Character1SelectIcon" }, selected());
            play.Host.Click("Character3Button");
            Assert.Equal(new[] { "Character3SelectIcon" }, selected());

            play.Restart();
            Assert.False(Active("SkinNewIcon"));
            Enter(play, "SkinButton", "Collection");
            Assert.Equal(new[] { "Character3SelectIcon" }, selected());
            Assert.False(Active("Character6NewIcon"));
        }
    }

    // The 100-coin threshold: the title's icon above 100, the draw button at 100 or more, hidden
    // after a draw that leaves less than 100.
    [Theory]
    [InlineData(99, false, false, false)]
    [InlineData(100, false, true, false)]
    [InlineData(101, true, true, false)]
    [InlineData(200, true, true, true)]
    public void CoinsDecideTheIconAndTheDrawButton(int coins, bool icon, bool canDraw, bool drawAgain)
    {
        using (Play play = new Play(() => UserData.SetTotalCoin(coins)))
        {
            Assert.Equal(icon, Active("GachaIcon"));
            Enter(play, "GachaButton", "Gacha");
            Assert.Equal(canDraw, Active("UseGachaButton"));
            if (canDraw)
            {
                Draw(play);
                Assert.Equal(coins - 100, UserData.GetTotalCoin());
                Assert.Equal(drawAgain, Active("UseGachaButton"));
            }
        }
    }

    // Draws show every character 2..8 and only those; a draw raises a status from 0 to 1 and
    // leaves a known one (1 or 2: the same branch) as it was; the others are untouched.
    [Theory]
    [InlineData(0, 1)]
    [InlineData(2, 2)]
    public void DrawsPickCharacters2To8AndOnlyUnlockLockedOnes(int status, int after)
    {
        const int draws = 40;
        using (Play play = new Play(() =>
        {
            UserData.SetTotalCoin(100 * draws);
            for (int id = 2; id <= 24; id++)
            {
                UserData.SetCharacterStatus(id, status);
            }
        }))
        {
            Random.InitState(12345);
            Enter(play, "GachaButton", "Gacha");
            var drawn = new HashSet<int>();
            for (int i = 0; i < draws; i++)
            {
                drawn.Add(Draw(play));
                Dismiss(play);
                for (int id = 1; id <= 24; id++)
                {
                    Assert.Equal(id == 1 ? 2 : drawn.Contains(id) ? after : status, UserData.GetCharacterStatus(id));
                }
            }
            Assert.Equal(Enumerable.Range(2, 7), drawn.OrderBy(id => id));
        }
    }
}
