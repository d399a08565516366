/*
 * Pays a coin amount for a rewarded video, and the amount shrinks after each payout. ShowMenu
 * prints it on three labels and fades the panel in. AfterVideoReward either runs VideoRewardAction
 * or AfterVideoIncomplete. VideoRewardAction animates the label, adds the coins, lowers and saves
 * the amount, and offers another video if one is ready. AfterVideoIncomplete shows the no-result
 * notice and brings the earn button back.
 */
using UnityEngine;
using System.Collections;

public class VideoReward : MonoSingleton<VideoReward>
{
    [SerializeField]
    [HeavyDutyInspector.Comment("Твинальфа контейнера", HeavyDutyInspector.CommentType.Info)]
    private TweenAlpha _taMainPanel;
    [SerializeField]
    private GameObject _gameobjectEarnButton;
    [SerializeField]
    private Transform _earnVideoButtonTransform;
    private TweenScale _earnVideoButtonTweenScale;
    [SerializeField]
    private UILabel _labelBeforePrice;
    [SerializeField]
    private UILabel _labelReBeforePrice;
    [SerializeField]
    private UILabel _labelAfterPrice;
    private TweenScale _labelAfterPricetTweenScale;
    private TweenAlpha _labelAfterPricetTweenAlpha;
    [SerializeField]
    private UIWidget _widgetAfterContainer;
    [SerializeField]
    private TweenAlpha _widgetNoResult;
    [SerializeField]
    private int _videoRewardMin = 20;
    [SerializeField]
    private int _videoRewardMax = 50;
    [SerializeField]
    private int _videoRewardStep = 10;
    /// <summary>
    /// Init loads it, using _videoRewardMax (50) when nothing is stored.
    /// </summary>
    private int _videoRewardValue;
    [SerializeField]
    private Transform _particlesTransform;
    private ParticleSystem _particleSystem;
    private bool _videoInView;

    public override void Init()
    {
        base.Init();
        _videoRewardValue = EncryptedPlayerPrefs.GetInt("VideoReward", _videoRewardMax);
        _earnVideoButtonTweenScale = _earnVideoButtonTransform.GetComponent<TweenScale>();
        _labelAfterPricetTweenScale = _labelAfterPrice.GetComponent<TweenScale>();
        _labelAfterPricetTweenAlpha = _labelAfterPrice.GetComponent<TweenAlpha>();
        _particleSystem = _particlesTransform.GetComponent<ParticleSystem>();
    }

    public void ShowMenu()
    {
        _videoInView = false;
        _labelAfterPrice.alpha = 0f;
        _widgetAfterContainer.alpha = 0f;
        _widgetNoResult.value = 0f;
        // Starts at zero scale and appears only when VideoRewardAction scales it in.
        _earnVideoButtonTransform.localScale = Vector3.zero;
        _labelBeforePrice.text = _labelReBeforePrice.text = _labelAfterPrice.text = string.Format("+{0}", _videoRewardValue);
        _gameobjectEarnButton.SetActive(true);
        _taMainPanel.PlayForward();
    }

    public void HideMenu()
    {
        _taMainPanel.PlayReverse();
    }

    /// <summary>
    /// The earn buttons' handler: a rewarded video whose result comes back to AfterVideoReward.
    /// </summary>
    public void ShowVideoReward()
    {
        MonoSingleton<AdsController>.Instance.ShowVideoReward(AfterVideoReward);
    }

    public void AfterVideoReward(bool reward)
    {
        _gameobjectEarnButton.SetActive(false);
        if (reward)
        {
            MonoSingleton<GUIGameOver>.Instance.ResetInterstetialCounter();
            StartCoroutine(VideoRewardAction());
        }
        else
        {
            StartCoroutine(AfterVideoIncomplete());
        }
    }

    private IEnumerator VideoRewardAction()
    {
        MonoSingleton<GUIGameOver>.Instance.HideAllButtons(true);
        _widgetAfterContainer.alpha = 1f;
        MonoSingleton<SoundController>.Instance.PlayClip(13);
        yield return new WaitForSeconds(1.4f);
        MonoSingleton<SoundController>.Instance.PlayClip(14);
        PartyclesRun();
        _widgetAfterContainer.alpha = 0f;
        _labelAfterPrice.alpha = 1f;
        _labelAfterPricetTweenScale.ResetToBeginning();
        _labelAfterPricetTweenScale.PlayForward();
        _labelAfterPricetTweenAlpha.ResetToBeginning();
        _labelAfterPricetTweenAlpha.PlayForward();
        yield return new WaitForSeconds(0.2f);
        MonoSingleton<GUIController>.Instance.AddCoins(_videoRewardValue, false);
        MonoSingleton<GUIGameOver>.Instance.SetInfoSkin();
        // One step lower within [min, max]: 50, 40, 30, 20, then 20 with the defaults.
        _videoRewardValue = Mathf.Clamp(_videoRewardValue - _videoRewardStep, _videoRewardMin, _videoRewardMax);
        SavingData.SetData("VideoReward", _videoRewardValue);
        // With the 0.2 s wait above, holds until the after-label's alpha tween delay has passed
        // since it was shown.
        yield return new WaitForSeconds(_labelAfterPricetTweenAlpha.delay - 0.2f);
        _videoInView = false;
        if (MonoSingleton<AdsController>.Instance.CheckVideoReward())
        {
            // Offered only when AdsController reports another video ready.
            _earnVideoButtonTweenScale.ResetToBeginning();
            _earnVideoButtonTweenScale.PlayForward();
        }
        MonoSingleton<GUIGameOver>.Instance.ShowAllButtons(false);
        yield return new WaitForSeconds(0.2f);
        // Refreshed after the button reappears, showing the lowered amount for the next video.
        _labelBeforePrice.text = _labelReBeforePrice.text = _labelAfterPrice.text = string.Format("+{0}", _videoRewardValue);
    }

    public void PartyclesRun()
    {
        _particleSystem.Clear();
        _particleSystem.Play();
    }

    private IEnumerator AfterVideoIncomplete()
    {
        MonoSingleton<GUIGameOver>.Instance.ShowAllButtons(true);
        _widgetNoResult.PlayForward();
        yield return new WaitForSeconds(2.5f);
        _widgetNoResult.PlayReverse();
        yield return new WaitForSeconds(0.5f);
        // The button hidden in AfterVideoReward returns for another try.
        _gameobjectEarnButton.SetActive(true);
    }
}
