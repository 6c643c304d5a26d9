// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UISlider, UIPanel, UIInput): plain state the game reads and writes, nothing drawn.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    // The alpha is the colour's own alpha, kept between 0 and 1.
    public float alpha
    {
        get { return color.a; }
        set { color = new Color(color.r, color.g, color.b, Math.Clamp(value, 0f, 1f)); }
    }
}

public class UILabel : UIWidget
{
    private string mText = string.Empty;

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
}

public class UISlider : MonoBehaviour
{
    private float mValue = 1f;

    // Kept between 0 and 1, so a bar counted down by steps lands on exactly 0.
    public float value
    {
        get { return mValue; }
        set { mValue = float.IsNaN(value) ? 0f : Math.Clamp(value, 0f, 1f); }
    }

    // The same value under its older NGUI name.
    public float sliderValue
    {
        get { return value; }
        set { this.value = value; }
    }
}

// The game only shows and hides its panels (Component.active); a panel carries no state of its own.
public class UIPanel : MonoBehaviour
{
}

public class UIInput : MonoBehaviour
{
    private string mValue = string.Empty;

    public string value
    {
        get { return mValue; }
        set { mValue = value ?? string.Empty; }
    }
}
