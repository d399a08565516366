/*
 * Runs the game-over dialog. Each ShowMenu call counts the game over on several counters and fills
 * the next-skin progress. It then chooses at most one prompt or offer by a fixed priority, and
 * schedules the interstitial, the promo square and the hop panel on their own periods. Period
 * counters reset when their item is chosen, so an item skipped for a higher-ranked one fires on a
 * later game over. HideMenu reverses the menu tweens and hides each of the seven offer dialogs,
 * whether or not it was shown.
 */
using UnityEngine;
using System.Collections;
using HeavyDutyInspector;

/// <summary>
/// Контроллер геймовер диалога
/// </summary>
public class GUIGameOver : MonoSingleton<GUIGameOver>
{
#region Оформление
    [SerializeField] private TweenAlpha _taMenu;
    [SerializeField] private TweenAlpha _scoresContainer;
    [ComplexHeader("кнопки", Style.Box, Alignment.Center, ColorEnum.Green, ColorEnum.Green)]
    [Comment("Твинальфа контейнера", CommentType.Info)]
    [SerializeField] private TweenAlpha _taAllButtons;
    [ComplexHeader("Настройки экранов геймовера", Style.Box, Alignment.Center, ColorEnum.Red, ColorEnum.Red)]
    [Comment("Время задержки появления кнопок", CommentType.Info)]
    [SerializeField] private float _taDelayInAllButtons = 3f;
    [Comment("Твинальфа список нижних кнопок", CommentType.Info)]
    [SerializeField] private TweenAlpha[] _taInAllButtons;

    [Comment("Твинальфа подложки кнопки шары", CommentType.Info)]
    [SerializeField] private TweenAlpha _taShareButton;

    [Comment("Геймобжект хоп рекламы", CommentType.Info)]
    [SerializeField] private TweenAlpha _taPanelHop;

    [ComplexHeader("инфо о следующем скине", Style.Box, Alignment.Center, ColorEnum.Green, ColorEnum.Green)]
    [Comment("Твинальфа контейнера", CommentType.Info)]
    [SerializeField] private TweenAlpha _taSkinInfo;
    [SerializeField] private TweenAlpha _questionTweenAlpha;
    [SerializeField] private UILabel _skinInfoProgressLabel;
    [SerializeField] private UISlider _skinInfoProgressSlider;
    private Transform _skinInfoTransform;
#endregion
    #region Variable
    [Comment("Частота появления подключения фесбука", CommentType.Info)]
    [SerializeField] private int _facebookRewardPeriod = 5;
    private int _facebookRewardCounter;
    [Comment("Частота появления межстранички", CommentType.Info)]
    [SerializeField] private int _interstitialPeriod = 4;
    private int _interstitialCounter;

    [Comment("Частота появления промо", CommentType.Info)]
    [SerializeField] private int _promoPeriod = 3;
    private int _promoCounter;
    private bool _promoEnabled;
    private bool _videoEnabled;

    [Comment("Частота появления подарка", CommentType.Info)]
    [SerializeField] private int _giftPeriod = 5;
    private int _giftCounter;
    /// <summary>
    /// Public backing field for GiftSecondChance. When the private _firstRun is 1, the setter also
    /// turns video off and saves FirstRun as 0.
    /// </summary>
    public bool _giftSecondChance;//Second Chance и Flag - В одну кучу!
    public bool GiftSecondChance
    {
        get
        {
            return _giftSecondChance;
        }
        set
        {
                if(_firstRun == 1)
                {
                    _videoEnabled = false;
                    _firstRun = 0;
                    SavingData.SetData("FirstRun", _firstRun);
                }
                _giftSecondChance = value;
        }
    }

    [Comment("Частота появления шаринга", CommentType.Info)]
    [SerializeField] private int _sharePeriod = 10;
    [SerializeField] private int _shareCounter;
    [Comment("Частота появления шаринга за вознаграждение внутри простого шаринга", CommentType.Info)]
    [SerializeField] private int _shareRewardPeriod = 3;
    [SerializeField] private int _shareRewardCounter;
    public bool _shareSecondChance;//Second Chance и Flag - В одну кучу!

    [Comment("Частота появления хоп-рекламы", CommentType.Info)]
    [SerializeField] private int _hopFirstShow = 5;
    [SerializeField] private int _hopPeriod = 5;
    private int _hopCounter;

