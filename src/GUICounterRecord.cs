/*
 * Shows a best-score caption on the UILabel of the same GameObject: either the plain caption
 * followed by a number, or the record caption followed by "!". Both captions are localized once,
 * on the first SetText call. The label switches to a second bitmap font when the current language
 * is Russian.
 */
using UnityEngine;

public class GUICounterRecord : MonoBehaviour
{
    [SerializeField] private UIFont _fontDifferent;
    private UIFont _fontOriginal;

    [SerializeField] private string _simpleFormat;
    [SerializeField] private string _recordFormat;

    [SerializeField] private string _localizationKeySimple;
    [SerializeField] private string _localizationKeyRecord;

    private UILabel _label;

    /// <summary>
    /// Last number shown by SetText(int, bool). Reset rebuilds the plain caption with it.
    /// </summary>
    private int _buffer;

    private bool _isLocalized;

    public UILabel cachedLabel
    {
        get
        {
            if(_label == null)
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
            if(_fontOriginal == null)
            {
                _fontOriginal = cachedLabel.bitmapFont;
            }
            return _fontOriginal;
        }
    }

    private void Awake()
    {
        _label = GetComponent<UILabel>();
    }

    /// <summary>
    /// Example with plain caption "BEST " and value 42: the text becomes "BEST 42". With record
    /// true, only the record caption and "!" show, but 42 is still kept for Reset.
    /// </summary>
    public void SetText(int value, bool record = false)
    {
        Localize();
        if(!record)
        {
            _label.text = string.Format("{0}{1}", _simpleFormat, value);
        }
        else
        {
            _label.text = string.Format("{0}!", _recordFormat);
        }
        _buffer = value;
    }

    public void SetText(string value)
    {
        Localize();
        _label.text = string.Format("{0}",value);
    }

    public void SetText(bool record)
    {
        Localize();
        _label.text = string.Format("{0}",(record)? _recordFormat: _simpleFormat);
    }

    private void Localize()
    {
        if(!_isLocalized)
        {
            // The captions are replaced only when both keys are non-empty; otherwise the inspector
            // strings stay. The flag is set either way, so this block runs at most once.
            if(_localizationKeySimple != string.Empty && _localizationKeyRecord != string.Empty)
            {
                _simpleFormat = I2.Loc.ScriptLocalization.Get(_localizationKeySimple);
                _recordFormat = I2.Loc.ScriptLocalization.Get(_localizationKeyRecord);
                if(I2.Loc.LocalizationManager.CurrentLanguage == "Russian")
                {
                    SwitchFont(true);                        
                }
            }
            _isLocalized = true;
        }
    }

    public void Reset()
    {
        _label.text = string.Format("{0}{1}", _simpleFormat, _buffer);
    }

    private void SwitchFont(bool different)
    {
        if(different)
        {
            cachedLabel.bitmapFont = _fontDifferent;
        }
        else
        {
            cachedLabel.bitmapFont = cachedFont;
        }
    }
}
