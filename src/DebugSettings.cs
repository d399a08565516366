/*
 * Debug panel that tunes the hero's speed settings and a few display options, and saves them
 * through SavingData. Init first captures the hero's current values as defaults and writes them on
 * first run. LoadAllData then copies each saved value into a field, into the panel's input or
 * toggle, and back onto Hero, so after Init the hero's settings come from storage. The On handlers
 * are UI callbacks that save one value and apply it at once. Tapping settings five times with
 * short gaps either runs a one-time mediation test or, in test builds, opens the hidden panel.
 */
using UnityEngine;
using System.Collections;

public class DebugSettings : MonoSingleton<DebugSettings>
{
	[SerializeField]
	UIInput _speedNormalInput;
	[SerializeField]
	UIInput _speedMaxInput;
	[SerializeField]
	UIInput _speedToMaxInput;
	[SerializeField]
	UIInput _numberTurnsForUpSpeedInput;
	[SerializeField]
	UIInput _numberTurnsUpSpeedInput;
	[SerializeField]
	UIToggle _useDownSpeedToggle;
	[SerializeField]
	UIToggle _showSpeedLabelToggle;
	[SerializeField]
	UILabel _speedLabel;
	UILabel _speedMaxLabel;

	[SerializeField]
	UISprite _lockSprite;
	[SerializeField]
	GameObject _testBuild;
	[SerializeField]
	UIToggle _facebookEnableToggle;
	[SerializeField]
	UIToggle _backgroundTiledToggle;

	public const string SPEED_NORMAL = "SpeedNormal";
	public const string SPEED_MAX = "SpeedMax";
	public const string SPEED_TO_MAX = "SpeedToMax";
	public const string SPEED_TURNS_FOR_UP_SPEED = "NumberTurnsForUpSpeed";
	public const string SPEED_TURNS_UP_SPEED = "NumberTurnsUpSpeed";
	public const string SPEED_USE_DOWN_SPEED = "UseDownSpeed";
	public const string SPEED_SHOW_LABEL = "ShowSpeedLabel";
	public const string BACKGROUND_TILED = "BackgroundTiled";
	public const string RELEASE_BUILD = "realiseBuild";

	float _speedNormal;
	float _speedMax;
	float _speedToMax;
	int _numberTurnsForUpSpeed;
	int _numberTurnsUpSpeed;
	bool _useDownSpeed;

	bool _facebookEnable;
	bool _backgroundTiled;

	GameObject _mainPanel;

	bool _isReleaseBuildMediationtest;
	int _counterOpenSettings;

