using UnityEngine;

/// <summary>
/// Watch-a-video panel. Each completed video lowers the next payout by _videoRewardStep, kept
/// between _videoRewardMin and _videoRewardMax.
/// </summary>
public class VideoReward : MonoSingleton<VideoReward>
{
    [SerializeField]
    [HeavyDutyInspector.CommentAttribute("Твинальфа контейнера", HeavyDutyInspector.CommentType.Info, 0)]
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
    private int _videoRewardValue;
    [SerializeField]
    private Transform _particlesTransform;
    private ParticleSystem _particleSystem;
    private bool _videoInView;

    public override void Init()
    {
        base.Init();
        // With nothing saved, the first video pays the maximum, 50 by default.
        this._videoRewardValue = EncryptedPlayerPrefs.GetInt("VideoReward", _videoRewardMax);
        this._earnVideoButtonTweenScale = this._earnVideoButtonTransform.GetComponent<TweenScale>();
        this._labelAfterPricetTweenScale = this._labelAfterPrice.GetComponent<TweenScale>();
        this._labelAfterPricetTweenAlpha = this._labelAfterPrice.GetComponent<TweenAlpha>();
        this._particleSystem = this._particlesTransform.GetComponent<ParticleSystem>();
    }

    public void ShowMenu()
    {
        this._videoInView = false;
        this._labelAfterPrice.alpha = 0f;
        this._widgetAfterContainer.alpha = 0f;
        this._widgetNoResult.value = 0f;
        // The earn-again button starts at zero scale and is scaled in only after a reward, and
        // only when another video is ready.
        this._earnVideoButtonTransform.localScale = Vector3.zero;
        this._labelBeforePrice.text = this._labelReBeforePrice.text = this._labelAfterPrice.text = string.Format("+{0}", this._videoRewardValue);
        this._gameobjectEarnButton.SetActive(true);
        this._taMainPanel.PlayForward();
    }

    public void HideMenu()
    {
        this._taMainPanel.PlayReverse();
    }

    /// <summary>
    /// The earn buttons' handler: a rewarded video whose result comes back to AfterVideoReward.
    /// </summary>
    public void ShowVideoReward()
    {
        MonoSingleton<AdsController>.Instance.ShowVideoReward(this.AfterVideoReward);
    }

    public void AfterVideoReward(bool reward)
    {
        // Hidden at once on either outcome, so it cannot start a second video during the result
        // animation.
        this._gameobjectEarnButton.SetActive(false);
        if (reward)
        {
            // Only a completed video resets the interstitial counter.
            MonoSingleton<GUIGameOver>.Instance.ResetInterstetialCounter();
            StartCoroutine(this.VideoRewardAction());
        }
        else
        {
            StartCoroutine(this.AfterVideoIncomplete());
        }
    }

    private System.Collections.IEnumerator VideoRewardAction()
    {
        MonoSingleton<GUIGameOver>.Instance.HideAllButtons(true);
        this._widgetAfterContainer.alpha = 1f;
        MonoSingleton<SoundController>.Instance.PlayClip(13);
        yield return new WaitForSeconds(1.4f);
        MonoSingleton<SoundController>.Instance.PlayClip(14);
        this.PartyclesRun();
        this._widgetAfterContainer.alpha = 0f;
        this._labelAfterPrice.alpha = 1f;
        this._labelAfterPricetTweenScale.ResetToBeginning();
        this._labelAfterPricetTweenScale.PlayForward();
        this._labelAfterPricetTweenAlpha.ResetToBeginning();
        this._labelAfterPricetTweenAlpha.PlayForward();
        yield return new WaitForSeconds(0.2f);
        MonoSingleton<GUIController>.Instance.AddCoins(this._videoRewardValue, false);
        MonoSingleton<GUIGameOver>.Instance.SetInfoSkin();
        // With the defaults the payout goes 50, 40, 30, 20, then stays at 20.
        this._videoRewardValue = Mathf.Clamp(this._videoRewardValue - this._videoRewardStep, this._videoRewardMin, this._videoRewardMax);
        SavingData.SetData("VideoReward", this._videoRewardValue);
        // 0.2 s has already passed since the alpha tween started, so this resumes at the tween's
        // delay. A delay of 0.2 s or less gives no real wait.
        yield return new WaitForSeconds(this._labelAfterPricetTweenAlpha.delay - 0.2f);
        this._videoInView = false;
        if (MonoSingleton<AdsController>.Instance.CheckVideoReward())
        {
            this._earnVideoButtonTweenScale.ResetToBeginning();
            this._earnVideoButtonTweenScale.PlayForward();
        }
        MonoSingleton<GUIGameOver>.Instance.ShowAllButtons(false);
        yield return new WaitForSeconds(0.2f);
        // The labels take the lowered value only now, after the "+N" for this reward has been
        // shown.
        this._labelBeforePrice.text = this._labelReBeforePrice.text = this._labelAfterPrice.text = string.Format("+{0}", this._videoRewardValue);
    }

    public void PartyclesRun()
    {
        this._particleSystem.Clear();
        this._particleSystem.Play();
    }

    private System.Collections.IEnumerator AfterVideoIncomplete()
    {
        MonoSingleton<GUIGameOver>.Instance.ShowAllButtons(true);
        this._widgetNoResult.PlayForward();
        yield return new WaitForSeconds(2.5f);
        this._widgetNoResult.PlayReverse();
        yield return new WaitForSeconds(0.5f);
        this._gameobjectEarnButton.SetActive(true);
    }
}