    [ComplexHeader("Дебажные данные", Style.Line, Alignment.Center, ColorEnum.Red, ColorEnum.Red)]
    [SerializeField] private TweenAlpha _taDebugPromo;
    [SerializeField] private TweenAlpha _taDebugInterstetial;
    private int _firstRun;
    private bool _noEffects;

    #endregion

    private int _counterGameovers;
    private bool _videoRewardType;

    #region PrivateMethod
    public override void Init()
    {
    }
    #endregion

    #region PublicMethods
    /// <summary>
    /// Counts the game over and shows the rating or the Facebook connect prompt in place of the offer and the buttons
    /// (answering it returns to the menu), else one offer: a new skin when it can be bought, else the gift, the share
    /// and the Facebook reward on their periods, else the video reward or the spinner when a video is ready; then the
    /// interstitial, the promo square and the hop panel on their periods.
    /// </summary>
    public void ShowMenu()
    {
        // Every counter advances on each call, even when its item is not chosen, so a due item
        // stays due. Example: gift period 5 with a new skin on game over 5 leaves the gift counter
        // at 5. The gift then shows on game over 6 if nothing ranked higher is due.
        _counterGameovers++;
        _giftCounter++;
        _shareCounter++;
        _facebookRewardCounter++;
        _interstitialCounter++;
        _promoCounter++;
        _hopCounter++;

        _taMenu.PlayForward();
        _scoresContainer.PlayForward();
        SetInfoSkin();
        // The next-skin progress shows only while OpenAllSkins reports false.
        if (!SkinManagerNGUI.Instance.OpenAllSkins())
            _taSkinInfo.PlayForward();

        _videoEnabled = AdsController.Instance.CheckVideoReward();
        bool rate = RateApp.Instance.CheckRateApp();
        // Facebook connect is checked only when no rating prompt is due, so at most one of the two
        // shows.
        bool connect = !rate && FacobookConnect.Instance.CheckFBConnect();
        if (rate)
            RateApp.Instance.ShowMenul();
        else if (connect)
            FacobookConnect.Instance.ShowMenu();
        else if (SkinManagerNGUI.Instance.CheckNewSkinAfterGameOver())
        {
            NewSkin.Instance.ShowMenu();
        }
        else if (_giftCounter >= _giftPeriod)
        {
            _giftCounter = 0;
            GiftController.Instance.ShowMenu();
        }
        else if (_shareCounter >= _sharePeriod)
        {
            _shareCounter = 0;
            _shareRewardCounter++;
            if (_shareRewardCounter >= _shareRewardPeriod)
            {
                _shareRewardCounter = 0;
                ShareReward.Instance.ShowMenu();
            }
            else
            {
                ShareSimple.Instance.ShowMenu();
            }
        }
        else if (SavingData.GetData(SavingData.FACEBOOK_ENABLE) == 1 && SavingData.GetData(SavingData.FACEBOOK_CONNECT) == 0
            && _facebookRewardCounter >= _facebookRewardPeriod)
        {
            _facebookRewardCounter = 0;
            FacebookReward.Instance.ShowMenu();
        }
        else if (_videoEnabled)
        {
            // The flag flips before the test, starting from false. The spinner reward comes first,
            // and the two alternate on each game over that reaches this branch.
            _videoRewardType = !_videoRewardType;
            if (_videoRewardType)
                SpinnerVideoReward.Instance.ShowMenu();
            else
                VideoReward.Instance.ShowMenu();
        }

        // The ads below run regardless of the offer chosen above. The interstitial is requested
        // 0.3 s later, and test builds also show a debug marker.
        if (_interstitialCounter >= _interstitialPeriod)
        {
            _interstitialCounter = 0;
            StartCoroutine(InterstitialShow());
            if (GameController.Instance._testBuild)
                _taDebugInterstetial.PlayForward();
        }
        if (_promoCounter >= _promoPeriod)
        {
            _promoCounter = 0;
            // Remembered so HideMenu hides the promo square only when it was requested.
            _promoEnabled = true;
            StartCoroutine(ShowCrossPromo());
            if (GameController.Instance._testBuild)
                _taDebugPromo.PlayForward();
        }
        if (_counterGameovers >= _hopFirstShow && _hopCounter >= _hopPeriod)
        {
            _hopCounter = 0;
            ShowHopAds();
        }
        // While a rating or connect prompt is on screen, the bottom buttons stay hidden.
        if (!rate && !connect)
            ShowAllButtons();
    }

