/*
 * Drives the main NGUI screen flow: the start panel, the game-over menu, the settings panel, the
 * score, best-score and coin counters, and the settings buttons. Init restores the saved Hoptic
 * toggle and lays out the settings buttons. PostInitialize then loads the best score and coins
 * after a short wait. A round starts through OnPlayButton or OnPlayHowtoGame, then AfterPlayButton
 * and OnRunGameButton. UpdateScore counts points only while the game state is Game, and GameOver
 * picks the side buttons, opens the GUIGameOver menu and settles the best score after the menu
 * tween delay. The record flag is shared by UpdateScore, GameOverCoroutine and StartGame.
 */
using UnityEngine;
using System.Collections;
using HeavyDutyInspector;

/// <summary>
/// Контроллер главного интерфейса
/// </summary>
public class GUIController : MonoSingleton<GUIController>
{
#region Variable

    /// <summary>
    /// Fade overlay, replayed from its start before game over, reset, settings, info and how-to
    /// switches to cover the change.
    /// </summary>
    [Comment("Твинальфа главного фейда-закрывашки", CommentType.Info)]
    [SerializeField] private TweenAlpha _taFade;
    [Comment("Твинальфа панели старта игры", CommentType.Info)]
    [SerializeField] private TweenAlpha _taRunGame;
    [Comment("Таинальфа панели главного меню", CommentType.Info)]
    [SerializeField] private TweenAlpha _taMenu;
    [Comment("Твинальфа панели настроек", CommentType.Info)]
    [SerializeField] private TweenAlpha _taSettings;

    [Comment("Виджет коллайдер для настроек", CommentType.Info)]
    [SerializeField] private UIWidget _settingsHalfBackground;
    [Comment("Виджет кнопок в настройках", CommentType.Info)]
    [SerializeField] private UIWidget _settingsButtonsWidget;
    [Comment("Виджет информации о разработчиках в настройках", CommentType.Info)]
    [SerializeField] private UIWidget _settingsInfoWidget;

    [Comment("Лейбл рекордных очков", CommentType.Info)]
    [SerializeField] private UILabel _labelBestScore;
    [Comment("Лейбл рекордных очков при достижении рекорда", CommentType.Info)]
    [SerializeField] private TweenAlpha _labelBestScoresIfRecord;
    /// <summary>
    /// TweenAlpha on the parent of the record label, looked up in Init. UpdateScore plays it
    /// forward when the best score is first passed, and GameOverCoroutine snaps it to full alpha.
    /// </summary>
    private TweenAlpha _parentLabelBestScoresIfRecord;
    [Comment("Лейбл заголовка рекордных очков", CommentType.Info)]
    [SerializeField] private GUICounterRecord _labelBestScoreCaption;

    [Comment("Лейбл очков", CommentType.Info)]
    [SerializeField] private GUICounter _labelScores;
    [Comment("Лейбл очков для шаринга (в текстуре)", CommentType.Info)]
    [SerializeField] private UILabel _labelScoresForShare;
    [Comment("Лейбл счётчика монет", CommentType.Info)]
    [SerializeField] private UILabel _labelCoins;
    [Comment("Спрайт монет", CommentType.Info)]
    [SerializeField] private UISprite _spriteCoins;
    [Comment("Твинальфа лейбла показывающего +1 при поднятии монетки", CommentType.Info)]
    [SerializeField] private TweenAlpha _addCoin1;

    [Comment("Геймобжекты инап кнопок (которые прячутся после покупки)", CommentType.Info)]
    [SerializeField] private GameObject _buttonIAP;
    [SerializeField] private GameObject _buttonRestoreIAP;
    [Comment("Трансформы кнопок в настройках (которые выравниваются после покупки)", CommentType.Info)]
    [SerializeField] private Transform _buttonSound;
    [SerializeField] private Transform _buttonInfo;
    [SerializeField] private Transform _buttonCrossHop;
    [SerializeField] private Transform _buttonHoptic;
    /// <summary>
    /// UIToggle on the Hoptic button, fetched in Init. OnHopticSwitch saves its value under
    /// "HopticEffet" as 1 or 0.
    /// </summary>
    private UIToggle _hopticToggle;

