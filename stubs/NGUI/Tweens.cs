// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenPosition, TweenScale, TweenRotation): they run over time
// with delay, duration, forward/reverse and onFinished, played once or ping-pong (no curves).
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    /// <summary>
    /// The tween whose onFinished delegates are running.
    /// </summary>
    public static UITweener current;

    /// <summary>
    /// Only Once and PingPong exist here; NGUI's Style also has Loop, which restarts the tween at
    /// each end.
    /// </summary>
    public enum Style { Once, PingPong }

    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool _started;
    float _startTime;
    float _duration;
    float _amountPerDelta = 1000f;
    float _factor;

    /// <summary>
    /// Change per second: 1 / duration with the sign of the play direction (1000 when the duration is 0).
    /// </summary>
    public float amountPerDelta
    {
        get
        {
            if (duration == 0f)
                return _amountPerDelta < 0f ? -1000f : 1000f;
            if (_duration != duration)
            {
                _duration = duration;
                _amountPerDelta = Mathf.Abs(1f / duration) * (_amountPerDelta < 0f ? -1f : 1f);
            }
            return _amountPerDelta;
        }
    }

    public float tweenFactor
    {
        get { return _factor; }
        set
        {
            _factor = Mathf.Clamp01(value);
            Sample(_factor, false);
        }
    }

    public AnimationOrTween.Direction direction
    {
        get { return amountPerDelta < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; }
    }

    protected void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? Time.unscaledTime : Time.time;

        if (!_started)
        {
            _started = true;
            _startTime = time + delay;
        }
        if (time < _startTime)
            return;

        _factor += amountPerDelta * delta;

        if (style == Style.PingPong && (_factor > 1f || _factor < 0f))
        {
            _factor = Mathf.Clamp01(_factor > 1f ? 2f - _factor : -_factor);
            _amountPerDelta = -_amountPerDelta;
        }

        if (_factor > 1f || _factor < 0f)
        {
            _factor = Mathf.Clamp01(_factor);
            Sample(_factor, true);
            enabled = false;

            UITweener before = current;
            current = this;
            EventDelegate.Execute(onFinished);
            current = before;
        }
        else
        {
            Sample(_factor, false);
        }
    }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        _amountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward)
            _amountPerDelta = -_amountPerDelta;
        if (!enabled)
        {
            enabled = true;
            _started = false;
        }
        Update();
    }

    public void Toggle()
    {
        if (_factor > 0f)
            _amountPerDelta = -amountPerDelta;
        else
            _amountPerDelta = Mathf.Abs(amountPerDelta);
        enabled = true;
    }

    public void ResetToBeginning()
    {
        _started = false;
        _factor = amountPerDelta < 0f ? 1f : 0f;
        Sample(_factor, false);
    }

    /// <summary>
    /// The factor reaches OnUpdate unchanged; NGUI first passes it through the tween's easing
    /// method and animation curve, so eased tweens move linearly here.
    /// </summary>
    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(factor, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}

/// <summary>
/// Tweens the alpha of the widget or panel on the same object.
/// </summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect _rect;

    UIRect cachedRect
    {
        get
        {
            if (_rect == null)
                _rect = GetComponent<UIRect>();
            return _rect;
        }
    }

    public float value
    {
        get { return cachedRect.alpha; }
        set { cachedRect.alpha = value; }
    }

    /// <summary>
    /// Old name of value.
    /// </summary>
    public float alpha
    {
        get { return value; }
        set { this.value = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Vector3.Lerp(from, to, factor);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Vector3.Lerp(from, to, factor);
    }
}

/// <summary>
/// Tweens the local rotation between two sets of Euler angles.
/// </summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value
    {
        get { return transform.localRotation; }
        set { transform.localRotation = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Quaternion.Euler(Vector3.Lerp(from, to, factor));
    }
}
