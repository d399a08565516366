/*
 * Grants a coin reward for sharing that shrinks with each payout. ShowMenu prints the current
 * amount and fades the panel in. GetShareReward hides the share art and asks ShareController for a
 * share, with RewardShare as the callback. If the menu is still open when that callback arrives,
 * RewardShareAction plays the sounds and label tweens, adds the coins, then lowers and saves the
 * amount. The isReward flag is set by ShowMenu and cleared by HideMenu, and it decides whether a
 * late callback still pays.
 */
using UnityEngine;
using System.Collections;

public class ShareReward : MonoSingleton<ShareReward>
{
    [SerializeField]
    [HeavyDutyInspector.Comment("Твинальфа контейнера", HeavyDutyInspector.CommentType.Info)]
    private TweenAlpha _taMainPanel;
    [SerializeField]
    private GameObject _gameobjectShareTexture;
    [SerializeField]
    private GameObject _gameobjectCaptionTexture;
    [SerializeField]
    private UILabel _labelBeforePrice;
    [SerializeField]
    private UILabel _labelAfterPrice;
    [SerializeField]
    private UIWidget _widgetAfterContainer;
    [SerializeField]
    private int _shareRewardMin = 5;
    [SerializeField]
    private int _shareRewardMax = 40;
    [SerializeField]
    private int _shareRewardStep = 5;
    [SerializeField]
    private int _shareRewardValue;
    [SerializeField]
    private Transform _particlesTransform;
    private ParticleSystem _particleSystem;
    private bool isReward;

    public override void Init()
    {
        base.Init();
        _particleSystem = _particlesTransform.GetComponent<ParticleSystem>();
        _shareRewardValue = EncryptedPlayerPrefs.GetInt("ShareReward", _shareRewardMax);
    }

    public void ShowMenu()
    {
        isReward = true;
        _labelAfterPrice.alpha = 0f;
        _widgetAfterContainer.alpha = 0f;
        // Both labels get the same text, e.g. "+40" on a first run.
        _labelBeforePrice.text = _labelAfterPrice.text = string.Format("+{0}", _shareRewardValue);
        _gameobjectShareTexture.SetActive(true);
        _gameobjectCaptionTexture.SetActive(true);
        _taMainPanel.PlayForward();
    }

    public void HideMenu()
    {
        isReward = false;
        _taMainPanel.PlayReverse();
    }

    public void GetShareReward()
    {
        MonoSingleton<AdsController>.Instance.KetchappSquareHide();
        _gameobjectShareTexture.SetActive(false);
        // Hidden again so the after-label stays invisible until the payout animation shows it.
        _labelAfterPrice.alpha = 0f;
        _widgetAfterContainer.alpha = 0f;
        MonoSingleton<ShareController>.Instance.ShowShare(RewardShare, false, true);
    }

    private void RewardShare(bool reward)
    {
        // Only whether the menu is still open decides the payout; the callback's bool is not
        // consulted.
        if (isReward)
        {
            StartCoroutine(RewardShareAction());
        }
    }

    private IEnumerator RewardShareAction()
    {
        _gameobjectCaptionTexture.SetActive(false);
        yield return new WaitForSeconds(0.25f);
        _widgetAfterContainer.alpha = 1f;
        MonoSingleton<SoundController>.Instance.PlayClip(13);
        yield return new WaitForSeconds(1.4f);
        MonoSingleton<SoundController>.Instance.PlayClip(14);
        ParticleRun();
        _widgetAfterContainer.alpha = 0f;
        _labelAfterPrice.alpha = 1f;
        _labelAfterPrice.GetComponent<TweenScale>().ResetToBeginning();
        _labelAfterPrice.GetComponent<TweenScale>().PlayForward();
        _labelAfterPrice.GetComponent<TweenAlpha>().ResetToBeginning();
        _labelAfterPrice.GetComponent<TweenAlpha>().PlayForward();
        yield return new WaitForSeconds(0.2f);
        // Pays the amount from before the reduction below, 0.2 s after the label animation starts.
        MonoSingleton<GUIController>.Instance.AddCoins(_shareRewardValue, false);
        MonoSingleton<GUIGameOver>.Instance.SetInfoSkin();
        // Each payout lowers the amount by one step within [min, max]: with 40, 5 and 5 it goes
        // 40, 35, …, 10, 5 and then stays at 5, saved under the key Init reads.
        _shareRewardValue = Mathf.Clamp(_shareRewardValue - _shareRewardStep, _shareRewardMin, _shareRewardMax);
        SavingData.SetData("ShareReward", _shareRewardValue);
    }

    public void ParticleRun()
    {
        _particleSystem.Clear();
        _particleSystem.Play();
    }
}