    [Comment("Контейнер счётчика монет", CommentType.Info)]
    [SerializeField] private UIWidget _coinsCounterContainer;

    [Comment("Кнопка рейта", CommentType.Info)]
    [SerializeField] private GameObject _buttonRate;
    [Comment("Кнопка фейсбука", CommentType.Info)]
    [SerializeField] private GameObject _buttonFacebook;
    /// <summary>
    /// Number of game overs between Facebook buttons, which take the rate button's place. With 0 or
    /// 1, the Facebook button shows on every game over.
    /// </summary>
    [Comment("Периодичность появления кнопки фейсбука на месте кнопки рейта", CommentType.Info)]
    [SerializeField] private int _facebookButtonPeriod = 2;
    private int _facebookButtonCounter;
    [Comment("Кнопка Кросспромо", CommentType.Info)]
    [SerializeField] private GameObject _buttonCrosspromo;
    /// <summary>
    /// With the default 5, the cross-promo button appears on every fifth game over and is hidden on
    /// the others.
    /// </summary>
    [Comment("Периодичность появления кнопки кросспромо в правом верхнем углу", CommentType.Info)]
    [SerializeField] private int _crosspromoButtonPeriod = 5;
    private int _crosspromoButtonCounter;

    public enum TypeBigButton
    {
        Play,
        Gift,
        Video,
        NewSkin,
        Share
    }

    /// <summary>
    /// Best score, loaded in PostInitialize and raised to _score in GameOverCoroutine. UpdateScore
    /// compares against it during play.
    /// </summary>
    private int _bestScores;
    private int _score;
    /// <summary>
    /// Set when the score first passes the best score in a round, or at once when the best is 0.
    /// The record sound and tween therefore fire at most once per round. StartGame clears it.
    /// </summary>
    private bool _bestScoresFlag;
    private int _coins;
    /// <summary>
    /// False until the first Reset, which uses it to reload ad banners once per session.
    /// </summary>
    private bool _firstGameover;
    /// <summary>
    /// Возвращает флаг нового рекорда
    /// </summary>
    public bool IsRecord
    {
        get
        {
            return _bestScoresFlag;
        }
    }
    /// <summary>
    /// Возвращает кол-во очкув
    /// </summary>
    public int Score
    {
        get
        {
            return _score;
        }
    }
#endregion

#region PrivateMethod
    /// <summary>
    /// Runs the base initialisation first, then reads the saved toggle state (1 means on). It
    /// caches the record label's parent tween, lays out the settings buttons and starts the
    /// deferred load.
    /// </summary>
    public override void Init()
    {
        base.Init();
        _hopticToggle = _buttonHoptic.GetComponent<UIToggle>();
        _hopticToggle.value = SavingData.GetData("HopticEffet") == 1;
        _parentLabelBestScoresIfRecord = _labelBestScoresIfRecord.transform.parent.GetComponent<TweenAlpha>();
        PositionSettingButtons();
        StartCoroutine(PostInitialize());
    }

    /// <summary>
    /// Отложенная инициализация: загружает рекорд и монеты
    /// </summary>
    private IEnumerator PostInitialize()
    {
        // After 0.1 s, hides the start and settings panels and fills the best-score and coin
        // labels from saved data.
        yield return new WaitForSeconds(0.1f);
        _taRunGame.gameObject.SetActive(false);
        _taSettings.gameObject.SetActive(false);
        _bestScores = SavingData.GetData("BestScore", 0);
        _labelBestScore.text = _bestScores.ToString();
        _labelBestScoreCaption.SetText(false);

        _coins = SavingData.GetData("Coins");
        _labelCoins.text = _coins.ToString();
        // When OpenAllSkins reports true, the coin counter container is hidden by setting its
        // alpha to 0.
        if(SkinManagerNGUI.Instance.OpenAllSkins())
        {
            HideCoinsCounter(0);
        }
        // The skin manager's centring sound flag is switched on 1.2 s after the load, about 1.3 s
        // after Init.
        yield return new WaitForSeconds(1.2f);
        SkinManagerNGUI.Instance._soundEnabledOnCenterOfChield = true;
    }

