// Stand-in for NGUI's widgets (UIRect, UIWidget, UILabel, UISprite, UITexture, UIPanel, UIFont, UISlider): they hold
// their values and an effective alpha down the hierarchy; nothing is drawn.
using UnityEngine;

/// <summary>
/// Base of widgets and panels: an own alpha, and a final alpha multiplied by the nearest parent rect's.
/// </summary>
public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    /// <summary>
    /// Own alpha times the final alpha of the nearest UIRect above this object.
    /// </summary>
    public float finalAlpha
    {
        get
        {
            Transform t = transform.parent;
            while (t != null)
            {
                UIRect rect = t.GetComponent<UIRect>();
                if (rect != null)
                    return alpha * rect.finalAlpha;
                t = t.parent;
            }
            return alpha;
        }
    }

    /// <summary>
    /// Not NGUI: true when the object is active, the component enabled, the final alpha above 0.001 and the object
    /// not scaled to nothing.
    /// </summary>
    public bool isVisible
    {
        get { return gameObject.activeInHierarchy && enabled && finalAlpha > 0.001f && transform.lossyScale.x != 0f; }
    }
}

public class UIWidget : UIRect
{
    [SerializeField] Color _color = Color.white;

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public override float alpha
    {
        get { return _color.a; }
        set { _color.a = value; }
    }
}

public class UILabel : UIWidget
{
    [SerializeField] string _text = "";
    [SerializeField] UIFont _bitmapFont;

    public string text
    {
        get { return _text; }
        set { _text = value; }
    }

    public UIFont bitmapFont
    {
        get { return _bitmapFont; }
        set { _bitmapFont = value; }
    }
}

public class UISprite : UIWidget
{
    [SerializeField] string _spriteName = "";

    public string spriteName
    {
        get { return _spriteName; }
        set { _spriteName = value; }
    }
}

public class UITexture : UIWidget
{
}

public class UIPanel : UIRect
{
    [SerializeField] float _alpha = 1f;

    public override float alpha
    {
        get { return _alpha; }
        set { _alpha = Mathf.Clamp01(value); }
    }
}

/// <summary>
/// A bitmap font asset; only its name matters here.
/// </summary>
public class UIFont : MonoBehaviour
{
}

public class UISlider : MonoBehaviour
{
    [SerializeField] float _value = 1f;

    /// <summary>
    /// The fill, 0 to 1.
    /// </summary>
    public float value
    {
        get { return _value; }
        set { _value = Mathf.Clamp01(value); }
    }
}
