using UnityEngine;

/// <summary>
/// Tweens the scale of a tk2d sprite (its own scale, not the transform's), as NGUI's TweenScale
/// does for a transform.
/// </summary>
public class TweenScale2dtk : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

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
        cachedSprite.scale = Vector3.Lerp(from, to, factor);
    }
}