    #endregion

#region PublicMethod
    /// <summary>
    /// Запускает игру
    /// </summary>
    public void StartGame()
    {
        // Clears the record state left from the last round. The record tween is stopped at 0, and
        // the plain best-score label shows the saved best again at full alpha.
        if(_bestScoresFlag)
        {
            _bestScoresFlag = false;
            _labelBestScoresIfRecord.enabled = false;
            _labelBestScoresIfRecord.value = 0;
        }
        _labelBestScore.text = _bestScores.ToString();
        _labelBestScore.alpha = 1;
    }

    /// <summary>
    /// Запускает процесс окончания игры
    /// </summary>
    public void GameOver()
    {
        // Trace with period 2: game over 1 gives counter 1, so the rate button shows. Game over 2
        // gives 2, so the Facebook button shows and the counter returns to 0.
        _facebookButtonCounter++;
        if(_facebookButtonCounter >= _facebookButtonPeriod)
        {
            _buttonRate.SetActive(false);
            _buttonFacebook.SetActive(true);
            _facebookButtonCounter = 0;
        }
        else
        {
            _buttonRate.SetActive(true);
            _buttonFacebook.SetActive(false);
        }

        _crosspromoButtonCounter++;
        if(_crosspromoButtonCounter >= _crosspromoButtonPeriod)
        {
            _buttonCrosspromo.SetActive(true);
            _crosspromoButtonCounter = 0;
        }
        else
        {
            _buttonCrosspromo.SetActive(false);
        }


        // Opens the game-over dialog, which picks its offer and schedules ads, before the fade and
        // menu panel play here.
        GUIGameOver.Instance.ShowMenu();

        _taFade.gameObject.SetActive(true);
        _taFade.ResetToBeginning();
        _taFade.PlayForward();
        _taMenu.gameObject.SetActive(true);
		// The share texture gets the current skin now. The best-score work waits in
		// GameOverCoroutine for the menu tween's delay.
		SkinManagerNGUI.Instance.UpdateSkinOnShareTexture();
		StartCoroutine(GameOverCoroutine());
    }

    private IEnumerator GameOverCoroutine()
    {
        // Waits the menu tween's delay, then hides the +1 label and settles the best score.
        yield return new WaitForSeconds(_taMenu.delay);

        _addCoin1.enabled = false;
        _addCoin1.alpha = 0;
        // The best score only grows, and it is saved on every game over even when unchanged.
        if (_bestScores < _score)
        {
            _bestScores = _score;
		}
		SavingData.SetData("BestScore", _bestScores);

        // A record shows only when UpdateScore set the flag and the best is above 0. A first-ever
        // score counts too, because the flag was set while the best was 0. Example: best 10, score
        // 14 saves and submits 14, hides the plain label and toggles the record tween with its
        // parent at alpha 1. With score 7, the caption just returns to its plain text.
        if (_bestScores > 0 && _bestScoresFlag)
        {
            _bestScores = SavingData.GetData("BestScore", 0);
            SocialController.Instance.SubmitScore(_bestScores);
            _labelBestScore.alpha = 0;
            _parentLabelBestScoresIfRecord.enabled = false;
            _parentLabelBestScoresIfRecord.value = 1;
			_labelBestScoresIfRecord.Toggle();
        }
		else
		{
			_labelBestScoreCaption.SetText (false);
		}
        
    }

    /// <summary>
    /// Сбрасывает интерфейс до игровой панели старта игры
    /// </summary>
    public void Reset()
    {
        // After the fade, the menu tween restarts from its beginning and reverses, so the menu
        // fades out from full.
        _taFade.gameObject.SetActive(true);
        _taFade.ResetToBeginning();
        _taFade.PlayForward();

        _taMenu.ResetToBeginning();
        _taMenu.PlayReverse();

        GUIGameOver.Instance.HideMenu();

        // Only the first reset in a session reloads the banners.
        if (!_firstGameover)
        {
            _firstGameover = true;
            AdsController.Instance.ReloadBanners();
        }

    }

