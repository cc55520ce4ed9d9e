/*
 * Turns fog off only while the attached camera renders. OnPreRender saves the global fog setting
 * and OnPostRender restores it, so other cameras keep their fog.
 */
using UnityEngine;

public class FogLayer : MonoBehaviour
{
    private bool revertFogState;

    private void OnPreRender()
    {
        revertFogState = RenderSettings.fog;
        RenderSettings.fog = false;
    }

    private void OnPostRender()
    {
        RenderSettings.fog = revertFogState;
    }
}
