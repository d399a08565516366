using UnityEngine;

/// <summary>
/// Tweens the colour of a tk2d sprite, alpha included, as NGUI's TweenColor does for a widget.
/// </summary>
public class TweenColortk2d : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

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

    protected override void OnUpdate(float factor, bool isFinished)
    {
        cachedSprite.color = Color.Lerp(from, to, factor);
    }
}
