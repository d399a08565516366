/*
 * Runs the gift panel on the game-over screen. It grants coins either directly through RewardGift
 * or after a rewarded video through AfterVideoReward, and both paths end in the RewardGiftResult
 * coroutine. The gift amount is saved under "GiftReward" and shrinks by giftRewardStep after each
 * grant, bounded by giftRewardMin and giftRewardMax. During a grant the game-over buttons are
 * hidden and then restored at the end. The video button is popped back in only when AdsController
 * reports a video available. Init caches the tweens and particle system the coroutines use, so it
 * must run first.
 */
using System.Collections;
using HeavyDutyInspector;

using UnityEngine;

public class GiftController : MonoSingleton<GiftController>
{
    [SerializeField]
    [Comment("Твинальфа контейнера", CommentType.Info)]
    TweenAlpha _taMainPanel;

    [SerializeField]
    GameObject _gameobjectEarnButton;

    [SerializeField]
    Transform _earnVideoButtonTransform;

    TweenScale _earnVideoButtonTweenScale;

    [SerializeField]
    UILabel _labelAfterPrice;

    TweenScale _labelAfterPricetTweenScale;
    TweenAlpha _labelAfterPricetTweenAlpha;

    [SerializeField]
    UIWidget _widgetAfterContainer;

    [SerializeField]
    TweenAlpha _widgetNoResult;

    int _giftRewardValue;

    [SerializeField]
    Transform _particlesTransform;

    ParticleSystem _particleSystem;

    bool _videoInView;

    [SerializeField]
    int giftRewardMin = 10;

    [SerializeField]
    int giftRewardMax = 50;

    [SerializeField]
    int giftRewardStep = 10;

    #region Init

    public override void Init()
    {
        base.Init();

        // Read once here. Later values are kept in this field and saved back after each grant.
        _giftRewardValue = SavingData.GetData("GiftReward", giftRewardMax);
        _particleSystem = _particlesTransform.GetComponent<ParticleSystem>();
        _earnVideoButtonTweenScale = _earnVideoButtonTransform.GetComponent<TweenScale>();
        _labelAfterPricetTweenScale = _labelAfterPrice.GetComponent<TweenScale>();
        _labelAfterPricetTweenAlpha = _labelAfterPrice.GetComponent<TweenAlpha>();
    }

    #endregion

    #region Window

    public void ShowMenu()
    {
        _videoInView = false;

        _labelAfterPrice.alpha = 0f;
        _widgetAfterContainer.alpha = 0f;
        _widgetNoResult.value = 0f;
        // The video button starts collapsed. It is scaled in only after a grant or a failed video,
        // and only when a video is available.
        _earnVideoButtonTransform.localScale = Vector3.zero;
        _labelAfterPrice.text = string.Format("+{0}", _giftRewardValue);
        _gameobjectEarnButton.SetActive(true);
        _taMainPanel.PlayForward();
    }

    public void HideMenu()
    {
        _taMainPanel.PlayReverse();
    }

    #endregion

    #region VideoAfter

    public void RewardGift()
    {
        GUIGameOver.Instance.HideAllButtons(true);

        StartCoroutine(RewardGiftResult());
    }

    /// <summary>
    /// The earn-by-video button's handler: a rewarded video whose result comes back to AfterVideoReward.
    /// </summary>
    public void ShowVideoReward()
    {
        AdsController.Instance.ShowVideoReward(AfterVideoReward);
    }

    public void AfterVideoReward(bool reward)
    {
        // The button collapses on either outcome, so it cannot be pressed again while the result
        // plays.
        _earnVideoButtonTransform.localScale = Vector3.zero;

        if (reward)
        {
            // A completed video resets GUIGameOver's interstitial counter before the grant runs.
            GUIGameOver.Instance.ResetInterstetialCounter();
            GUIGameOver.Instance.HideAllButtons(true);
            StartCoroutine(RewardGiftResult());
        }
        else
        {
            StartCoroutine(AfterVideoIncomplete());
        }
    }

    IEnumerator RewardGiftResult()
    {
        _gameobjectEarnButton.SetActive(false);
        _widgetAfterContainer.alpha = 1f;
        SoundController.Instance.PlayClip(13);

        yield return new WaitForSeconds(1.4f);

        SoundController.Instance.PlayClip(14);

        PartyclesRun();

        _widgetAfterContainer.alpha = 0f;

        _labelAfterPrice.alpha = 1f;
        // The cached tweens are rewound so the label pop replays on each grant.
        _labelAfterPricetTweenScale.ResetToBeginning();
        _labelAfterPricetTweenScale.PlayForward();
        _labelAfterPricetTweenAlpha.ResetToBeginning();
        _labelAfterPricetTweenAlpha.PlayForward();

        yield return new WaitForSeconds(0.2f);

        GUIController.Instance.AddCoins(_giftRewardValue, false);
        GUIGameOver.Instance.SetInfoSkin();

        // With the defaults of 50, 10 and 10, grants go 50, 40, 30, 20 and 10, then stay at 10
        // because the clamp holds the minimum. The saved value is what the next Init reads.
        _giftRewardValue = Mathf.Clamp(_giftRewardValue - giftRewardStep, giftRewardMin, giftRewardMax);
        SavingData.SetData("GiftReward", _giftRewardValue);

        // Together with the 0.2 s wait above, this waits until the alpha tween's delay has passed
        // since it started.
        yield return new WaitForSeconds(_labelAfterPricetTweenAlpha.delay - 0.2f);
        _videoInView = false;

        if (AdsController.Instance.CheckVideoReward())
        {
            _earnVideoButtonTweenScale.ResetToBeginning();
            _earnVideoButtonTweenScale.PlayForward();
        }

        // Restores the buttons hidden by RewardGift or AfterVideoReward.
        GUIGameOver.Instance.ShowAllButtons(false);
    }

    public void PartyclesRun()
    {
        _particleSystem.Clear();
        _particleSystem.Play();
    }

    /// <summary>
    /// After an incomplete video, this brings the buttons back at once and shows the no-result
    /// notice for 2.5 s. It then fades the notice out over 0.5 s and offers the video button again
    /// if another video is ready.
    /// </summary>
    IEnumerator AfterVideoIncomplete()
    {
        GUIGameOver.Instance.ShowAllButtons(true);
        _widgetNoResult.PlayForward();

        yield return new WaitForSeconds(2.5f);
        _widgetNoResult.PlayReverse();
        yield return new WaitForSeconds(0.5f);

        if (AdsController.Instance.CheckVideoReward())
        {
            _earnVideoButtonTweenScale.ResetToBeginning();
            _earnVideoButtonTweenScale.PlayForward();
        }
    }

    #endregion
}
