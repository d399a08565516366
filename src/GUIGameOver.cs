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
    public void ShowMenu()
    {
    }

    public void SetInfoSkin()
    {
    }

    public void CloseInterstetial()
    {
    }
#endregion
#region Button anim
    public void ShowAllButtons(bool fast = false)
    {
    }
    public void HideAllButtons(bool fast = false)
    {
    }
    public void HideMenu()
    {
    }
    #endregion

#region Hop
    public void ShowHopAds()
    {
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
        _taPanelHop.PlayReverse();
        yield return new WaitForSeconds(0.75f);
        
        _taPanelHop.gameObject.SetActive(false);
    }

    public void OnOpenHophophop()
    {
    }

#endregion

	public void ResetInterstetialCounter()
	{
	}
}
