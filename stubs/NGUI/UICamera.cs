// Stand-in for NGUI (UICamera, NGUIMath): the click path the host uses and the overlay helper.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    // True while a touch is over a UI element; the host taps the game screen, so it stays false unless set.
    public static bool isOverUI;

    // A tap on go: refused when go is missing, inactive or has a disabled UIButton; else "OnClick" is sent as NGUI does.
    public static bool Click(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return false;
        }
        UIButton button = go.GetComponent<UIButton>();
        if (button != null && !button.isEnabled)
        {
            return false;
        }
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        return true;
    }
}

public static class NGUIMath
{
    // NGUI maps b's screen point into a's UI camera; here the UI and the world share one world and one
    // camera, so a simply takes b's world position.
    public static void OverlayPosition(Transform a, Transform b)
    {
        a.position = b.position;
    }
}
