using UnityEngine;

/// <summary>
/// Tweens the alpha of a tk2d sprite, as NGUI's TweenAlpha does for a widget.
/// </summary>
public class TweenAlphatk2d : UITweener
{
    public float from = 1f;
    public float to = 1f;

    tk2dBaseSprite _sprite;

    tk2dBaseSprite cachedSprite
    {
        get
        {
            if (_sprite == null)
                _sprite = GetComponent<tk2dBaseSprite>();
            return _sprite;
        }
    }

    public float value
    {
        get { return cachedSprite.color.a; }
        set
        {
            Color color = cachedSprite.color;
            color.a = value;
            cachedSprite.color = color;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}
