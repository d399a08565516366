/*
 * Writes numbers into the UILabel on the same GameObject through a format string. When a
 * localization key is set, that format is replaced by the localized string.
 */
using UnityEngine;

public class GUICounter : MonoBehaviour
{
    private UILabel _label;
	[SerializeField] private string _format = "{0}";
    [SerializeField] private string _localizationKey = string.Empty;

    public string SetFormat
    {
        set
        {
            _format = value;
        }
    }

    private void Awake()
    {
        _label = GetComponent<UILabel>();
        if(_localizationKey != string.Empty)
        {
            Localization();
        }
    }

    private void Localization()
    {
        _format = I2.Loc.ScriptLocalization.Get(_localizationKey);
    }

    /// <summary>
    /// With a key set, the format is fetched again on every call. A language change therefore
    /// appears on the next update, and a format set through SetFormat is overwritten.
    /// </summary>
    public void SetText(int value)
    {
        if(_localizationKey != string.Empty)
        {
            Localization();
        }
        _label.text = string.Format(_format, value);
    }

    public void SetText(int value1, int value2)
    {
        if(_localizationKey != string.Empty)
        {
            Localization();
        }
        _label.text = string.Format(_format, value1,value2);
    }

    public void SetText(string value)
    {
        _label.text = value;
    }

    public void SetColor(Color value)
    {
        _label.color = value;
    }
}
