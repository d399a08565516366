/*
 * Runs an NGUI skin picker. On Init it reads the skin count, the open flags and the current skin
 * from EncryptedPlayerPrefs. It then clones one item for each skin, plus one last random item,
 * under the scroll parent and hooks up the centering callbacks. Whenever the centered item
 * changes, one three-way branch shows either the play, special or lock-and-progress widgets.
 * Selecting a skin applies it through HeroSkinManager, or, for an unclaimed special skin, opens a
 * link and unlocks it after a delay. Buying picks a random locked ordinary skin and stores the
 * flags back as a comma-separated string; every path shares arrays filled in Init, so Init must
 * run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using HeavyDutyInspector;

/// <summary>
/// Reached through MonoSingleton&lt;SkinManagerNGUI&gt;.Instance, as SkinTrigger does.
/// </summary>
public class SkinManagerNGUI : MonoSingleton<SkinManagerNGUI> {
    
    [SerializeField]
    [Comment("Стиль кролла скинов (отмечен - зацикленный, не отмечен - от начала к концу)", CommentType.Info)]
    private bool _wrapMode;

    [SerializeField]
    [ComplexHeader("Префабы и объекты", Style.Box, Alignment.Center, ColorEnum.White, ColorEnum.Blue)]
    private Transform _skinClone;
    [SerializeField]
    private Transform _skinParent;

    private UICenterOnChild _centerOnChild;
    private UIScrollView _scrollView;
    [SerializeField]
    private TweenAlpha _taPlayButton;
    [SerializeField]
    private TweenAlpha _taSpecialButton;
    /// <summary>
    /// Found in Init through fixed child paths under the special button.
    /// </summary>
    private UISprite _spriteSpecialButton;
    private UILabel _localizeSpecialButton;
    [SerializeField]
    private TweenAlpha _taLockButton;
    [SerializeField]
    private TweenAlpha _taCaption;
    [SerializeField]
    private TweenAlpha _taSkinInfo;
    [SerializeField]
    private UILabel _skinInfoProgressLabel;
    [SerializeField]
    private UISlider _skinInfoProgressSlider;
    [SerializeField]
    private UILabel _randomSkinLabel;

    [SerializeField]
    [Comment ("Порядковые номера спец кнопок (начинается с 0)", CommentType.Info)]
    [ComplexHeader("Спец кнопки", Style.Box, Alignment.Center, ColorEnum.White, ColorEnum.Green)]
	public int[] _specialButtonsNumber;

	[SerializeField]
	[Comment ("Ссылки которые будут открывать спецкнопки", CommentType.Info)]
	private string[] _specialButtonsURL;

	[SerializeField]
	[Comment ("Ключи локализаций для названия спецкнопок", CommentType.Info)]
	private string[] _specialButtonsLocalizeKey;

    [SerializeField]
    [Comment("Имена спрайтов для спецкнопок", CommentType.Info)]
    private string[] _specialButtonsSpriteNames;

    [Comment("Имена спрайтов для скинов спецкнопок", CommentType.Info)]
    [SerializeField]
    private string[] _specialButtonsSkinSpriteNames;

	/// <summary>
	/// Filled in GenerateListSkins with one entry per special index; an entry whose number is -1 is
	/// already claimed and matches no item.
	/// </summary>
	public SpecialButton[] _specialButtons;

    [SerializeField]
    [ReorderableList]
    [Comment ("Порядок расположения скинов в магазине", CommentType.Info)]
    private List<int> _skinsOrder;

    [Comment ("Формат названия скинов \n по умолчанию {0}-1", CommentType.Info)]
    [ComplexHeader("Данные по скинам", Style.Box, Alignment.Center, ColorEnum.White, ColorEnum.Yellow)]
    [SerializeField]
    private string formatName = "{0}-1";
    [Comment("Названия скинов", CommentType.Info)]
    [SerializeField]
    private List<string> skinNames;
    [SerializeField]
    private List<int> skinPrices;
    [Comment("Стоимость скинов", CommentType.Info)]
    [SerializeField]
    private int _priceForAllSkins = 100;

    


    /// <summary>
    /// Gates the centering sounds. OpenSkinsMenu and OpenNewSkin clear it and AfterOpenSkinMenu
    /// sets it again a second later, so the programmatic snaps play no sound.
    /// </summary>
    public bool _soundEnabledOnCenterOfChield
    {
        get;
        set;
    }

    /// <summary>
    /// Order matters here: the pool must exist before getOpenRandomSkinNumber, _totalSkins must be
    /// read before GenerateListOpenSkins sizes _openSkins, and _specialButtons must be allocated
    /// before GenerateListSkins fills it.
    /// </summary>
    public override void Init()
    {
        base.Init();

        _poolOpenSkins = new List<int>();

        // The skin count comes from prefs, not from the length of skinNames.
        _totalSkins = EncryptedPlayerPrefs.GetInt("TotalSkins");
        GenerateListOpenSkins();
        
        _currentSkin = EncryptedPlayerPrefs.GetInt("CurrentSkin");
        
        // -1 means no purchase target is chosen yet; CheckNewSkin picks one on demand.
        numberOpenSkin = -1;
        _specialButtons = new SpecialButton[_specialButtonsNumber.Length];

        
        _spriteSpecialButton = _taSpecialButton.transform.GetChild(0).GetChild(0).GetComponent<UISprite>();
        _localizeSpecialButton = _taSpecialButton.transform.GetChild(1).GetComponent<UILabel>();
        
        // A stored value equal to _totalSkins means the random item, so an open ordinary skin is
        // drawn instead. For example, with 20 skins and a saved 20, the hero gets a random open
        // skin.
        int numberOfCurrentSkin = (_currentSkin != _totalSkins) ? _currentSkin : getOpenRandomSkinNumber();

        
        MonoSingleton<HeroSkinManager>.Instance.SetSprite(numberOfCurrentSkin);
        GenerateListSkins();

        
        _scrollView = _skinParent.parent.GetComponent<UIScrollView>();
        _scrollView.onStoppedMoving += StoppedMoving;

        
        _centerOnChild = _skinParent.GetComponent<UICenterOnChild>();
        // In wrap mode nothing subscribes to onCenter, so updates arrive only through
        // ManualCenterOnChildSkin or InitializeItem.
        if (!_wrapMode)
        {
            _centerOnChild.onCenter += CenterOnChildSkin;
            
        }
        // Centering is deferred to the coroutine below.
        StartCoroutine(PostInitialize());
    }

    private IEnumerator PostInitialize()
    {
        // The centering happens half a second after Init returns. _currentSkin may equal
        // _totalSkins, which is still a valid index because _transformSkins holds one extra slot
        // for the random item.
        yield return new WaitForSeconds(0.5f);
        _centerOnChild.CenterOn(_transformSkins[_currentSkin]);
    }

    

    /// <summary>
    /// Parses OpenSkins, for example "1,0,1", into _openSkins flags and adds one to
    /// _openSkinsCounter for each 1. The counter is only incremented here, so the debug methods
    /// reset it to 0 before calling this.
    /// </summary>
    private void GenerateListOpenSkins()
    {
        _openSkins = new int[_totalSkins];
        string[] openSkinsString = EncryptedPlayerPrefs.GetString("OpenSkins").Split(',');
        for (int i = 0; i < openSkinsString.Length; i++)
        {
            _openSkins[i] = int.Parse(openSkinsString[i]);

            if (_openSkins[i] == 1)
            {
                _openSkinsCounter++;
            }

        }

        if (!_wrapMode)
        {
            // Limits the wrap indices to 0 through _totalSkins - 1.
            _skinParent.GetComponent<UIWrapContent>().maxIndex = _totalSkins - 1;
        }
    }

    /// <summary>
    /// Builds _totalSkins + 1 items. Each is named with its two-digit index so that
    /// SortAlphabetically orders them and the other methods can parse the name back into an index.
    /// </summary>
    private void GenerateListSkins()
    {
        _transformSkins = new Transform[_totalSkins + 1];
        for (int i = 0; i < _totalSkins; i++)
        {
            Transform clone = Instantiate(_skinClone);
            clone.name = i.ToString("00");
            clone.parent = _skinParent;
            clone.localScale = Vector3.one;
            
            bool findSpecialButton = false;       
            for (int j = 0; j < _specialButtonsNumber.Length; j++)
            {
                if (_specialButtonsNumber[j] == i)
                {
                    // Per-skin flag named SpecialSkin plus the index: 0 means not yet claimed.
                    int prefSpecialBut = SavingData.GetData(string.Format("{0}{1}", "SpecialSkin", i));
                    if (prefSpecialBut == 0)
                    {
                        // An unclaimed special shows the placeholder skin_00 with the colorize
                        // effect, puts the button's own sprite in the overlay, and registers the
                        // click handler. Its alpha stays non-zero, so the centering handlers treat
                        // it as visible.
                        clone.GetChild(0).GetComponent<UISprite>().spriteName = "skin_00";
                        clone.GetChild(0).GetComponent<ColorizeObjectNGUI>().StartColorCoroutine();
                        clone.GetChild(1).GetComponent<UISprite>().spriteName = _specialButtonsSkinSpriteNames[j];
                        SpecialButton sb = new SpecialButton();
                        sb.number = i;
						sb.openURL = _specialButtonsURL[j];
						sb.localizeKey = _specialButtonsLocalizeKey[j];
                        sb.spriteName = _specialButtonsSpriteNames[j];
                        _specialButtons[j] = sb;
						// SelectSkinFromButton removes this handler after its first click.
						EventDelegate.Add(clone.GetComponent<UIButton>().onClick, SelectSkinFromButton);
                    }
                    else
                    {
                        
                        // A claimed special is counted, shows its real sprite with the overlay
                        // hidden, and gets number -1 so that no lookup matches it.
                        _openSpecialSkins++;
                        clone.GetChild(0).GetComponent<UISprite>().spriteName = string.Format("{0}{1}", "skin_", GetSpriteName(i).Substring(5, 2));
                        clone.GetChild(1).gameObject.SetActive(false);
                        SpecialButton sb = new SpecialButton();
                        sb.number = -1;
                        _specialButtons[j] = sb;
                    }
                    findSpecialButton = true;
                    break;
                }

            }

            // For an ordinary skin, an open one hides the overlay and a locked one gets sprite
            // alpha 0. That zero alpha is what every centering handler tests to choose the locked
            // branch.
            if (!findSpecialButton)
            {
                clone.GetChild(0).GetComponent<UISprite>().spriteName = string.Format("{0}{1}", "skin_", GetSpriteName(i).Substring(5, 2));
                if (_openSkins[i] == 1)
                {
                    clone.GetChild(1).gameObject.SetActive(false);
                }
                else
                {
                    clone.GetChild(0).GetComponent<UISprite>().alpha = 0;
                }
            }

            

            
            _transformSkins[i] = clone;
        }

        // The extra item takes index _totalSkins. With 20 skins it is named "20" and uses sprite
        // "skin_21".
        Transform random = Instantiate(_skinClone);
        random.name = _totalSkins.ToString("00");
        random.parent = _skinParent;
        random.localScale = Vector3.one;

        random.GetChild(0).GetComponent<UISprite>().spriteName = 
            string.Format("{0}{1}", "skin_", (_totalSkins + 1).ToString("00"));
        random.GetChild(1).gameObject.SetActive(false);
        _transformSkins[_totalSkins] = random;

        // Reorders the children by their two-digit names, so the scroll order matches the item
        // indices.
        _skinParent.GetComponent<UIWrapContent>().SortAlphabetically();
    }

	/// <summary>
	/// Example: number 3 looks up _skinsOrder[3], takes that entry of skinNames and formats it with
	/// formatName, which by default appends "-1".
	/// </summary>
	public string GetSpriteName(int number)
	{
        return string.Format(formatName, skinNames[_skinsOrder[number]]);
	}

    /// <summary>
    /// onCenter handler. It reverses the previous scale tween, plays the new one and parses the
    /// index from the item name. Then it chooses a branch: a visible unclaimed special shows the
    /// special button, any other visible skin shows play, and an alpha-0 skin shows the lock and
    /// the coin progress.
    /// </summary>
    public void CenterOnChildSkin(GameObject sender)
    {
        if (_oldSkinTweenScale != null)
        {
            _oldSkinTweenScale.PlayReverse();
        }
        _oldSkinTweenScale = _centerOnChild.centeredObject.GetComponent<TweenScale>();
        _oldSkinTweenScale.PlayForward();

        _numberCurrentSkin = int.Parse(_centerOnChild.centeredObject.name);

        if (_transformSkins[_numberCurrentSkin].GetChild(0).GetComponent<UISprite>().alpha != 0)
        {
            // Null entries are skipped, because slots for special indices that were never
            // generated stay null.
            foreach (var button in _specialButtons)
            {
                if (button != null)
                {
                    if (button.number == _numberCurrentSkin)
                    {  
                        _taPlayButton.PlayReverse();
                        _taCaption.PlayForward();

                        _spriteSpecialButton.spriteName = button.spriteName;
						_localizeSpecialButton.text = I2.Loc.ScriptLocalization.Get(button.localizeKey);
                        _taSpecialButton.value = 1;
                        _taLockButton.value = 0;
                        _taSkinInfo.PlayReverse();
                        return;
                    }
                }
            }
            _taPlayButton.PlayForward();
            _taCaption.PlayForward();

            _taSpecialButton.value = 0;
            _taLockButton.value = 0;
            _taSkinInfo.PlayReverse();
            return;
        }


        _taPlayButton.PlayReverse();
        _taCaption.PlayReverse();

        _taSpecialButton.value = 0;
        _taLockButton.value = 1;
        SetInfoSkin();
        _taSkinInfo.PlayForward();
        return;
        
    }

    /// <summary>
    /// Same branching as CenterOnChildSkin, used by SkinTrigger. It adds the random item case,
    /// plays clip 7 only when the index differs from the previous one, and toggles the random-skin
    /// label.
    /// </summary>
    public void ManualCenterOnChildSkin(GameObject go)
    {
        _numberCurrentSkin = int.Parse(go.name);
        if (_soundEnabledOnCenterOfChield && _numberOldSkin != _numberCurrentSkin)
        {
            MonoSingleton<SoundController>.Instance.PlayOneShotClip(7);   
        }
        _numberOldSkin = _numberCurrentSkin;

        // Index _totalSkins is the random item, which always counts as playable.
        if (_numberCurrentSkin == _totalSkins)
        {
            _taPlayButton.PlayForward();
            _taCaption.PlayForward();

            _taSpecialButton.value = 0;
            _taLockButton.value = 0;
            _taSkinInfo.PlayReverse();

            _randomSkinLabel.alpha = 1;

            
        }
        else
        {
            if (_transformSkins[_numberCurrentSkin].GetChild(0).GetComponent<UISprite>().alpha != 0)
            {
                foreach (var button in _specialButtons)
                {
                    if (button != null)
                    {
                        if (button.number == _numberCurrentSkin)
                        {  
                            _taPlayButton.PlayReverse();
                            _taCaption.PlayForward();

                            _spriteSpecialButton.spriteName = button.spriteName;
							_localizeSpecialButton.text = I2.Loc.ScriptLocalization.Get(button.localizeKey);
                            _taSpecialButton.value = 1;
                            _taLockButton.value = 0;
                            _taSkinInfo.PlayReverse();
                            return;
                        }
                    }
                }
                _taPlayButton.PlayForward();
                _taCaption.PlayForward();

                _taSpecialButton.value = 0;
                _taLockButton.value = 0;
                _taSkinInfo.PlayReverse();

                _randomSkinLabel.alpha = 0;
                return;
            }


            _taPlayButton.PlayReverse();
            _taCaption.PlayReverse();

            _taSpecialButton.value = 0;
            _taLockButton.value = 1;
            SetInfoSkin();
            _taSkinInfo.PlayForward();

            _randomSkinLabel.alpha = 0;
        }
    }

    /// <summary>
    /// Hides both sprites of the centered item for 0.2 s and then shows them again.
    /// </summary>
    private void BlinkSkin()
    {
        StartCoroutine(BlinkSelectSkin(_centerOnChild.centeredObject));
    }

    private IEnumerator BlinkSelectSkin(GameObject skinGameObject)
    {
        skinGameObject.transform.GetChild(0).GetComponent<UISprite>().enabled = false;
        skinGameObject.transform.GetChild(1).GetComponent<UISprite>().enabled = false;
        yield return new WaitForSeconds(0.2f);
        skinGameObject.transform.GetChild(0).GetComponent<UISprite>().enabled = true;    
        skinGameObject.transform.GetChild(1).GetComponent<UISprite>().enabled = true;
    }

    /// <summary>
    /// Wrap index from the previous InitializeItem call; comparing against it picks the 19 or 20
    /// offset.
    /// </summary>
    private int _oldWrapIndex = 0;

    /// <summary>
    /// The signature has the shape of a UIWrapContent item callback. The index is the item name
    /// plus 19 when the wrap index did not drop, otherwise plus 20, wrapped once. Example: name
    /// "05", old 3 and new 4, 20 skins: 5 + 19 = 24, which wraps to 4.
    /// </summary>
    void InitializeItem(GameObject go, int wrapIndex, int lastIndex) {
        _numberCurrentSkin = int.Parse(go.name) + ((_oldWrapIndex <= wrapIndex) ? 19 : 20);
        // Only one subtraction is done, so the offset sum must stay below 2 * _totalSkins.
        if (_numberCurrentSkin >= _totalSkins)
        {
            _numberCurrentSkin = _numberCurrentSkin - _totalSkins;
        }
        Debug.Log(go.name + "   " + _oldWrapIndex + "   " + wrapIndex + "   " + _numberCurrentSkin);

        _oldWrapIndex = wrapIndex;

        if (_oldSkinTweenScale != null)
        {
            _oldSkinTweenScale.PlayReverse();
        }
        _oldSkinTweenScale = _transformSkins[_numberCurrentSkin].GetComponent<TweenScale>();
        _oldSkinTweenScale.PlayForward();
        // Plays clip 14 here, not clip 7, when the index changes while sounds are enabled.
        if (_soundEnabledOnCenterOfChield && _numberOldSkin != _numberCurrentSkin)
        {
            MonoSingleton<SoundController>.Instance.PlayOneShotClip(14);   
        }
        _numberOldSkin = _numberCurrentSkin;

        if (_transformSkins[_numberCurrentSkin].GetChild(0).GetComponent<UISprite>().alpha != 0)
        {
            foreach (var button in _specialButtons)
            {
                if (button != null)
                {
                    if (button.number == _numberCurrentSkin)
                    {  
                        _taPlayButton.PlayReverse();
                        _taCaption.PlayForward();

                        _spriteSpecialButton.spriteName = button.spriteName;
						_localizeSpecialButton.text = I2.Loc.ScriptLocalization.Get(button.localizeKey);
                        _taSpecialButton.value = 1;
                        _taLockButton.value = 0;
                        _taSkinInfo.PlayReverse();
                        return;
                    }
                }
            }
            _taPlayButton.PlayForward();
            _taCaption.PlayForward();

            _taSpecialButton.value = 0;
            _taLockButton.value = 0;
            _taSkinInfo.PlayReverse();
            return;
        }


        _taPlayButton.PlayReverse();
        _taCaption.PlayReverse();

        _taSpecialButton.value = 0;
        _taLockButton.value = 1;
        SetInfoSkin();
        _taSkinInfo.PlayForward();
    }

    /// <summary>
    /// Shows coins against the price. For example, 40 coins with a price of 100 gives a slider at
    /// 0.4 and the label "40/100".
    /// </summary>
    private void SetInfoSkin()
    {
        _skinInfoProgressSlider.value = (float)SavingData.GetData("Coins") / (float)_priceForAllSkins;
        _skinInfoProgressLabel.text = string.Format("{0}/{1}", SavingData.GetData("Coins"), _priceForAllSkins);
    }

    private void StoppedMoving()
    {
    }

    /// <summary>
    /// Acts on the centered item, not on the clicked sender, and then removes itself from that item
    /// so the handler runs only once.
    /// </summary>
    public void SelectSkinFromButton()
    {
        SelectSkin(int.Parse(_centerOnChild.centeredObject.name));
        EventDelegate.Remove(_centerOnChild.centeredObject.GetComponent<UIButton>().onClick, SelectSkinFromButton);
    }

    /// <summary>
    /// Saves the raw number, which can be _totalSkins for random, and applies the resolved skin.
    /// For an unclaimed special it also shows the blocking panel, remembers the indices and opens
    /// the link, returning early. Otherwise the final line puts _currentSkin back to the raw
    /// number, while _currentShareSkin keeps the resolved one.
    /// </summary>
    public void SelectSkin(int number)
    {
        _currentSkin = _currentShareSkin = (number != _totalSkins) ? number : getOpenRandomSkinNumber();
        EncryptedPlayerPrefs.SetInt("CurrentSkin", number);
        MonoSingleton<HeroSkinManager>.Instance.SetSprite(_currentSkin);

        for (int i = 0; i < _specialButtons.Length; i++)
        {
            if (_specialButtons[i] != null)
            {
                if (_specialButtons[i].number == number)
                {
                    int dataSpecialButton = SavingData.GetData(string.Format("{0}{1}", "SpecialSkin", number));
                    if (dataSpecialButton == 0)
                    {

                        
                        _colliderPanel.alpha = 1;
                        _numberSpecialButton = number;
                        _numberSpecialButtonInList = i;

                        MonoSingleton<SoundController>.Instance.PlayClip(7);
                        // The three known keys go through NativeAndroid with an app package and a
                        // link; any other value is opened directly as a URL.
                        switch(_specialButtons[i].openURL)
                        {
                            case "facebook_pub":
                                MonoSingleton<NativeAndroid>.Instance.RequestOpenFacebook(ResultUpdateSpecialButton,
                                                                                          "com.facebook.katana",
                                                                                          "fb://facewebmodal/f?href=" + MonoSingleton<URLS>.Instance.PUBLISHER_FB);
                                // The unlock also fires 0.3 s later regardless of the native
                                // result. Because _numberSpecialButton is reset to 0 after the
                                // first run, a second call does nothing.
                                Invoke("ResultUpdateSpecialButton", 0.3f);
                                break;
                            case "facebook_dev":
                                MonoSingleton<NativeAndroid>.Instance.RequestOpenFacebook(ResultUpdateSpecialButton,
                                                                                          "com.facebook.katana",
                                                                                          "fb://facewebmodal/f?href=" + MonoSingleton<URLS>.Instance.DEVELOPER_FB);
                                Invoke("ResultUpdateSpecialButton", 0.3f);
                                break;
                            case "twitter_pub":
                                MonoSingleton<NativeAndroid>.Instance.RequestOpenFacebook(ResultUpdateSpecialButton,
                                                                                           "com.twitter.android",
                                                                                           MonoSingleton<URLS>.Instance.PUBLISHER_TW);
                                Invoke("ResultUpdateSpecialButton", 0.3f);
                                break;
                            default:
                                Application.OpenURL(_specialButtons[i].openURL);
                                Invoke("ResultUpdateSpecialButton", 0.3f);
                                break;
                        }
                        return;
                    }
                    // This special is already claimed, so the call falls through to ordinary
                    // selection.
                    break;
                }

            }
        }
        

        _currentSkin = number;
    }

    /// <summary>
    /// Parameterless overload for the delayed Invoke by name; it passes true.
    /// </summary>
    private void ResultUpdateSpecialButton()
    {
        ResultUpdateSpecialButton(true);
    }

    private void ResultUpdateSpecialButton(bool result = true)
    {
        // 0 in _numberSpecialButton stands for no pending unlock.
        if (result && _numberSpecialButton != 0)
        {
            _openSpecialSkins++;
            // Saves the claim, sets number to -1 so that no handler shows the special button
            // again, and starts the reveal.
            SavingData.SetData(string.Format("{0}{1}", "SpecialSkin", _numberSpecialButton), 1);
            _specialButtons[_numberSpecialButtonInList].number = -1;
            _currentSkin = _numberSpecialButton;
            StartCoroutine(UpdateSpecialButton(_transformSkins[_numberSpecialButton], _numberSpecialButton));
            _numberSpecialButton = 0;
        }
    }

    /// <summary>
    /// Reveal sequence. It restarts the scale tween, hides the sprite and the special button, and
    /// after 1.4 s restores the scale and widgets, shows the real sprite, hides the overlay and
    /// fires particles. The collider panel is hidden only after 1.8 s in total.
    /// </summary>
    private IEnumerator UpdateSpecialButton(Transform openSkin, int number)
    {   
        TweenScale ts = openSkin.GetComponent<TweenScale>();
        ts.ResetToBeginning();
        ts.PlayForward();
        MonoSingleton<SoundController>.Instance.PlayClip(13);   
        UISprite skinSprite = openSkin.GetChild(0).GetComponent<UISprite>();
        skinSprite.alpha = 0;
        openSkin.GetChild(0).GetComponent<ColorizeObjectNGUI>().StopColorCoroutine();
        _taSpecialButton.value = 0;
        yield return new WaitForSeconds(1.4f);
        MonoSingleton<SoundController>.Instance.PlayClip(10);   
        ts.enabled = false;
        openSkin.localScale = Vector3.one;
        _taLockButton.value = 0;
        _taPlayButton.PlayForward();
        _taCaption.PlayForward();
        _taSkinInfo.PlayReverse();
        skinSprite.color = Color.white;
        skinSprite.spriteName = string.Format("{0}{1}", "skin_", GetSpriteName(number).Substring(5, 2));
        skinSprite.GetComponent<TweenScale>().PlayForward();
        openSkin.GetChild(1).gameObject.SetActive(false);
        MonoSingleton<NewSkin>.Instance.PartyclesRun();
        yield return new WaitForSeconds(0.4f);
        _colliderPanel.alpha = 0;
    }

    /// <summary>
    /// Both public checks return exactly the result of CheckNewSkin.
    /// </summary>
    public bool CheckNewSkinAfterGameOver()
    {
        if (CheckNewSkin())
        {
            return true;
        }
        return false;
    }

    public bool CheckNewSkinAfterAddGold()
    {
        return CheckNewSkin();
    }

    /// <summary>
    /// Specials do not count toward completion. With 20 skins and 3 specials, this returns true
    /// once the counter reaches 17.
    /// </summary>
    public bool OpenAllSkins()
    {
        return _openSkinsCounter >= (_totalSkins - _specialButtonsNumber.Length);
    }

    /// <summary>
    /// When coins from EncryptedPlayerPrefs reach the price, this fixes a target and makes it
    /// _currentSkin, then rewrites OpenSkins. It does not set the flag itself; OpenNewSkin does
    /// that later.
    /// </summary>
    public bool CheckNewSkin()
    {
        if (OpenAllSkins() == true)
        {
            return false;
        }
        if (EncryptedPlayerPrefs.GetInt("Coins") >= getPriceSkin())
        {
            if (numberOpenSkin == -1)
            {
                // The same target is kept until OpenNewSkin resets it to -1, so repeated checks do
                // not pick a different skin.
                numberOpenSkin = getRandomSkinNumber();
            }
            _currentSkin = numberOpenSkin;
            EncryptedPlayerPrefs.SetString("OpenSkins", getFormattingOpenSkins());
            return true;
        }
        return false;
    }

    /// <summary>
    /// The skin returned by the previous random draw, kept so that two draws in a row differ while
    /// the pool holds more than one entry.
    /// </summary>
    int _lastNumberRandomSkin;

    /// <summary>
    /// Draws random indices until one is locked and not special. After 1000 attempts it returns 0
    /// instead.
    /// </summary>
    private int getRandomSkinNumber()
    {
        int number = -1;
        int counter = 0;
        do
        {
            int randomSkin = Random.Range(0, _totalSkins);
            if (_openSkins[randomSkin] == 0)
            {
                number = randomSkin;
                foreach (int sbuttonnum in _specialButtonsNumber)
                {
                    if (sbuttonnum == randomSkin)
                    {
                        number = -1;
                        break;
                    }
                }
            }
            counter++;
            if (counter >= 1000)
            {
                number = 0;
            }
        } while (number == -1);

        return number;
    }

    /// <summary>
    /// When the pool is empty, it is refilled with every open, non-special index. Draws remove
    /// their entry, so each open skin comes up once per cycle, and a redraw avoids repeating the
    /// last pick.
    /// </summary>
    private int getOpenRandomSkinNumber()
    {
        if (_poolOpenSkins.Count == 0)
        {
            for (int i = 0; i < _openSkins.Length; i++)
            {
                bool find = false;
                if (_openSkins[i] > 0)
                {
                    foreach (var specialSkin in _specialButtonsNumber)
                    {
                        if (specialSkin == i)
                        {
                            find = true;
                            break;
                        }
                    }
                    if (find == false)
                    {
                        
                        _poolOpenSkins.Add(i);
                    }
                }
            }
        }

        int number;
        if (_poolOpenSkins.Count > 1)
        {
            do
            {
                number = Random.Range(0, _poolOpenSkins.Count);
            } while (_lastNumberRandomSkin == _poolOpenSkins[number]);
        }
        else
        {
            number = Random.Range(0, _poolOpenSkins.Count);    
        }

        int skinNumber = _lastNumberRandomSkin = _poolOpenSkins[number];
        _poolOpenSkins.RemoveAt(number);

        return skinNumber;
    }

    /// <summary>
    /// Rebuilds the string that GenerateListOpenSkins parses. The first entry is always written as
    /// "1", and the rest come from the flags: flags [0,0,1] give "1,0,1".
    /// </summary>
    private string getFormattingOpenSkins()
    {
        string openSkinsFormat = "1";
        for (int i = 1; i < _openSkins.Length; i++)
        {
            openSkinsFormat = string.Format("{0},{1}", openSkinsFormat, _openSkins[i]);
        }
        return openSkinsFormat;
    }

    public int getPriceSkin()
    {
        return _priceForAllSkins;
    }

    /// <summary>
    /// Requires a successful CheckNewSkin first, since numberOpenSkin is used as an array index and
    /// _currentSkin must already point at that skin. It deducts the price, marks and saves the
    /// skin, applies it, updates sharing, centers on it and shows the new-skin popup.
    /// </summary>
    public void OpenNewSkin()
    {
        _soundEnabledOnCenterOfChield = false;
        
        if ((int)SavingData.GetData("Coins") >= getPriceSkin())
        {

            MonoSingleton<GUIController>.Instance.AddCoins(-getPriceSkin(), false);
            SavingData.SetData("CurrentSkin", _currentSkin);
            _openSkins[numberOpenSkin] = 1;

            EncryptedPlayerPrefs.SetString("OpenSkins", getFormattingOpenSkins());
            numberOpenSkin = -1;
            MonoSingleton<HeroSkinManager>.Instance.SetSprite(_currentSkin);
            MonoSingleton<ShareController>.Instance.ChangeTextureData(string.Format("{0}{1}", "skin_", GetSpriteName(_currentSkin).Substring(5, 2)), _currentSkin);
            _openSkinsCounter++;
            Transform skin = _transformSkins[_currentSkin];
            _centerOnChild.CenterOn(_transformSkins[_currentSkin]);
            skin.GetChild(0).GetComponent<UISprite>().color = Color.white;
            skin.GetChild(1).gameObject.SetActive(false);
            MonoSingleton<NewSkin>.Instance.GetNewSkin(string.Format("{0}{1}", "skin_", GetSpriteName(_currentSkin).Substring(5, 2)));

            // Once every ordinary skin is open, the coin counter is hidden.
            if (OpenAllSkins() == true)
            {
                MonoSingleton<GUIController>.Instance.HideCoinsCounter(0);
            }

           
        }
    }



    

    /// <summary>
    /// Mutes the centering sound while it snaps to the current skin; the coroutine enables sound
    /// again after one second.
    /// </summary>
    public void OpenSkinsMenu()
    {
        _soundEnabledOnCenterOfChield = false;
        _centerOnChild.CenterOn(_transformSkins[_currentSkin]);
        _centerOnChild.CenterOn(_transformSkins[_currentSkin]);

        StartCoroutine(AfterOpenSkinMenu());

    }

    private IEnumerator AfterOpenSkinMenu()
    {
        yield return new WaitForSeconds(1);
        _soundEnabledOnCenterOfChield = true;
    }

    /// <summary>
    /// Uses _currentShareSkin, so after a random selection the shared texture shows the skin that
    /// was actually drawn.
    /// </summary>
    public void UpdateSkinOnShareTexture()
    {
        MonoSingleton<ShareController>.Instance.ChangeTextureData(string.Format("{0}{1}", "skin_", GetSpriteName(_currentShareSkin).Substring(5, 2)), _currentShareSkin);
    }

    /// <summary>
    /// Claims every remaining special, hides the special button and re-reads the open flags. The
    /// counter is zeroed first because GenerateListOpenSkins only adds to it.
    /// </summary>
    public void DebugOpenAllSkin()
    {
        foreach (SpecialButton debugButton in _specialButtons)
        {
            if (debugButton.number == -1)
                continue;
            SavingData.SetData(string.Format("{0}{1}", "SpecialSkin", debugButton.number), 1);
            _transformSkins[debugButton.number].GetChild(0).GetComponent<UISprite>().spriteName = string.Format("{0}{1}", "skin_", GetSpriteName(debugButton.number).Substring(5, 2));
            _transformSkins[debugButton.number].GetChild(0).GetComponent<ColorizeObjectNGUI>().StopColorCoroutine();
            debugButton.number = -1;
        }
        _taSpecialButton.gameObject.SetActive(false);
        _openSkinsCounter = 0;
        GenerateListOpenSkins();
        MonoSingleton<GUIController>.Instance.HideCoinsCounter(0);
    }

    /// <summary>
    /// Restores every special to its configured index, clears its saved flag, brings back the
    /// placeholder and colorize effect, and shows the coin counter again.
    /// </summary>
    public void DebugCloseAllSkins()
    {
        for(int i = 0; i < _specialButtons.Length; i++)
        {
            _specialButtons[i].number = _specialButtonsNumber[i];
            SavingData.SetData(string.Format("{0}{1}", "SpecialSkin", _specialButtons[i].number), 0);
            _transformSkins[_specialButtons[i].number].GetChild(0).GetComponent<UISprite>().spriteName = "skin_00";
            _transformSkins[_specialButtons[i].number].GetChild(0).GetComponent<ColorizeObjectNGUI>().StartColorCoroutine();
        }
        _taSpecialButton.gameObject.SetActive(true);
        _openSkinsCounter = 0;
        GenerateListOpenSkins();
        MonoSingleton<GUIController>.Instance.HideCoinsCounter(1);
    }

    #region переменные

    /// <summary>
    /// Length _totalSkins + 1; the last slot is the random item.
    /// </summary>
    private Transform[] _transformSkins;
    
    private int _totalSkins;
    /// <summary>
    /// One flag per skin: 1 means open, 0 means locked.
    /// </summary>
    private int[] _openSkins;
    private int _openSkinsCounter;
    private int _openSpecialSkins = 0;
    
    
    /// <summary>
    /// Can hold _totalSkins, meaning the random item was chosen.
    /// </summary>
    private int _currentSkin;
    private int _currentShareSkin;
    private int _startPage;
    private TweenScale _oldSkinTweenScale;

    private int _numberCurrentSkin;
    private int _numberOldSkin;

    
    private bool scrollInMove;
    /// <summary>
    /// Item index of the special awaiting unlock, or 0 when none is pending;
    /// _numberSpecialButtonInList is its slot in _specialButtons.
    /// </summary>
    private int _numberSpecialButton;
    private int _numberSpecialButtonInList;

    [SerializeField] 
    private UIPanel _colliderPanel;

    private int numberOpenSkin;

    /// <summary>
    /// Open skins not yet returned in the current random cycle.
    /// </summary>
    List<int> _poolOpenSkins;

    #endregion //переменные
}
