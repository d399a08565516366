/*
 * Shows a share card over the score panel, starts the native share, and later hides the card and
 * reports back through a Callback. ShowShare records the callback, the hiScores flag and the mode.
 * Normal mode animates the texture container into place, while fast mode covers the change with a
 * fade panel and snaps the container straight to its end pose. HideShare must come after
 * ShowShare, because it chooses its coroutine from the stored mode and invokes the stored
 * callback. ChangeTextureData separately recolors the card and sets its skin sprite.
 */
using System.Collections;
using HeavyDutyInspector;

using UnityEngine;

public class ShareController : MonoSingleton<ShareController>
{
    /// <summary>
    /// Receives the outcome of the share flow. The hide coroutines here always pass true.
    /// </summary>
    public delegate void Callback(bool reward);

    [SerializeField]
    TweenAlpha _taFadePanel;

    [SerializeField]
    [Comment("Твинальфа контейнера", CommentType.Info)]
    TweenAlpha _taMainPanel;

    [SerializeField]
    TweenAlpha _taScorePanel;

    [SerializeField]
    GameObject _gameobjectShareButton;

    [SerializeField]
    TweenScale _tsContainerShareTexture;

    /// <summary>
    /// Found in Init on the scale tween's object, so position, rotation and scale animate the same
    /// container together.
    /// </summary>
    TweenPosition _tpContainerShareTexture;
    TweenRotation _trContainerShareTexture;

    [SerializeField]
    UITexture _shareTexture;

    [SerializeField]
    UISprite _shareBackground;

    [SerializeField]
    UISprite _shareForeground;

    [SerializeField]
    UISprite _shareForeground1;

    [SerializeField]
    UISprite _shareForeground2;

    [SerializeField]
    UISprite _shareBackgroundColor;

    [SerializeField]
    UISprite _shareBackgroundColor1;

    [SerializeField]
    UISprite _shareBackgroundColor2;

    [SerializeField]
    UISprite _shareSkin;

    [SerializeField]
    UISprite _shareSkinTrail;

    [SerializeField]
    UISprite _shareParticles;

    [SerializeField]
    UILabel _shareLabel;

    bool _shareIsOn;

    Callback _callback;

    bool _fastShare;

    bool _hiScores;

    #region Init

    public override void Init()
    {
        base.Init();
        _tpContainerShareTexture = _tsContainerShareTexture.GetComponent<TweenPosition>();
        _trContainerShareTexture = _tsContainerShareTexture.GetComponent<TweenRotation>();
    }

    #endregion

    #region Share

    public void ShowShare(Callback callback, bool fastShare = false, bool hiScores = true)
    {
		_hiScores = hiScores;

        // Clears GUIGameOver's _shareSecondChance flag on every share.
        GUIGameOver.Instance._shareSecondChance = false;

        _callback = callback;
        _fastShare = fastShare;
        if (!_fastShare)
        {
            StartCoroutine(ShowShareAction());
        }
        else
        {
            StartCoroutine(ShowFastShareAction());
        }
    }

    IEnumerator ShowShareAction()
    {
        _gameobjectShareButton.SetActive(false);
        _taMainPanel.PlayForward();
        _taScorePanel.PlayForward();

        // The texture animation starts only after the main panel's delay has passed.
        yield return new WaitForSeconds(_taMainPanel.delay);

        _tsContainerShareTexture.PlayForward();
        _tpContainerShareTexture.PlayForward();
        _trContainerShareTexture.PlayForward();

        yield return new WaitForSeconds(_tsContainerShareTexture.delay + 0.5f);

        // The label is made visible and given a full frame to render before the share starts. It
        // is hidden again only after the following frame ends.
        _shareLabel.alpha = 1f;

        yield return new WaitForEndOfFrame();

        NativeShare();

        yield return new WaitForEndOfFrame();

        _shareLabel.alpha = 0f;

        yield return new WaitForSeconds(0.5f);

        _gameobjectShareButton.SetActive(true);
    }

