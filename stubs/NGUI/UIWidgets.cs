// Stand-in for NGUI (widgets): UIWidget, UILabel, UISprite, UIProgressBar and UIButton, holding the state src/ sets and reads.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    private float _fillAmount = 1f;

    public float fillAmount
    {
        get { return _fillAmount; }
        set { _fillAmount = Mathf.Clamp01(value); }
    }
}

public class UIProgressBar : MonoBehaviour
{
    private float _value = 1f;

    public float value
    {
        get { return _value; }
        set { _value = Mathf.Clamp01(value); }
    }
}

public class UIButton : MonoBehaviour
{
    // The calls a scene wires to the button; a click runs them after the "OnClick" message.
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;
    private bool _isEnabled = true;

    // A disabled component also counts as a disabled button; UICamera.Click refuses both.
    public bool isEnabled
    {
        get { return enabled && _isEnabled; }
        set { _isEnabled = value; }
    }

    private void OnClick()
    {
        EventDelegate.Execute(onClick);
    }
}