    /// <summary>
    /// Обновляет счётчик очков
    /// </summary>
    /// <param name="addScore">Сколько добавить очков</param>
    public void UpdateScore(int addScore)
    {
        // Points arriving outside the Game state, such as in the menu or during tutorial help, are
        // ignored.
        if(GameController.Instance.GameState != EGameState.Game)
            return;
        // The score goes to both the animated counter and the label drawn into the share texture.
        _score += addScore;
        _labelScores.SetText(_score);
        _labelScoresForShare.text = _score.ToString();

        // Example with best 10: reaching 11 hides the plain best label and shows the record label.
        // It also plays the parent tween and sound clip 11, and sets the flag, so 12 and later
        // change nothing. With best 0, the flag is set with no animation or sound.
        if(_score > _bestScores)
        {
            if(_bestScores == 0)
            {
                _bestScoresFlag = true;
            }
            if(!_bestScoresFlag)
            {
                _labelBestScore.alpha = 0;
                _labelBestScoresIfRecord.value = 1;
                _parentLabelBestScoresIfRecord.ResetToBeginning();
                _parentLabelBestScoresIfRecord.PlayForward();
                _bestScoresFlag = true;
                SoundController.Instance.PlayClip(11);
            }
        }
        
    }

    /// <summary>
    /// Обновляет счётчик очков при получении монетки
    /// </summary>
    public void UpdateScoreFromCoin()
    {
        // Shows the +1 label at full alpha and restarts its tween before adding one point.
        // GameOverCoroutine hides the label again.
        _addCoin1.alpha = 1;
        _addCoin1.ResetToBeginning();
        _addCoin1.PlayForward();
		UpdateScore(1);
        
    }

    /// <summary>
    /// Добавляет монетки
    /// </summary>
    /// <param name="coins">Сколько добавлять</param>
    /// <param name="blink">Добовлять ли ему блинка</param>
    public void AddCoins(int coins, bool blink = false)
    {
        // The new total is saved at once. The label only updates 0.1 s later, in BlinkCoins.
        _coins += coins;
        SavingData.SetData("Coins", _coins);
        StartCoroutine(BlinkCoins(blink));
    }

    /// <summary>
    /// Блинкает и обновляет монетки при покупке
    /// </summary>
    /// <param name="blink">Флаг = есть ли блинк</param>
    private IEnumerator BlinkCoins(bool blink)
    {
        // The label, and the coin sprite too when blink is set, drop to alpha 0 for 0.1 s and
        // return with the new total. The sprite is set back to 1 in both cases.
        if(blink)
        {
            _spriteCoins.alpha = 0;
        }
        _labelCoins.alpha = 0;
        yield return new WaitForSeconds(0.1f);
        _labelCoins.text = _coins.ToString();
        _labelCoins.alpha = 1;
        _spriteCoins.alpha = 1;
    }

    /// <summary>
    /// Позиционирует кнопки в панели настройки
    /// </summary>
    public void PositionSettingButtons()
    {
        // Default layout, with the Hoptic button hidden. HideIAPButtons moves these same buttons
        // to other fixed local positions.
        _buttonHoptic.gameObject.SetActive(false);
        _buttonInfo.localPosition = new Vector3(226, 730, 0);
        _buttonCrossHop.localPosition = new Vector3(0, -140, 0);
    }
    /// <summary>
    /// Убирает инап кнопки и выравнивает кнопки в панели настроек
    /// </summary>
    public void HideIAPButtons()
    {
        // Hides both purchase buttons and moves the sound, info and cross-hop buttons into the
        // freed space.
        _buttonIAP.SetActive(false);
        _buttonRestoreIAP.SetActive(false);
        _buttonSound.localPosition = new Vector3(-226, 465, 0);
        _buttonInfo.localPosition = new Vector3(226, 465, 0);
        _buttonCrossHop.localPosition = new Vector3(0, 40, 0);
    }
#endregion

#region Buttons

    /// <summary>
    /// Вызывается после того как кнопка плей пропала
    /// </summary>
    /// <param name="delay">Задержка перед вызовом</param>
    IEnumerator AfterPlayButton(float delay)
    {
        // Order matters: StartGame clears the previous record state before the score is zeroed and
        // OnRunGameButton starts the round.
        yield return new WaitForSeconds(delay);
        StartGame();
        // The caption stays empty during play until GameOverCoroutine or PostInitialize sets its
        // text again.
        _labelBestScoreCaption.SetText(string.Empty);
        _score = 0;
        _labelScores.SetText(0);
        OnRunGameButton();
    }