	public override void Init ()
	{
		base.Init ();
		// The hero's values must be read before LoadAllData runs, because LoadAllData overwrites
		// them with saved values. InitialVariables keeps these originals for InitialiseAllData and
		// ResetToDefault.
		InitialVariables._speedNormal = MonoSingleton<Hero>.Instance.SpeedNormal;
		InitialVariables._speedMax = MonoSingleton<Hero>.Instance.SpeedMax;
		InitialVariables._speedToMax = MonoSingleton<Hero>.Instance.SpeedToMax;
		InitialVariables._numberTurnsForUpSpeed = MonoSingleton<Hero>.Instance.NumberTurnsForUpSpeed;
		InitialVariables._numberTurnsUpSpeed = MonoSingleton<Hero>.Instance.NumberTurnsUpSpeed;
		InitialVariables._useDownSpeed = MonoSingleton<Hero>.Instance.UseDownSpeed;
		//При первом запуске записываем начальные данные героя
		if (!EncryptedPlayerPrefs.HasKey(SPEED_NORMAL))
		{
			// The absence of the SPEED_NORMAL key in EncryptedPlayerPrefs serves as the first-run
			// marker for every key written by InitialiseAllData.
			InitialiseAllData();
		}

		// Both lookups depend on the hierarchy: the panel is the parent of the speed input, and
		// the secondary label is child index 1 of _speedLabel, so reordering those objects breaks
		// them.
		_mainPanel = _speedNormalInput.transform.parent.gameObject;
		_speedMaxLabel = _speedLabel.transform.GetChild(1).GetComponent<UILabel>();
		LoadAllData();

		if (MonoSingleton<GameController>.Instance._testBuild)
		{
			_testBuild.SetActive(true);
		}
	}
	/// <summary>
	/// Writes the defaults captured in Init and stores 0 for the label, tiled-background and
	/// release-build flags, with booleans stored as 1 or 0. Only fields and storage change here, so
	/// callers follow it with LoadAllData to refresh the UI and Hero.
	/// </summary>
	void InitialiseAllData()
	{
		_speedNormal = InitialVariables._speedNormal;
		SavingData.SetData(SPEED_NORMAL, InitialVariables._speedNormal);
		_speedMax = InitialVariables._speedMax;
		SavingData.SetData(SPEED_MAX, InitialVariables._speedMax);
		_speedToMax = InitialVariables._speedToMax;
		SavingData.SetData(SPEED_TO_MAX, InitialVariables._speedToMax);
		_numberTurnsForUpSpeed = InitialVariables._numberTurnsForUpSpeed;
		SavingData.SetData(SPEED_TURNS_FOR_UP_SPEED, InitialVariables._numberTurnsForUpSpeed);
		_numberTurnsUpSpeed = InitialVariables._numberTurnsUpSpeed;
		SavingData.SetData(SPEED_TURNS_UP_SPEED, InitialVariables._numberTurnsUpSpeed);
		_useDownSpeed = InitialVariables._useDownSpeed;
		SavingData.SetData(SPEED_USE_DOWN_SPEED, _useDownSpeed ? 1 : 0);
		SavingData.SetData(SPEED_SHOW_LABEL, 0);
		SavingData.SetData(BACKGROUND_TILED, 0);
		SavingData.SetData(RELEASE_BUILD, 0);
	}
	/// <summary>
	/// Each saved value goes to three places in turn: the field, the matching input or toggle, and
	/// the hero or background manager. Numbers reach the inputs through ToString, so the inputs
	/// show the stored value.
	/// </summary>
	void LoadAllData()
	{
		//Speed Normal
		_speedNormal = SavingData.GetFloatData(SPEED_NORMAL);
		_speedNormalInput.value = _speedNormal.ToString();
		MonoSingleton<Hero>.Instance.SpeedNormal = _speedNormal; 
		//Speed Max
		_speedMax = SavingData.GetFloatData(SPEED_MAX);
		_speedMaxInput.value = _speedMax.ToString();
		MonoSingleton<Hero>.Instance.SpeedMax = _speedMax;
		//SpeedToMax
		_speedToMax = SavingData.GetFloatData(SPEED_TO_MAX);
		_speedToMaxInput.value = _speedToMax.ToString();
		MonoSingleton<Hero>.Instance.SpeedToMax = _speedToMax;
		//NumberTurnsForUpSpeed
		_numberTurnsForUpSpeed = SavingData.GetData(SPEED_TURNS_FOR_UP_SPEED);
		_numberTurnsForUpSpeedInput.value = _numberTurnsForUpSpeed.ToString();
		MonoSingleton<Hero>.Instance.NumberTurnsForUpSpeed = _numberTurnsForUpSpeed;
		//NumberTurnsUpSpeed
		_numberTurnsUpSpeed = SavingData.GetData(SPEED_TURNS_UP_SPEED);
		_numberTurnsUpSpeedInput.value = _numberTurnsUpSpeed.ToString();
		MonoSingleton<Hero>.Instance.NumberTurnsUpSpeed = _numberTurnsUpSpeed;

		//UseDownSpeed
		_useDownSpeed = SavingData.GetData(SPEED_USE_DOWN_SPEED) == 1 ? true : false;
		_useDownSpeedToggle.value = _useDownSpeed;
		// Any stored value other than 1 counts as off. The lock sprite is hidden at alpha 0 when
		// down speed is on and dimmed to 0.7 otherwise, and the value is written back as exactly 1
		// or 0.
		if (_useDownSpeed)
		{
			_lockSprite.alpha = 0;
			SavingData.SetData(SPEED_USE_DOWN_SPEED, 1);
		}
		else
		{
			_lockSprite.alpha = 0.7f;
			SavingData.SetData(SPEED_USE_DOWN_SPEED, 0);
		}
		//Show speed label
		if (SavingData.GetData(SPEED_SHOW_LABEL) == 1)
		{
			_speedLabel.alpha = 0.3f;
			_showSpeedLabelToggle.value = true;
		}
		else
		{
			_speedLabel.alpha = 0;
			_showSpeedLabelToggle.value = false;
		}
		//Facebook
		_facebookEnable = SavingData.GetData("FacebookEnable") == 1 ? true : false;
		// The Facebook flag uses a literal key that InitialiseAllData never writes, so
		// ResetToDefault leaves it unchanged. Only the toggle is set here, and FacebookController
		// is not called.
		_facebookEnableToggle.value = _facebookEnable;
		//Background tiled
		_backgroundTiled = SavingData.GetData(BACKGROUND_TILED) == 1 ? true : false;
		_backgroundTiledToggle.value = _backgroundTiled;
		MonoSingleton<BackgroundManager>.Instance.EnableBackground(_backgroundTiled);

		MonoSingleton<Hero>.Instance.UseDownSpeed = _useDownSpeed;

		// Once this is 1, OnOpenSettings skips the mediation test. ResetToDefault sets it back to
		// 0.
		_isReleaseBuildMediationtest = SavingData.GetData(RELEASE_BUILD) == 1 ? true : false;
	}

