using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One run of the app through the host, on a fresh save folder, played as a person would.
/// </summary>
public sealed class Play : IDisposable
{
    /// <summary>World length a bridge gains in one held frame (Bridge's step times its 0.1 scale).</summary>
    private const float GROWTH = 0.075f;

    public readonly string SaveDir = Path.Combine(Path.GetTempPath(), "play-" + Guid.NewGuid().ToString("N"));
    public readonly StringWriter Output = new StringWriter();
    public GameHost Host;

    /// <summary>Starts the app; seed writes saved data first, as an earlier run would have.</summary>
    public Play(Action seed = null)
    {
        CacheData.Entity = new CacheData();
        UnityProjectSetting.Entity = new UnityProjectSetting();
        if (seed != null)
        {
            EngineLoop.Reset(SaveDir);
            seed();
        }
        Host = new GameHost(SaveDir, Output);
    }

    /// <summary>The app started again on the same save folder.</summary>
    public void Restart()
    {
        Host = new GameHost(SaveDir, Output);
    }

    public GameController Game { get { return GameController.Instance; } }

    public List<string> Reports { get { return EngineLoop.Reports; } }

    /// <summary>How many native calls, from index from on, end with call.</summary>
    public int Reported(string call, int from = 0)
    {
        return Reports.Skip(from).Count(line => line.EndsWith(call));
    }

    /// <summary>Whether the named object is in the scene and active.</summary>
    public static bool Active(string name)
    {
        return GameObject.Find(name) != null;
    }

    /// <summary>The text of the named label.</summary>
    public static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<UILabel>().text;
    }

    /// <summary>Waits frame by frame until the condition holds (at most 10 s); whether it does.</summary>
    public bool Until(Func<bool> condition)
    {
        for (int i = 0; i < 600 && !condition(); i++)
        {
            Host.Wait(1f / 60f);
        }
        return condition();
    }

    /// <summary>Distance from the bridge's hinge to the target's centre along the way the bridge falls.</summary>
    public float Reach
    {
        get
        {
            Platform current = Game.CurrentPlatform;
            Vector3 hinge = (Game.IsRight ? current.RightAnchor : current.LeftAnchor).transform.position;
            Vector3 target = Game.TargetPlatform.transform.position;
            return Game.IsRight ? target.x - hinge.x : target.z - hinge.z;
        }
    }

    /// <summary>Holds so that the bridge's tip stops offset past the target's centre, then waits the walk out.</summary>
    public void Land(float offset, float wait = 3f)
    {
        Host.Hold(Math.Max(1, (int)Math.Round((Reach + offset) / GROWTH)) / 60f);
        Host.Wait(wait);
    }

    /// <summary>Lands on every centre up to the final platform, then waits (6 s: the next stage is loaded).</summary>
    public void ClearStage(float wait = 6f)
    {
        while (!Game.TargetPlatform.IsFinal)
        {
            Land(0f);
        }
        Land(0f, wait);
    }

    /// <summary>A bridge one growth step long; returns a moment after the continue dialog opens.</summary>
    public void Miss()
    {
        Land(-Reach, 0.5f);
        Assert.True(Until(() => Active("ContinueDialog")), "ContinueDialog did not show");
        Host.Wait(0.2f);
    }

    /// <summary>The continue dialog's video button, a video's length, then the ad network's answer.</summary>
    public void WatchVideo(string result)
    {
        Assert.True(Host.Click("VideoButton"));
        Host.Wait(3f);
        Assert.True(Host.Send("Managers", "FinishedPlayingMovieAd", result));
    }

    public void Dispose()
    {
        Directory.Delete(SaveDir, true);
    }
}
