/*
 * Swaps a UILabel's bitmap font between _fontDifferent and the label's original font, caching the
 * label and that original font lazily.
 */
using UnityEngine;

public class GUILabelFontsManager : MonoBehaviour
{
    [SerializeField]
    UIFont _fontDifferent;

    UIFont _fontOriginal;
    UILabel _label;

    public UILabel cachedLabel
    {
        get
        {
            if (_label == null)
            {
                _label = GetComponent<UILabel>();
            }

            return _label;
        }
    }

    public UIFont cachedFont
    {
        get
        {
            // The original is whatever the label holds on the first read, so it must be read
            // before SwitchFont(true); otherwise it records _fontDifferent.
            if (_fontOriginal == null)
            {
                _fontOriginal = cachedLabel.bitmapFont;
            }

            return _fontOriginal;
        }
    }

    public void SwitchFont(bool different)
    {
        if (different)
        {
            cachedLabel.bitmapFont = _fontDifferent;
        }
        else
        {
            cachedLabel.bitmapFont = cachedFont;
        }
    }
}