    /// <summary>
    /// Показывает информационное окно в меню с настройками
    /// </summary>
    IEnumerator ShowSettingsInfo()
    {
        _taFade.gameObject.SetActive(true);
        _taFade.ResetToBeginning();
        _taFade.PlayForward();
        // Once the fade has started and the menu tween's delay has passed, the info widget is
        // shown and the buttons widget hidden. HideSettingsInfo swaps them back.
        yield return new WaitForSeconds(_taMenu.delay);

        _settingsHalfBackground.alpha = 1f;
        _settingsInfoWidget.alpha = 1;
        _settingsButtonsWidget.alpha = 0;
        _settingsHalfBackground.alpha = 0;
    }

    /// <summary>
    /// Прячет информационное окно в меню с настройками
    /// </summary>
    IEnumerator HideSettingsInfo()
    {
        _taFade.gameObject.SetActive(true);
        _taFade.ResetToBeginning();
        _taFade.PlayForward();
        yield return new WaitForSeconds(_taMenu.delay);
        
        _settingsHalfBackground.alpha = 1f;
        _settingsInfoWidget.alpha = 0;
        _settingsButtonsWidget.alpha = 1;
    }

    /// <summary>
    /// Прячет счётчик монет
    /// </summary>
    public void HideCoinsCounter(int state)
    {
        // The int becomes the alpha directly: 0 hides the container and 1 shows it fully.
        _coinsCounterContainer.alpha = state;
	}

	/// <summary>
	/// Событие от нажатия на кнопку плей
	/// </summary>
	public void OnPlayButton()
    {
        // Play hides the menu at once (alpha 0), clears the share score and starts the round with
        // no delay.
        _taMenu.value = 0f;
        _labelScoresForShare.text = "0";
        StartCoroutine(AfterPlayButton(0f));
    }

	/// <summary>
	/// Событие от нажатия на кнопку старт игры
	/// </summary>
	public void OnRunGameButton()
    {
		_taRunGame.gameObject.SetActive(false);
        // Saved FirstRun values 1 and 2 both start the how-to help in the TutorialHelp state and
        // then store 0, so the help runs once. Any other value goes straight to Game, which
        // UpdateScore needs in order to count points.
        if(SavingData.GetData("FirstRun") == 1)
        {
            HowtoPlay.Instance.StartHelpFromHowto();
            GameController.Instance.GameState = EGameState.TutorialHelp;
            SavingData.SetData("FirstRun", 0);
        } 
        else if(SavingData.GetData("FirstRun") == 2)
        {
            HowtoPlay.Instance.StartHelpFromHowto();
            GameController.Instance.GameState = EGameState.TutorialHelp;
            SavingData.SetData("FirstRun", 0);
        }   
        else
        {
            GameController.Instance.GameState = EGameState.Game;
        }
        // The hero and the world start in every branch, after the state is set.
        Hero.Instance.StartGame();
        WorldManager.Instance.StartGame();
    }

	/// <summary>
	/// Событие от нажатия на кнопку ресета после геймовера
	/// </summary>
	public void OnResetAfterGameOver()
    {
        Reset();
    }

	/// <summary>
	/// Событие от нажатия на кнопку открытия настроек
	/// </summary>
	public void OnSettingsOpen()
    {
        // Settings always opens on the buttons widget, with the info widget hidden.
        _settingsInfoWidget.alpha = 0;
        _settingsButtonsWidget.alpha = 1f;
        _taFade.gameObject.SetActive(true);
        _taFade.ResetToBeginning();
        _taFade.PlayForward();
        _taSettings.gameObject.SetActive(true);
        _taSettings.PlayForward();
    }

