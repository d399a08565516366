// Stand-in for NGUI's UIButton, UIToggle and UIInput: they answer the OnClick message / a submit and run their
// EventDelegate lists with the static current set.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    /// <summary>
    /// The button whose onClick delegates are running.
    /// </summary>
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>
    /// The component is enabled and, when the object has a 2D collider, so is the collider.
    /// </summary>
    public bool isEnabled
    {
        get
        {
            if (!enabled)
                return false;
            Collider2D col = GetComponent<Collider2D>();
            return col == null || col.enabled;
        }
    }

    void OnClick()
    {
        if (!isEnabled)
            return;
        UIButton before = current;
        current = this;
        EventDelegate.Execute(onClick);
        current = before;
    }
}

public class UIToggle : MonoBehaviour
{
    /// <summary>
    /// The toggle whose onChange delegates are running.
    /// </summary>
    public static UIToggle current;

    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool _isActive;
    bool _started;

    /// <summary>
    /// Before Start only stored; after Start a change runs onChange, unless another toggle's onChange is running.
    /// </summary>
    public bool value
    {
        get { return _started ? _isActive : startsActive; }
        set
        {
            if (!_started)
            {
                startsActive = value;
                return;
            }
            if (_isActive == value)
                return;
            _isActive = value;
            if (current == null)
            {
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
    }

    void Start()
    {
        _isActive = startsActive;
        _started = true;
    }

    void OnClick()
    {
        if (enabled)
            value = !value;
    }
}

public class UIInput : MonoBehaviour
{
    /// <summary>
    /// The input whose onSubmit delegates are running.
    /// </summary>
    public static UIInput current;

    [SerializeField] string _value = "";

    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    public string value
    {
        get { return _value; }
        set { _value = value; }
    }

    public void Submit()
    {
        current = this;
        EventDelegate.Execute(onSubmit);
        current = null;
    }
}
