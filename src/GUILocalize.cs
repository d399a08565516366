/*
 * At Start, fills the attached UILabel, and a TextMesh if one is present, with the I2 translation
 * of _locolizedKey, and switches to _fontDifferent when Russian is active. The static
 * SetSystemLanguage sets I2's current language, taking it from GameController's manual choice when
 * that is enabled.
 */
using ArabicSupport;
using I2.Loc;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class GUILocalize : MonoBehaviour
{
    [SerializeField]
    UIFont _fontDifferent;

    UIFont _fontOriginal;
    UILabel _label;

    [SerializeField]
    string _locolizedKey = "EMPTY";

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
            if (_fontOriginal == null)
            {
                _fontOriginal = cachedLabel.bitmapFont;
            }

            return _fontOriginal;
        }
    }

    void Start ()
    {
        // The attribute requires a UILabel, so this branch normally runs. A TextMesh on the same
        // object receives the same text.
        if (GetComponent<UILabel>())
        {
            GetComponent<UILabel>().text = ScriptLocalization.Get(_locolizedKey);
        }

        if (GetComponent<TextMesh>())
        {
            GetComponent<TextMesh>().text = ScriptLocalization.Get(_locolizedKey);
        }

        // Only Russian gets the other font; other languages keep the font set in the inspector.
        if (LocalizationManager.CurrentLanguage == "Russian")
        {
            SwitchFont(true);
        }
    }

    public static void SetSystemLanguage()
    {
        string lang = LocalizationManager.CurrentLanguage;
        if (GameController.Instance._manualLanguages)
        {
            // I2's language names, in the order of EManualLanguage; Brazil's Portuguese reads the Portuguese terms.
            lang = new[] { "English", "French", "Portuguese", "Portuguese", "Russian", "Chinese" }[(int)GameController.Instance._currentManualLanguage];
        }
        // The log shows the language as it was before the assignment below. Without manual
        // languages, lang already equals the current language, so the assignment leaves it
        // unchanged.
        Debug.Log("Turn sys language: " + Application.systemLanguage + " " + LocalizationManager.CurrentLanguage +
                  "." + LocalizationManager.CurrentRegion);
        LocalizationManager.CurrentLanguage = lang;
    }

    void SwitchFont(bool different)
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
