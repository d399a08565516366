using UnityEngine;

/// <summary>
/// Tweens the background colour of the camera on the same object.
/// </summary>
public class TweenColorCamera : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    Camera _camera;

    Camera cachedCamera
    {
        get
        {
            if (_camera == null)
                _camera = GetComponent<Camera>();
            return _camera;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        cachedCamera.backgroundColor = Color.Lerp(from, to, factor);
    }
}
