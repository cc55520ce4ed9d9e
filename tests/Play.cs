using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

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

    /// <summary>Lands on the centre of every platform until the stage is cleared.</summary>
    public void ClearStage()
    {
        while (!Game.TargetPlatform.IsFinal)
        {
            Land(0f);
        }
        Land(0f, 6f);
    }

    public void Dispose()
    {
        Directory.Delete(SaveDir, true);
    }
}
