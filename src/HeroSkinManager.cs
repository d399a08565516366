/*
 * Swaps the hero body sprite between entries of several inspector-filled sprite arrays. A
 * persisted skin index advances every few calls to Reset, SetSprite shows a chosen skin, and
 * coroutines run blink effects that alternate frames and then restore _skins[_currentSkin]. The
 * saved index (_numberSkin, stored under CURRENT_SKIN) and the displayed index (_currentSkin) are
 * separate, so a blink restores the skin last passed to SetSprite rather than the one Init loaded.
 * Init must run before the blinks, because it caches the material that BlinkExtendedHero resets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using HeavyDutyInspector;

public class HeroSkinManager : MonoSingleton<HeroSkinManager>
{
    /// <summary>
    /// Number of Reset calls per skin change; with 2, every second call advances the skin.
    /// </summary>
    [SerializeField] int _periodChangeSkin = 2;
    int counterPeriod;
    [SerializeField]
    SpriteRenderer _heroBodySpriteRenderer;
    /// <summary>
    /// Cached from the renderer in Init; only its color is touched, set back to white when an
    /// extended blink ends.
    /// </summary>
    Material _material;
    int _numberSkin;	

	[ReorderableArray(true),SerializeField]
	Sprite[] _skins,_skinsColor,_skinsWhiteColor,_skinsCoin;	
	
	int _currentSkin;	

    [SerializeField]	
	float _blinkTimer = 0.2f;
	[SerializeField]	
	float _multiBlinkDelay = 0.03f;
	[SerializeField]
	float _singleBlinkDelay = 0.2f;	

	int _counterRepeat;
    [SerializeField]
    public Color[] _flicker;	

	public int CurrentSkin{get{return _currentSkin;}}	
	
    public override void Init()
    {
        base.Init();
        counterPeriod = _periodChangeSkin;
        _numberSkin = SavingData.GetData(SavingData.CURRENT_SKIN);	
		
		_heroBodySpriteRenderer.sprite = _skins[_numberSkin];
        _material = _heroBodySpriteRenderer.material;
    }
    public void Reset()
    {
        // Example: with _periodChangeSkin 2 and three skins, the counter goes 2 to 1 with no
        // change, then 1 to 0, which moves the skin from 0 to 1 and saves it; from skin 2 the
        // index wraps back to 0.
        counterPeriod--;
        if (counterPeriod == 0)
        {
            counterPeriod = _periodChangeSkin;
            _numberSkin++;
            if (_numberSkin >= _skins.Length)
            {
                _numberSkin = 0;
            }
            SavingData.SetData(SavingData.CURRENT_SKIN, _numberSkin);
			_heroBodySpriteRenderer.sprite = _skins[_numberSkin];
        }
    }	

	public void SetSprite(int skinNumber)
	{
		_currentSkin = skinNumber;
		_heroBodySpriteRenderer.sprite = _skins[_currentSkin];			
	}	

	public void Blink(int counterRepeat)
	{
		_counterRepeat = counterRepeat;
		StartCoroutine(BlinkHero());
	}
	IEnumerator BlinkHero()
	{
		// _counterRepeat is a field shared with BlinkExtendedHero, so a new Blink or BlinkExtended
		// call resets the count of a coroutine already running; each pass shows two frames for
		// _multiBlinkDelay each.
		while(_counterRepeat > 0)
		{			
			_heroBodySpriteRenderer.sprite = _skins[35];
			yield return new WaitForSeconds(_multiBlinkDelay);
			
			_heroBodySpriteRenderer.sprite = _skins[34];
			yield return new WaitForSeconds(_multiBlinkDelay);
			_counterRepeat--;			
		}
		_heroBodySpriteRenderer.sprite = _skins[_currentSkin];		
	}	

	public void SingleBlink(int countRepeat)
	{
		StartCoroutine(SingleBlinkHero(countRepeat));
	}
	IEnumerator SingleBlinkHero(int countRepeat = 1)
	{	
		// The count is a parameter, so overlapping single blinks do not share a counter; each
		// repeat shows two coin frames for _singleBlinkDelay each.
		for(int i=0; i<countRepeat; i++)
		{
			_heroBodySpriteRenderer.sprite = _skinsCoin[0];
			yield return new WaitForSeconds(_singleBlinkDelay);
			
			_heroBodySpriteRenderer.sprite = _skinsCoin[1];
			yield return new WaitForSeconds(_singleBlinkDelay);			
		}
		_heroBodySpriteRenderer.sprite = _skins[_currentSkin];		
	}
	public void BlinkExtended(int counterRepeat, int backgroundColor)
	{
		_counterRepeat = counterRepeat;
		StartCoroutine(BlinkExtendedHero(backgroundColor));
	}	
	IEnumerator BlinkExtendedHero(int backgroundColor)
	{
		bool normalSkin = false;
		while(_counterRepeat > 0)
		{
			// Skins above 0 flash with their _skinsColor variant, while skin 0 uses the
			// _skinsWhiteColor entry chosen by backgroundColor.
			if(_currentSkin > 0)
			{			
				if(!normalSkin)
				{
					_heroBodySpriteRenderer.sprite = _skinsColor[_currentSkin];
				}
				else
				{
					_heroBodySpriteRenderer.sprite = _skins[_currentSkin];
				}				
			}			
			else
			{
				if(!normalSkin)
				{
					_heroBodySpriteRenderer.sprite = _skinsWhiteColor[backgroundColor];
				}
				else
				{
					_heroBodySpriteRenderer.sprite = _skins[0];
				}					
			}
			// One frame and one decrement per pass, so a count of 3 shows colored, normal, colored
			// before the final restore.
			normalSkin = !normalSkin;			
			_counterRepeat--;
			yield return new WaitForSeconds(_multiBlinkDelay);			
		}
		_material.color = Color.white;		
		_heroBodySpriteRenderer.sprite = _skins[_currentSkin];		
	}	

	void Update()
	{
		// Pressing A starts a three-frame extended blink with background index 0, bypassing the
		// public blink methods.
		if(Input.GetKeyDown(KeyCode.A))
		{
			_counterRepeat = 3;
			StartCoroutine(BlinkExtendedHero(0));
		}
	}	
}