	/// <summary>
	/// Событие от нажатия на кнопку закрытия настроек
	/// </summary>
	public void OnSettingsClose()
    {
        _taFade.gameObject.SetActive(true);
        _taFade.ResetToBeginning();
        _taFade.PlayForward();

        // Unlike opening, closing does not deactivate the settings object here; it only reverses
        // the tween.
        _taSettings.PlayReverse();
    }
    public void OnSettingInfoOpen()
    {
        StartCoroutine(ShowSettingsInfo());
    }
    public void OnSettingsInfoClose()
    {
        StartCoroutine(HideSettingsInfo());
    }
    /// <summary>
    /// Событие от нажатия на кнопку отключения рекламы
    /// </summary>
    public void OnRemoveAds()
    {
		IAPController.NoAds();
    }

    /// <summary>
    /// Событие при нажатии на кнопку восстановления
    /// </summary>
    public void OnRestorePurshase()
    {
        IAPController.RestoreTransactions();
        // The purchase buttons are hidden only if NoAdsPurchased already reads true when
        // RestoreTransactions returns.
        if(IAPController.NoAdsPurchased)
        {
            HideIAPButtons();
        }
    }

    /// <summary>
    /// Событие от нажатия на кнопку рейтинга
    /// </summary>
    public void OnRateApp()
    {
        NativeAndroid.Instance.RateApp();
    }

    /// <summary>
    /// Событие от нажатия на кнопу фейсбука
    /// </summary>
    public void OnFacebook()
    {
        // Passes null, a package name and a facewebmodal link built from
        // URLS.Instance.PUBLISHER_FB.
        NativeAndroid.Instance.RequestOpenFacebook(null,"com.facebook.katana","fb://facewebmodal/f?href=" + URLS.Instance.PUBLISHER_FB);
    }

	/// <summary>
	/// Событие от нажатия на кнопку лидерборда
	/// </summary>
	public void OnLeaderboard()
    {
		SocialController.Instance.ShowLeaderboard();
    }

	/// <summary>
	/// Выключает объект текущего твина, если он проигрывается вперёд
	/// </summary>
	public void DisableGameObjectForward()
    {
        // UITweener.current is the tween whose event is being handled. Its object is turned off at
        // once only when it ran forward.
        if(UITweener.current.direction == AnimationOrTween.Direction.Forward)
            UITweener.current.gameObject.SetActive(false);
    }
	/// <summary>
	/// Выключает объект текущего твина, если он проигрывается назад
	/// </summary>
	public void DisableGameObjectReverse()
    {
        // A reverse finish is not acted on at once; the object is checked again after 2 s.
        if(UITweener.current.direction == AnimationOrTween.Direction.Reverse)
            StartCoroutine(DisableGameObjectReverseAction(UITweener.current.gameObject));
    }
	/// <summary>
	/// Выключает объект через 2 секунды, если твин не развернулся вперёд
	/// </summary>
	private IEnumerator DisableGameObjectReverseAction(GameObject go)
    {
        // If the object's TweenAlpha was played forward again within the 2 s, as when a panel is
        // reopened, the object stays active.
        yield return new WaitForSeconds(2f);
        if(go.GetComponent<TweenAlpha>().direction == AnimationOrTween.Direction.Forward)
            yield break;
        go.SetActive(false);
    }

	public void OnHopticSwitch()
	{
        // Stores 1 when the toggle is on and 0 when it is off, and Init reads the value back.
        SavingData.SetData("HopticEffet", _hopticToggle.value ? 1 : 0);
	}

	public void OnOpenHophophop()
    {
        AppstoreHandler.Instance.openAppInStore(URLS.Instance.OTHER_APP_GOOGLE);
    }

	public void OnPlayHowtoGame()
	{
		// FirstRun 2 makes OnRunGameButton start the how-to help. The round begins after the menu
		// tween's delay, so the fade covers the switch.
		SavingData.SetData("FirstRun", 2);
        _taFade.gameObject.SetActive(true);
        _taFade.ResetToBeginning();
        _taFade.PlayForward();
        _taMenu.value = 0f;
        _labelScoresForShare.text = "0";
        // The settings tween is reversed only when its object is active.
        if(_taSettings.gameObject.activeSelf)
        {
            _taSettings.PlayReverse();
        }
        StartCoroutine(AfterPlayButton(_taMenu.delay));
	}
		

#endregion
}
