/*
 * Runs the rate-the-game prompt. CheckRateApp counts down a persisted run counter to decide when
 * to show it, and ShowMenul fades the prompt in. The star toggles call SetStars, and each of the
 * three buttons stores a new countdown before HideMenu fades the prompt out and resets the
 * game-over screen. The counter lives under RATE_GAMES, and each choice restarts it with a
 * different length.
 */
using HeavyDutyInspector;
using System.Collections;
using UnityEngine;

public class RateApp : MonoSingleton<RateApp>
{
	#region READ_INSPECTOR
	[Comment("Скрипт обрабатывает события оценки игры", CommentType.None)]
	[SerializeField]
	TweenAlpha _taMain;

	[SerializeField]
	UIWidget _beforeRateWidget;
	[SerializeField]
	UIWidget _afterRateWidget;

	[SerializeField]
	UIToggle[] _starToggles;

	[SerializeField]
	bool _resetRate = false;

	[SerializeField]
	int _currentRun = 0;
	#endregion HOMU

	int _rate = 0;

	bool _rateIsOpen = false;

	bool _isInitialize = false;

	[SerializeField]
	int _firstRate = 10;
	[SerializeField]
	int _rateTimer = 60;
	[SerializeField]
	int _rateSubbmit = 200;
	[SerializeField]
	int _rateNo = 130;
	[SerializeField]
	int _rateNotNow = 25;

	public override void Init()
	{
		base.Init();
		//проверяем что бы тумблеры были отключены (хотя они включены но они включены только в том случаи если в процессе игры пользователь перешел в основное меню)
		StartCoroutine(Posinitialize());
	}

	/// <summary>
	/// Waits before clearing the five star toggles and again before setting _isInitialize, so
	/// SetStars ignores the toggle events caused by this clearing.
	/// </summary>
	IEnumerator Posinitialize()
	{
		yield return new WaitForSeconds(0.1f);
		for (int i = 0; i < 5; i++)
		{
			_starToggles[i].value = false;
		}

		yield return new WaitForSeconds(0.1f);
		_isInitialize = true;
	}

	public bool CheckRateApp()
	{
		if (_resetRate == true)
		{
			SavingData.SetData(SavingData.RATE_GAMES, _firstRate);
		}		
		// Example: with _firstRate 10 and nothing stored, the first call reads 10 and saves 9, so
		// the tenth call reaches 0, returns true and restarts the counter at _rateTimer.
		_currentRun = SavingData.GetData(SavingData.RATE_GAMES, _firstRate);
		_currentRun --;
		
		if (_currentRun <= 0)
		{
			SavingData.SetData(SavingData.RATE_GAMES, _rateTimer);
			return true;
		}
		else
		{
			SavingData.SetData(SavingData.RATE_GAMES, _currentRun);
			return false;
		}
	}

	public void SetStars()
	{
		if (!_isInitialize)
			return;
		
		// The rating is the first character of the clicked toggle's name, which must be a digit; a
		// name starting with 4 lights stars 0 to 3.
		_rate = int.Parse(UIToggle.current.name.Substring(0,1));
		for (int i = 0; i < 5; i++)
		{
			if (i <= _rate-1)
			{
				_starToggles[i].value = true;
			}
			else
			{
				_starToggles[i].value = false;
			}
		}

		// Only the first star choice after ShowMenul acts: under 3 stars, the prompt cancels after
		// one second; otherwise the thank-you widget replaces the stars.
		if (_rateIsOpen)
		{
			if (_rate < 3)
			{
				Invoke("OnCancel", 1.0f);
			}
			else
			{
				_beforeRateWidget.alpha = 0;
				_afterRateWidget.alpha = 1.0f;
			}
			_rateIsOpen = false;
		}
	}

	public void ShowMenul()
	{
		_rateIsOpen = true;
		_beforeRateWidget.alpha = 1f;
		_afterRateWidget.alpha = 0f;
		_taMain.PlayForward();
	}

	//метод который прячет диалоговое окно
	public void HideMenu()
	{
		_rateIsOpen = false;
		_taMain.PlayReverse ();
		MonoSingleton<GUIController>.Instance.OnResetAfterGameOver();
	}

	public void OnSubbmitRate()
	{
		// Opens the rating page through NativeAndroid, then pushes the next prompt back by
		// _rateSubbmit runs.
		MonoSingleton<NativeAndroid>.Instance.RateApp();

		SavingData.SetData(SavingData.RATE_GAMES, _rateSubbmit);
		HideMenu();
	}

	//метод для ототдаления приглашения к оценке
	public void OnNotNow()
	{
		SavingData.SetData(SavingData.RATE_GAMES, _rateNotNow);
		HideMenu();
	}

	//метод для отказа от оценки игры
	public void OnCancel()
	{
		SavingData.SetData(SavingData.RATE_GAMES, _rateNo);
		HideMenu();
	}
}
