/*
 * Singleton that, in its one-time Init, attaches a vibration plugin component to its own game
 * object and forwards three light-vibration calls to it. Vibrate uses Unity's handheld vibration
 * instead.
 */
using UnityEngine;

public class CustomVibrateManager : SingletonMonoBehaviour<CustomVibrateManager>
{
    private CustomVibratePlugin _customVibratePlugin;

    protected override void Init()
    {
        base.Init();

        _customVibratePlugin = this.gameObject.AddComponent<CustomVibratePlugin>();
        _customVibratePlugin.Init();
    }

    public void VibrateLight()
    {
        _customVibratePlugin.VibrateLight();
    }
    public void VibrateLightLong()
    {
        _customVibratePlugin.VibrateLightLong();
    }

    public void VibrateSuperLight()
    {
        _customVibratePlugin.VibrateSuperLight();
    }

    public void Vibrate()
    {
        Handheld.Vibrate();
    }
}