	public void ShowSubSpeedLabel(bool show)
	{
		// The child label found in Init is shown or hidden only through its alpha.
		_speedMaxLabel.alpha = show ? 1 : 0;
	}

	public void ResetToDefault()
	{
		// Order matters: defaults go to storage first, then LoadAllData reads them back into the
		// UI and Hero.
		InitialiseAllData();
		LoadAllData();
	}

	public void OnAddCoins()
	{
		MonoSingleton<GUIController>.Instance.AddCoins(100, false);
	}

	public void OnOpenAllSkin()
	{
		MyDebugConsole.SetOpenSkin(1000);
	}

	public void OnCloseAllSkin()
	{
		MyDebugConsole.SetOpenSkin(1);
	}

	public void OnSetSpeedNormal()
	{
		// UIInput.current is the input whose event called this handler, so it must be wired to the
		// speed-normal input. Text that float.Parse cannot read throws before anything is saved or
		// applied. The other OnSet handlers follow the same parse, save and apply order.
		_speedNormal = float.Parse(UIInput.current.value);
		SavingData.SetData(SPEED_NORMAL, _speedNormal);
		MonoSingleton<Hero>.Instance.SpeedNormal = _speedNormal;
	}

	public void OnSetSpeedMax()
	{
		_speedMax = float.Parse(UIInput.current.value);
		SavingData.SetData(SPEED_MAX, _speedMax);
		MonoSingleton<Hero>.Instance.SpeedMax = _speedMax;
	}

	public void OnSetSpeedToMax()
	{
		_speedToMax = float.Parse(UIInput.current.value);
		SavingData.SetData(SPEED_TO_MAX, _speedToMax);
		MonoSingleton<Hero>.Instance.SpeedToMax = _speedToMax;
	}

	public void OnSetTurnsForUpSpeed()
	{
		// Turn counts parse as int, so an entry such as 2.5 throws and leaves the stored count
		// unchanged.
		_numberTurnsForUpSpeed = int.Parse(UIInput.current.value);
		SavingData.SetData(SPEED_TURNS_FOR_UP_SPEED, _numberTurnsForUpSpeed);
		MonoSingleton<Hero>.Instance.NumberTurnsForUpSpeed = _numberTurnsForUpSpeed;
	}

