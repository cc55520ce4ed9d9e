using UnityEngine;

/// <summary>
/// Native vibration patterns, called through the common Android plugin like the other plugins.
/// </summary>
public class CustomVibratePlugin : NativePlugin
{
    public void Init()
    {
        Init(null, string.Empty);
    }

    public void VibrateLight()
    {
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("vibrateLight");
    }

    public void VibrateLightLong()
    {
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("vibrateLightLong");
    }

    public void VibrateSuperLight()
    {
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("vibrateSuperLight");
    }
}
