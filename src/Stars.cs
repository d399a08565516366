/*
 * Plays a burst of stars around a given point. Init builds a fixed pool of stars from a prefab.
 * Each Tween call scatters them to fresh random positions, plays their position and alpha tweens,
 * and hides the whole object once the animation time passes. Reset must run before the tweens
 * play, since it writes each tween's start and end positions.
 */
using UnityEngine;

public class Stars : MonoSingleton<Stars>
{
    [System.Serializable]
    struct AnimSettings
    {
        public int count;
        public float time;
        public float initialDist;
        public float targetDist;
        public float distOffset;
        public float angleOffset;
        public float torque;
    }

    [SerializeField]
    Transform _starPrefab;
    [SerializeField]
    AnimSettings _animSettings;

    Transform[] _stars = null;

    UISprite[] _starsRenderers = null;
    TweenPosition[] _starsTweenPosition = null;
    TweenAlpha[] _starTweenAlpha = null;
    float _initialAlpha;

    public override void Init()
    {
        base.Init();

        // All four arrays share the configured count and the same index per star; the sprite and
        // the alpha tween sit on the star's first child.
        _stars = new Transform[_animSettings.count];
        _starsRenderers = new UISprite[_animSettings.count];
        _starsTweenPosition = new TweenPosition[_animSettings.count];
        _starTweenAlpha = new TweenAlpha[_animSettings.count];

        for (int i = 0; i < _stars.Length; i++)
        {
            _stars[i] = CreateStar();
            _starsRenderers[i] = _stars[i].GetChild(0).GetComponent<UISprite>();
            _starsTweenPosition[i] = _stars[i].GetComponent<TweenPosition>();
            _starsTweenPosition[i].duration = _animSettings.time;
            _starTweenAlpha[i] = _stars[i].GetChild(0).GetComponent<TweenAlpha>();
            _starTweenAlpha[i].duration = _animSettings.time;
        }

        // The first star's alpha is kept so Reset can restore it; this needs a count of at least
        // one.
        _initialAlpha = _starsRenderers[0].color.a;
        // The pool stays hidden until Tween activates it.
        gameObject.SetActive(false);

        Reset();
    }

    Transform CreateStar()
    {
        Transform star = Instantiate(_starPrefab);
        star.parent = transform;
        star.localScale = Vector3.one;
        return star;
    }

    Vector2[] Arrange(Transform[] stars)
    {
        // Repel the stars, plotting them evenly around the unit circle
        Vector2[] offsets = new Vector2[stars.Length];
        // With 5 stars the step is 72 degrees, so star 2 faces 144 degrees plus or minus
        // angleOffset, and its offset length falls within initialDist plus or minus distOffset.
        float angleStep = 360.0f / stars.Length;
        for (int i = 0; i < stars.Length; i++)
        {
            // Look at a random angle in our assigned sector
            stars[i].rotation = Quaternion.Euler(Vector3.forward * (angleStep * i + Random.Range(-_animSettings.angleOffset, _animSettings.angleOffset)));

            // Push outwards by a random distance
            offsets[i] = stars[i].up * Random.Range(_animSettings.initialDist - _animSettings.distOffset, _animSettings.initialDist + _animSettings.distOffset);
        }

        return offsets;
    }

    void Reset()
    {
        // Separate the stars into valid, evenly distributed positions
        Vector2[] newPositions = Arrange(_stars);

        // For each star, set its initial and final positions
        for (int i = 0; i < _stars.Length; i++)
        {
            // Move the stars to their separated positions
            _stars[i].localPosition = newPositions[i];
            _starsTweenPosition[i].from = _stars[i].localPosition;

            // Translate works in the star's own space, so this moves it targetDist along its
            // rotated up axis, the direction it was pushed out, to find the end point; the next
            // Translate brings it back.
            _stars[i].Translate(0, _animSettings.targetDist, 0);
            _starsTweenPosition[i].to = _stars[i].localPosition;

            _stars[i].Translate(0, -_animSettings.targetDist, 0);
            // Alpha goes back to the stored value, whatever the previous alpha tween left.
            _starsRenderers[i].color = new Color(_starsRenderers[i].color.r, _starsRenderers[i].color.g, _starsRenderers[i].color.b, _initialAlpha);

        }
    }
	
	public void Tween(Vector3 position, bool playSound = true)
    {
        transform.localPosition = position;
        // Every call picks new random directions and distances.
        Reset();

        if (playSound) MonoSingleton<SoundController>.Instance.PlayClip((int)ESoundID.TapCup);

        gameObject.SetActive(true);
        for (int i = 0; i < _stars.Length; i++) 
        {
            _starsTweenPosition[i].ResetToBeginning();
            _starsTweenPosition[i].PlayForward();

            _starTweenAlpha[i].ResetToBeginning();
            _starTweenAlpha[i].PlayForward();
        }

        // After the tween time, OnTweenComplete deactivates the object until the next Tween.
        Invoke("OnTweenComplete", _animSettings.time);
    }

    void OnTween(float value)
    {
        for (int i = 0; i < _stars.Length; i++)
        {
            _stars[i].localPosition = _stars[i].up * value;
            _stars[i].GetChild(0).Rotate(Vector3.forward * _animSettings.torque);

            // Alpha from the current distance between the target and initial distances
            float a = Mathf.InverseLerp(_animSettings.targetDist, _animSettings.initialDist, value);

            _starsRenderers[i].color = new Color(_starsRenderers[i].color.r, _starsRenderers[i].color.g, _starsRenderers[i].color.b, a);
        }
    }

    void OnTweenComplete()
    {
        gameObject.SetActive(false);
    }
}