    IEnumerator ShowFastShareAction()
    {
        _taFadePanel.ResetToBeginning();
        _taFadePanel.PlayForward();

        yield return new WaitForSeconds(0.4f);

        _gameobjectShareButton.SetActive(false);
        _taMainPanel.PlayForward();
        _taScorePanel.PlayForward();

        // Fast mode skips the fly-in by setting the three tweens directly to their end values
        // while the fade panel covers the change.
        _tsContainerShareTexture.value = _tsContainerShareTexture.to;
        _tpContainerShareTexture.value = _tpContainerShareTexture.to;
        // TweenRotation keeps its end points as Euler angles, so they go through Quaternion.Euler
        // to set value.
        _trContainerShareTexture.value = Quaternion.Euler(_trContainerShareTexture.to);

        yield return new WaitForSeconds(_taMainPanel.delay + 0.5f);

        _shareLabel.alpha = 1f;

        yield return new WaitForEndOfFrame();

        NativeShare();

        yield return new WaitForEndOfFrame();

        _shareLabel.alpha = 0f;

        yield return new WaitForSeconds(0.5f);

        _gameobjectShareButton.SetActive(true);
    }

    public void HideShare()
    {
        if (!_fastShare)
        {
            StartCoroutine(HideShareAction());
        }
        else
        {
            StartCoroutine(HideFastShareAction());
        }
    }

    IEnumerator HideShareAction()
    {
        _tsContainerShareTexture.PlayReverse();
        _tpContainerShareTexture.PlayReverse();
        _trContainerShareTexture.PlayReverse();

        yield return new WaitForSeconds(_tsContainerShareTexture.delay);
        _gameobjectShareButton.SetActive(false);
        // The callback is invoked without a null check and then cleared. HideShare therefore needs
        // a preceding ShowShare with a non-null callback, and it cannot run twice for one show.
        _callback(true);
        _callback = null;
        _taMainPanel.PlayReverse();
        _taScorePanel.PlayReverse();
    }

    IEnumerator HideFastShareAction()
    {
        _taFadePanel.ResetToBeginning();
        _taFadePanel.PlayForward();
        _gameobjectShareButton.SetActive(false);

        yield return new WaitForSeconds(0.4f);

        _callback(true);
        _callback = null;
        _taMainPanel.PlayReverse();
        _taScorePanel.PlayReverse();

        yield return new WaitForSeconds(_taMainPanel.delay + 1f);
        // After the panels have faded, the container is put back at its start values, so a later
        // normal share animates in from the start pose.
        _tsContainerShareTexture.value = _tsContainerShareTexture.from;
        _tpContainerShareTexture.value = _tpContainerShareTexture.from;
        _trContainerShareTexture.value = Quaternion.Euler(_trContainerShareTexture.from);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Logs only when the app resumes after a share has been started.
        if (!pauseStatus && _shareIsOn)
        {
            Debug.Log("Return from share");
        }
    }

    void NativeShare()
    {
        _shareIsOn = true;

		NativeAndroid.Instance.ShareMedia(_hiScores);

		// Reset to true after use; ShowShare sets it again for each share.
		_hiScores = true;
    }
    #endregion

    public void ChangeTextureData(string spriteName, int colorNumber)
    {
        int backgroundColor = WorldManager.Instance.GetCurrentFloorColor();
        int newBackgroundColor = 0;

        // Draws background indices until one differs from the current floor color; Random.Range
        // with int arguments excludes the upper bound. The loop ends only if at least one index
        // other than the floor color exists, so one background color matching the floor color
        // keeps it running forever.
        do
        {
            newBackgroundColor = Random.Range(0, ColorManager.Instance._backgroundColors.Length);
        }
        while (backgroundColor == newBackgroundColor);

        // All seven background and foreground sprites take the same new color.
        _shareForeground2.color
            = _shareForeground1.color
            = _shareForeground.color
            = _shareBackgroundColor2.color
            = _shareBackgroundColor1.color
            = _shareBackgroundColor.color
            = _shareBackground.color
            = ColorManager.Instance._backgroundColors[newBackgroundColor];

        _shareSkin.spriteName
            = spriteName;

        // colorNumber indexes _heroColor, which tints the particles and the trail alike.
        _shareParticles.color
            = _shareSkinTrail.color
            = ColorManager.Instance._heroColor[colorNumber];
    }
}
