/*
 * Plays a timed intro animation each time the object is enabled. Gate and world position tweens
 * replay, ten sound cues fire on a fixed schedule, and sprite and ring colors step through
 * _colors. OnEnable resets the color counters and calls ResetToBeginning. ResetToBeginning can
 * also be called again to replay gates, worlds, sounds and colors; the color indices then carry on
 * from where the previous run left them.
 */
using System.Collections;
using UnityEngine;

public class OtherGames : MonoSingleton<OtherGames>
{
    [SerializeField]
    TweenPosition[] _worldsTweenPositions;

    [SerializeField]
    TweenPosition[] _gatesTweenPositions;

    /// <summary>
    /// Built lazily on the first enable from the gate tweens, index for index.
    /// </summary>
    Transform[] _gatesTransforms;

    [SerializeField]
    Color[] _colors;

    int _currentColor;

    [SerializeField]
    UISprite[] _colorizeSprites;

    [SerializeField]
    AudioSource[] _audioSources;

    [SerializeField]
    TweenAlpha _taButtonNO;

    int currentRingColor;

    [SerializeField]
    UISprite _ring1_1;

    [SerializeField]
    UISprite _ring1_2;

    [SerializeField]
    UISprite _ring2_1;

    [SerializeField]
    UISprite _ring2_2;

    [SerializeField]
    UISprite _ring3_1;

    [SerializeField]
    UISprite _ring3_2;

    [SerializeField]
    UISprite _ring4_1;

    [SerializeField]
    UISprite _ring4_2;

    [SerializeField]
    UISprite _ring5_1;

    [SerializeField]
    UISprite _ring5_2;

    #region Init

    public override void Init()
    {
        base.Init();
    }

    void Initialize()
    {
        _gatesTransforms = new Transform[_gatesTweenPositions.Length];

        for (int i = 0; i < _gatesTweenPositions.Length; i++)
        {
            _gatesTransforms[i] = _gatesTweenPositions[i].transform;
        }
    }

    #endregion

    void OnEnable()
    {
        // Every enable starts the rings from the first color.
        currentRingColor = 0;

        if (_gatesTransforms == null)
        {
            Initialize();
        }

        #region Questions Button

        _taButtonNO.value = 0f;
        _taButtonNO.ResetToBeginning();
        _taButtonNO.PlayForward();
        #endregion

        #region Ending Floors

        foreach (TweenPosition worldTween in _worldsTweenPositions)
        {
            worldTween.ResetToBeginning();
            worldTween.PlayForward();
        }

        #endregion

        // _audioSources needs at least five entries, because SoundsController plays indices 1 to
        // 4.
        _audioSources[0].Play();

        _currentColor = 0;
        for (int i = 0; i < _colorizeSprites.Length; i++)
        {
            _colorizeSprites[i].color = _colors[_currentColor];

            // Sprites 4 to 11 are dimmed to 0.3 alpha. The alpha is set again after every color
            // assignment, because assigning a color also replaces the alpha.
            if (i >= 4 && i < 12)
            {
                _colorizeSprites[i].alpha = 0.3f;
            }
        }

        ResetToBeginning();
    }

    public void ResetToBeginning()
    {
        RingColorize();

        for (int i = 0; i < _gatesTweenPositions.Length; i++)
        {
            // Each gate transform is snapped to its from position before the rewind, so it visibly
            // starts there.
            _gatesTransforms[i].localPosition = _gatesTweenPositions[i].from;
            _gatesTweenPositions[i].ResetToBeginning();
            _gatesTweenPositions[i].PlayForward();
        }

        foreach (TweenPosition worldTween in _worldsTweenPositions)
        {
            worldTween.ResetToBeginning();
            worldTween.PlayForward();
        }

        StartCoroutine(SoundsController());
        StartCoroutine(ChangeColor());
    }

    /// <summary>
    /// Recolors at 0.59 s with the current color, then advances the index and recolors at 2.26 s,
    /// then advances once more. For example, with four colors and _currentColor at 0, the sprites
    /// take color 0 and then color 1, and the index ends at 2 for the next ResetToBeginning.
    /// </summary>
    IEnumerator ChangeColor()
    {
        yield return new WaitForSeconds(0.59f);
        for (int i = 0; i < _colorizeSprites.Length; i++)
        {
            _colorizeSprites[i].color = _colors[_currentColor];

            if (i >= 4 && i < 12)
            {
                _colorizeSprites[i].alpha = 0.3f;
            }
        }

        yield return new WaitForSeconds(1.67f);
        _currentColor++;
        if (_currentColor >= _colors.Length)
        {
            _currentColor = 0;
        }

        for (int i = 0; i < _colorizeSprites.Length; i++)
        {
            _colorizeSprites[i].color = _colors[_currentColor];

            if (i >= 4 && i < 12)
            {
                _colorizeSprites[i].alpha = 0.3f;
            }
        }

        _currentColor++;
        if (_currentColor >= _colors.Length)
        {
            _currentColor = 0;
        }
    }

    /// <summary>
    /// Cue times from the start are 0.43, 0.51, 0.54, 1.30, 1.73, 2.24, 2.27, 2.53, 2.93 and 3.33
    /// s. Source 1 plays six of them.
    /// </summary>
    IEnumerator SoundsController()
    {
        yield return new WaitForSeconds(0.43f);
        _audioSources[1].Play();

        yield return new WaitForSeconds(0.08f);
        _audioSources[2].Play();

        yield return new WaitForSeconds(0.03f);
        _audioSources[4].Play();

        yield return new WaitForSeconds(0.76f);
        _audioSources[1].Play();
        yield return new WaitForSeconds(0.43f);
        _audioSources[1].Play();

        yield return new WaitForSeconds(0.51f);
        _audioSources[2].Play();

        yield return new WaitForSeconds(0.03f);
        _audioSources[3].Play();
        yield return new WaitForSeconds(0.26f);
        _audioSources[1].Play();
        yield return new WaitForSeconds(0.4f);
        _audioSources[1].Play();
        yield return new WaitForSeconds(0.4f);
        _audioSources[1].Play();
    }

    void RingColorize()
    {
        #region Ring1

        _ring1_1.color = _ring1_2.color = _colors[currentRingColor];

        #endregion

        #region Ring2

        // Ring n takes the color n-1 steps after currentRingColor. The index wraps by one
        // subtraction of _colors.Length.
        _ring2_1.color = _ring2_2.color =
            _colors[currentRingColor + 1 >= _colors.Length ? currentRingColor + 1 - _colors.Length : currentRingColor + 1];
        #endregion

        #region Ring3

        _ring3_1.color = _ring3_2.color =
            _colors[currentRingColor + 2 >= _colors.Length ? currentRingColor + 2 - _colors.Length : currentRingColor + 2];
        #endregion

        #region Ring4

        // Rings 4 and 5 share the fourth color.
        _ring4_1.color = _ring4_2.color = _ring5_1.color = _ring5_2.color =
            _colors[currentRingColor + 3 >= _colors.Length ? currentRingColor + 3 - _colors.Length : currentRingColor + 3];
        #endregion

        // The index steps by two and drops to 0 instead of wrapping. With five colors the start
        // goes 0, 2, 4, 0, and when ring 1 is at 4 the rings read 4, 0, 1 and 2.
        currentRingColor += 2;
        if (currentRingColor >= _colors.Length)
        {
            currentRingColor = 0;
        }
    }
}