	public void OnSetTurnsUpSpeed()
	{
		_numberTurnsUpSpeed = int.Parse(UIInput.current.value);
		SavingData.SetData(SPEED_TURNS_UP_SPEED, _numberTurnsUpSpeed);
		MonoSingleton<Hero>.Instance.NumberTurnsUpSpeed = _numberTurnsUpSpeed;
	}

	public void OnOpenAdvancedSettings()
	{
		// Reads the toggle on the button that raised the click, so this must be attached to the
		// use-down-speed toggle. The branches match the lock-sprite and storage logic in
		// LoadAllData and also update Hero.
		if (UIButton.current.GetComponent<UIToggle>().value)
		{
			_lockSprite.alpha = 0;
			SavingData.SetData(SPEED_USE_DOWN_SPEED, 1);
			MonoSingleton<Hero>.Instance.UseDownSpeed = true;
		}
		else
		{
			_lockSprite.alpha = 0.7f;
			SavingData.SetData(SPEED_USE_DOWN_SPEED, 0);
			MonoSingleton<Hero>.Instance.UseDownSpeed = false;
		}
	}

	public void OnShowSpeedLabel()
	{
		// An alpha of 0.3 matches the shown state that LoadAllData restores.
		if (UIButton.current.GetComponent<UIToggle>().value)
		{
			_speedLabel.alpha = 0.3f;
			SavingData.SetData(SPEED_SHOW_LABEL, 1);
		}
		else
		{
			SavingData.SetData(SPEED_SHOW_LABEL, 0);
			_speedLabel.alpha = 0;
		}
	}

	/// <summary>
	/// Recognized multiple clicks in a few second. For initialize mediation
	/// </summary>
	public void OnOpenSettings()
	{
		// Restarting the coroutine on every tap gives a 3-second window from the latest tap, and
		// when it expires the counter returns to 0. For example, five taps 2 seconds apart reach
		// 5, while a 4-second pause starts the count again.
		StopCoroutine("OpenSettingsCoroutine");
		StartCoroutine("OpenSettingsCoroutine");
		_counterOpenSettings++;
		if (_counterOpenSettings >= 5)
		{
			// Outside test builds the mediation test runs at most once, guarded by the saved flag.
			// In test builds a fifth tap opens the hidden panel and restarts the count.
			if (!MonoSingleton<GameController>.Instance._testBuild && !_isReleaseBuildMediationtest)
			{
				MonoSingleton<AdsController>.Instance.MediationTest();
				_isReleaseBuildMediationtest = true;
				SavingData.SetData(RELEASE_BUILD, 1);
			}
			else if (MonoSingleton<GameController>.Instance._testBuild)
			{
				_mainPanel.SetActive(true);
				_counterOpenSettings = 0;
			}
			// Stops the pending reset so it cannot clear the counter after the threshold was
			// reached.
			StopCoroutine("OpenSettingsCoroutine");
		}
	}

	IEnumerator OpenSettingsCoroutine()
	{
		yield return new WaitForSeconds(3f);
		_counterOpenSettings = 0;
	}

	public void OnCloseSettings()
	{
		_mainPanel.SetActive(false);
	}

	public void SetStateFacebook()
	{
		// Passes the toggle's current state straight to FacebookController and stores nothing
		// itself.
		MonoSingleton<FacebookController>.Instance.SetStateFacebookSystem(_facebookEnableToggle.value);
	}

	public void OnEnableBackground()
	{
		// Reads the toggle rather than an event argument, then saves it as 1 or 0 and applies it,
		// the same way LoadAllData restores it.
		_backgroundTiled = _backgroundTiledToggle.value;
		SavingData.SetData(BACKGROUND_TILED, _backgroundTiled ? 1 : 0);
		MonoSingleton<BackgroundManager>.Instance.EnableBackground(_backgroundTiled);
	}
}