    /// <summary>
    /// The coins against the price of the next skin.
    /// </summary>
    public void SetInfoSkin()
    {
        // Coins are read from saved data. Example: 30 coins and price 120 give the label "30/120"
        // and slider value 0.25.
        int coins = SavingData.GetData(SavingData.COINS);
        int price = SkinManagerNGUI.Instance.getPriceSkin();
        _skinInfoProgressLabel.text = string.Format("{0}/{1}", coins, price);
        _skinInfoProgressSlider.value = (float)coins / price;
    }

    public void CloseInterstetial()
    {
        _taDebugInterstetial.PlayReverse();
    }
#endregion
#region Button anim
    public void ShowAllButtons(bool fast = false)
    {
        // One delay for everything: 0 when fast, otherwise _taDelayInAllButtons (3 s by default).
        // It is copied to each lower button and the share backing so they appear together.
        _taAllButtons.delay = fast ? 0f : _taDelayInAllButtons;
        _taAllButtons.PlayForward();
        foreach (TweenAlpha button in _taInAllButtons)
        {
            button.delay = _taAllButtons.delay;
            button.PlayForward();
        }
        _taShareButton.delay = _taAllButtons.delay;
        _taShareButton.PlayForward();
    }
    public void HideAllButtons(bool fast = false)
    {
        // A fast hide stops the container tween at alpha 0 at once; otherwise the container fades
        // out by reversing.
        if (fast)
        {
            _taAllButtons.enabled = false;
            _taAllButtons.value = 0f;
        }
        else
        {
            _taAllButtons.PlayReverse();
        }
    }
    public void HideMenu()
    {
        _taMenu.PlayReverse();
        _scoresContainer.PlayReverse();
        _taSkinInfo.PlayReverse();
        HideAllButtons();
        NewSkin.Instance.HideMenu();
        GiftController.Instance.HideMenu();
        VideoReward.Instance.HideMenu();
        SpinnerVideoReward.Instance.HideMenu();
        ShareReward.Instance.HideMenu();
        ShareSimple.Instance.HideMenu();
        FacebookReward.Instance.HideMenu();
        // The hop hide runs only while the panel is active; its coroutine deactivates the panel
        // after 0.75 s.
        if (_taPanelHop.gameObject.activeSelf)
            StartCoroutine(HidePanelHop());
        if (_promoEnabled)
        {
            _promoEnabled = false;
            AdsController.Instance.KetchappSquareHide();
        }
        _taDebugPromo.PlayReverse();
        CloseInterstetial();
    }
    #endregion

#region Hop
    public void ShowHopAds()
    {
        _taPanelHop.gameObject.SetActive(true);
        _taPanelHop.ResetToBeginning();
        _taPanelHop.PlayForward();
    }

    /// <summary>
    /// Показывает хоп рекламу
    /// </summary>
    IEnumerator ShowCrossPromo()
    {
        yield return new WaitForSeconds(0.8f);
        AdsController.Instance.KetchappSquareShow();
    }
    /// <summary>
    /// Показывает межстраничку если доступна
    /// </summary>
    IEnumerator InterstitialShow()
    {
        yield return new WaitForSeconds(0.3f);
        AdsController.Instance.ShowInterstitial();
    }
    /// <summary>
    /// Прячет хоп рекламу
    /// </summary>
    IEnumerator HidePanelHop()
    {
        // Fades out first, then deactivates after 0.75 s, so ShowHopAds reactivates the panel and
        // resets its tween.
        _taPanelHop.PlayReverse();
        yield return new WaitForSeconds(0.75f);
        
        _taPanelHop.gameObject.SetActive(false);
    }

    public void OnOpenHophophop()
    {
        // Opens the other app's store page through GUIController, then closes the panel.
        GUIController.Instance.OnOpenHophophop();
        StartCoroutine(HidePanelHop());
    }

#endregion

	public void ResetInterstetialCounter()
	{
		// Restarts the interstitial count, so the next one comes a full _interstitialPeriod later
		// (4 game overs by default).
		_interstitialCounter = 0;
	}
}
