// Stand-in for NGUI's widgets and controls (UIRect, UIWidget, UISprite, UITexture, UILabel, UIPanel,
// UIProgressBar/UISlider, UIToggle, UIInput, UICamera and the art assets). There is no drawing: each
// component keeps the state the game sets and reads (text, sprite name, colour, alpha, size, value).
using UnityEngine;

/// <summary>Anything with an alpha: widgets and panels.</summary>
public class UIRect : MonoBehaviour
{
    float mAlpha = 1f;
    public virtual float alpha { get { return mAlpha; } set { mAlpha = PluginMath.Clamp01(value); } }
}

public class UIWidget : UIRect
{
    Color mColor = Color.white;
    int mWidth = 100;
    int mHeight = 100;
    Texture mTexture;
    Material mMaterial;

    public int depth { get; set; }

    public Color color { get { return mColor; } set { mColor = value; } }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = PluginMath.Clamp01(value); }
    }

    public int width { get { return mWidth; } set { mWidth = System.Math.Max(0, value); } }
    public int height { get { return mHeight; } set { mHeight = System.Math.Max(0, value); } }

    public virtual Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
    public virtual Material material { get { return mMaterial; } set { mMaterial = value; } }
}

public class UIBasicSprite : UIWidget { }

public class UISprite : UIBasicSprite
{
    public string spriteName { get; set; }

    /// <summary>The art is blank, so the sprite's data is the widget's own size.</summary>
    public UISpriteData GetAtlasSprite()
    {
        return new UISpriteData { name = spriteName, width = width, height = height };
    }
}

public class UITexture : UIBasicSprite
{
    public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline }

    string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }
    public int fontSize { get; set; } = 16;
    public UIFont bitmapFont { get; set; }
    public Effect effectStyle { get; set; }
}

public class UIPanel : UIRect
{
    public int depth { get; set; }
    public UIDrawCall.Clipping clipping { get; set; }
}

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }
}

public class UISpriteData
{
    public string name;
    public int width;
    public int height;
}

public class UIAtlas : MonoBehaviour { }
public class UIFont : MonoBehaviour { }
public class UIAnchor : MonoBehaviour { }
public class UIEventTrigger : MonoBehaviour { }

public class UIProgressBar : MonoBehaviour
{
    float mValue = 1f;
    public float value { get { return mValue; } set { mValue = PluginMath.Clamp01(value); } }
}

public class UISlider : UIProgressBar { }

public class UIToggle : MonoBehaviour
{
    public bool value { get; set; }
}

public class UIInput : MonoBehaviour
{
    /// <summary>The input whose event is being handled.</summary>
    public static UIInput current;

    public UILabel label;
    string mValue = "";

    /// <summary>The typed text, shown on the label.</summary>
    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (label != null) label.text = mValue;
        }
    }
}

/// <summary>Holds what the pointer is over; the start sets these when it turns a typed line into a click.</summary>
public class UICamera : MonoBehaviour
{
    public static GameObject hoveredObject;
    public static RaycastHit lastHit;
}
