using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the engine's part for one run of the app: a fresh world, the persistent managers, the
/// scenes in build order, then typed commands run in game time.
/// </summary>
public class GameHost
{
    private readonly TextWriter _output;

    public GameHost(string saveDir, TextWriter output)
    {
        _output = output;
        EngineLoop.Reset(saveDir);
        EngineLoop.Output = output;
        // The managers' object; its SceneNavigator keeps it across scene loads. The tune is a blank clip.
        EngineLoop.Build(() => SceneKit.Add<BGMManager>(new GameObject("Managers", typeof(SceneNavigator), typeof(FadeTransition),
            typeof(AdManager), typeof(CommonNativeManager), typeof(RankingManager), typeof(ShareManager),
            typeof(CustomVibrateManager), typeof(BGMManager), typeof(MopubController)), "_bgm", new AudioClip { name = "BGM" }));
        EngineLoop.RegisterScene("Game", GameScene.Build);
        EngineLoop.RegisterScene("Collection", CollectionScene.Build);
        EngineLoop.RegisterScene("Gacha", GachaScene.Build);
        SceneManager.LoadScene("Game");
        EngineLoop.Step();
    }

    /// <summary>Runs one command line; false once it is quit.</summary>
    public bool Execute(string line)
    {
        string[] words = line.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        switch (words[0])
        {
            case "hold":
                Hold(Seconds(words));
                break;
            case "wait":
                Wait(Seconds(words));
                break;
            case "click":
                Click(words.Length > 1 ? words[1] : "");
                break;
            case "send":
                if (words.Length < 3)
                {
                    goto default;
                }
                Send(words[1], words[2], words.Length > 3 ? string.Join(" ", words, 3, words.Length - 3) : "");
                break;
            case "pick":
            case "type":
                if (words.Length < 3)
                {
                    goto default;
                }
                string text = string.Join(" ", words, 2, words.Length - 2);
                if (words[0] == "pick")
                {
                    Pick(words[1], text);
                }
                else
                {
                    Type(words[1], text);
                }
                break;
            case "pause":
            case "resume":
                EngineLoop.SetApplicationPause(words[0] == "pause");
                EngineLoop.Step();
                break;
            case "show":
                _output.Write(Show());
                break;
            case "quit":
                return false;
            default:
                _output.WriteLine("unknown " + line.Trim());
                break;
        }
        return true;
    }

    private static float Seconds(string[] words)
    {
        return words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 0f;
    }

    /// <summary>A finger on the game screen for that long, then lifted (the release read a frame later).</summary>
    public void Hold(float seconds)
    {
        EngineLoop.Press();
        EngineLoop.Run(seconds);
        EngineLoop.Release();
        EngineLoop.Step();
    }

    public void Wait(float seconds)
    {
        EngineLoop.Run(seconds);
    }

    /// <summary>An NGUI click on the active object of that name, then a frame.</summary>
    public bool Click(string name)
    {
        if (!UICamera.Click(GameObject.Find(name)))
        {
            _output.WriteLine("no " + name);
            return false;
        }
        EngineLoop.Step();
        return true;
    }

    /// <summary>A tap on an item of the active popup list of that name (it sets the list's value), then a frame.</summary>
    public bool Pick(string name, string item)
    {
        GameObject go = GameObject.Find(name);
        UIPopupList popup = go != null ? go.GetComponent<UIPopupList>() : null;
        if (popup == null || !popup.items.Contains(item))
        {
            _output.WriteLine("no " + (popup == null ? name : item));
            return false;
        }
        popup.value = item;
        EngineLoop.Step();
        return true;
    }

    /// <summary>Text typed into the active label of that name, as an NGUI input field on it sets it, then a frame.</summary>
    public bool Type(string name, string text)
    {
        GameObject go = GameObject.Find(name);
        UILabel label = go != null ? go.GetComponent<UILabel>() : null;
        if (label == null)
        {
            _output.WriteLine("no " + name);
            return false;
        }
        label.text = text;
        EngineLoop.Step();
        return true;
    }

    /// <summary>A message from the native side, as UnitySendMessage delivers it (a string argument).</summary>
    public bool Send(string objectName, string method, string argument = "")
    {
        GameObject target = GameObject.Find(objectName);
        if (target == null)
        {
            _output.WriteLine("no " + objectName);
            return false;
        }
        target.SendMessage(method, argument, SendMessageOptions.DontRequireReceiver);
        EngineLoop.Step();
        return true;
    }

    /// <summary>What the player sees and hears: the scene, labels, popups, dialogs, buttons, the platforms, music, score and stage.</summary>
    public string Show()
    {
        StringBuilder text = new StringBuilder();
        text.AppendLine("scene " + SceneManager.GetActiveScene().name);
        foreach (UILabel label in Object.FindObjectsOfType<UILabel>())
        {
            if (label.gameObject.activeInHierarchy)
            {
                text.AppendLine("label " + label.name + ": " + label.text.Replace("\n", " "));
            }
        }
        foreach (UIPopupList popup in Object.FindObjectsOfType<UIPopupList>())
        {
            if (popup.gameObject.activeInHierarchy)
            {
                text.AppendLine("popup " + popup.name + ": " + popup.value + " (" + string.Join(" ", popup.items) + ")");
            }
        }
        List<string> dialogs = new List<string>();
        foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
        {
            if (go.activeInHierarchy && (go.name.EndsWith("Dialog") || go.name.EndsWith("Screen") || go.name.EndsWith("Panel")))
            {
                dialogs.Add(go.name);
            }
        }
        text.AppendLine("dialogs: " + string.Join(" ", dialogs));
        List<string> buttons = new List<string>();
        foreach (UIButton button in Object.FindObjectsOfType<UIButton>())
        {
            if (button.gameObject.activeInHierarchy && button.isEnabled)
            {
                buttons.Add(button.name);
            }
        }
        text.AppendLine("buttons: " + string.Join(" ", buttons));
        GameController game = Object.FindObjectOfType<GameController>();
        if (game != null)
        {
            Player player = Object.FindObjectOfType<Player>();
            text.AppendLine("player " + (player != null ? At(player.transform.position) : "-"));
            text.AppendLine("current " + (game.CurrentPlatform != null ? At(game.CurrentPlatform.transform.position) : "-"));
            Platform target = game.TargetPlatform;
            if (target != null)
            {
                Vector3 size = target.Base.GetComponent<BoxCollider>().size;
                float width = game.IsRight ? target.Base.localScale.x * size.x : target.Base.localScale.z * size.z;
                text.AppendLine("target " + At(target.transform.position) + " width " + width.ToString("0.00", CultureInfo.InvariantCulture));
            }
            else
            {
                text.AppendLine("target -");
            }
        }
        GameManager manager = Object.FindObjectOfType<GameManager>();
        AudioSource music = GameObject.Find("Managers").GetComponent<AudioSource>();
        text.AppendLine("music " + (music.isPlaying ? "playing" : SceneKit.Get<bool>(music, "_playing") ? "paused" : "stopped") + (music.mute ? " muted" : ""));
        text.AppendLine("score " + (manager != null ? manager.GetScore() : UserData.CurrentScore) + " stage " + UserData.CurrentStage);
        return text.ToString();
    }

    private static string At(Vector3 p)
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", p.x, p.y, p.z);
    }
}
