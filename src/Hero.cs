/*
 * Moves the player's square along a chain of floor segments in one-unit steps, trims it wherever
 * it overhangs the next segment at a turn, and ends the run once it gets too small or runs past
 * the end of its floor. Update spreads each step over _speed seconds and calls NextMoveAutomat
 * when the step ends. The public SwitchDirection performs a turn: it runs CutMethod against the
 * next floor, scores, counts perfect turns toward combos and regrowth through ExpandMode, and
 * adjusts pacing through UpdateSpeed. _heroScale holds the logical size, while _sprite.scale can
 * lag behind until it is resized, and later code compares the two to tell a trimmed turn from a
 * clean one. Front and side fade colliders raise trigger events that start cut particles and
 * sounds. Init runs once, then PrepareHero and StartGame run before each game, and GameOver with
 * Reset parks everything again.
 */
using UnityEngine;
using System.Collections;
using HeavyDutyInspector;

public class Hero : MonoSingleton<Hero>
{
	#region PUBLIC
	/// <summary>
	/// _speedAverage is the step duration that per-step decay and slowdown recovery settle at. Init
	/// sets it to the midpoint of _speedNormal and _speedMax, but StartGame overwrites it with
	/// _speedNormal.
	/// </summary>
	[Comment("Средняя скорость")]
	[SerializeField]
	private float _speedAverage;
	
	
	/// <summary>
	/// Number of turns to wait before speed-ups begin, and again after a slowdown or after reaching
	/// _speedMax. It is copied into _counterNumberTurnsForUpSpeed.
	/// </summary>
	[Comment("Количество очков для поднятия скорости")]
	[SerializeField]
	private int _numberTurnsForUpSpeed;
	
	/// <summary>
	/// When false, UpdateSpeed never enters the slowdown phase, even if the hero is at maximum pace
	/// and small.
	/// </summary>
	[SerializeField]
	[Comment("Использовать уменьшение скорости", CommentType.Info)]
	private bool _useDownSpeed;
	
	/// <summary>
	/// The front fade sits across the far end of the current floor. SetFrontFade caches its
	/// position so that NextMoveAutomat can put it back after SwitchDirection has moved it aside.
	/// </summary>
	[Comment("Макси для боковин при отрезании героя")]
	[SerializeField]
	private Transform _fadeFrontTransform;
	private tk2dUIMask _fadeFrontMask;
	private Vector3 _fadeFrontTransformPosition;
	/// <summary>
	/// The side fade covers the part of the current floor's end that the next floor's width does
	/// not cover. SetSideFade computes its place, stores it in _fadeSideTransformPosition and parks
	/// it at a fixed distant point until a trimmed turn restores it.
	/// </summary>
	[SerializeField]
	private Transform _fadeSideTransform;
	private tk2dUIMask _fadeSideMask;
	private Vector3 _fadeSideTransformPosition;
	
	/// <summary>
	/// First child of the side fade: a sprite that SetSideFade scales to the mask size.
	/// </summary>
	private Transform _fadeSideBodyTransform;
	private tk2dSprite _fadeSideBodySprite;

	/// <summary>
	/// _cameraTrigger is a child of the hero. Before each sprite resize it is unparented so its
	/// world position holds; afterwards it is reparented and tweened from the resulting local
	/// offset back to zero.
	/// </summary>
	[SerializeField]
	private Transform _cameraTrigger;
	private TweenPosition _cameraTriggerTweenPosition;

	/// <summary>
	/// _speedstarting is the duration of the first step. Init and the SpeedNormal setter both copy
	/// _speedNormal into it, so after Init the two match.
	/// </summary>
	[ComplexHeader("Настройки скорости", Style.Line, Alignment.Center, ColorEnum.Green, ColorEnum.Green)]

	// скорость старта
	private float _speedstarting = 0.5f;

	// Нормальная скорость
	[Comment("Нормальная скорость")]
	[SerializeField]
	private float _speedNormal = 0.5f;

	/// <summary>
	/// Setting SpeedNormal also resets the starting step duration, which keeps the two equal.
	/// </summary>
	public float SpeedNormal
	{
		get
		{ 
			return _speedNormal;
		}
		set
		{
			_speedNormal = value;
			_speedstarting = value;
		}
	}

	// Максимальная скорость
	[Comment("Максимальная скорость")]
	[SerializeField]
	private float _speedMax = 0.5f;

	/// <summary>
	/// _speedMax is the shortest step duration. Update spends _speed seconds per step, so a smaller
	/// value means faster movement, and UpdateSpeed counts down toward it.
	/// </summary>
	public float SpeedMax
	{
		get
		{ 
			return _speedMax;
		}
		set
		{
			_speedMax = value;
		}
	}

	// Значение увеличения скорости
	[SerializeField]
	[Comment("Значение увеличения скорости")]
	private float _speedToMax = 0.1f;

	/// <summary>
	/// UpdateSpeed subtracts this amount from _speed on each speed-up.
	/// </summary>
	public float SpeedToMax
	{
		get
		{ 
			return _speedToMax;
		}
		set
		{
			_speedToMax = value;
		}
	}

	// Количество очков для увеличения скорости на дельту
	[Comment("Количество очков для увеличения скорости на дельту")]
	[SerializeField]
	private int _numberTurnsUpSpeed = 3;

	/// <summary>
	/// Exposes the warm-up turn count. NumberTurnsUpSpeed below exposes the spacing between
	/// speed-ups.
	/// </summary>
	public int NumberTurnsForUpSpeed
	{
		get
		{ 
			return _numberTurnsForUpSpeed;
		}
		set
		{
			_numberTurnsForUpSpeed = value;
		}
	}

	/// <summary>
	/// Turns between two speed-ups once the warm-up counter is spent; the default of 3 means every
	/// third turn.
	/// </summary>
	public int NumberTurnsUpSpeed
	{
		get
		{ 
			return _numberTurnsUpSpeed;
		}
		set
		{
			_numberTurnsUpSpeed = value;
		}
	}

	public bool UseDownSpeed
	{
		get
		{ 
			return _useDownSpeed;
		}
		set
		{
			_useDownSpeed = value;
		}
	}

	// Количество очков в течении котороых происходит уменьшение скорости
	[Comment("Количество очков в течении котороых происходит уменьшение скорости")]
	[SerializeField]
	private int _numberTurnsForDownSpeed = 5;

	/// <summary>
	/// Length of the slowdown phase in turns. StartGame also divides the gap between _speedNormal
	/// and _speedMax by it to get the per-turn recovery step.
	/// </summary>
	public int NumberTurnsForDownSpeed
	{
		get
		{ 
			return _numberTurnsForDownSpeed;
		}
		set
		{
			_numberTurnsForDownSpeed = value;
		}
	}
	// Количество очков в течении котороых происходит уменьшение скорости
	[Comment("Количество очков в течении котороых происходит уменьшение скорости")]
	[SerializeField]
	private int _minSizeHeroForDownSpeed = 3;

	/// <summary>
	/// Whole-unit size taken from the logical _heroScale, truncated, not from the sprite, which can
	/// still show the size before a trim. SideFadeDetect relies on that difference, and UpdateSpeed
	/// uses these values for its size test.
	/// </summary>
	public int HeroWidth
	{
		get
		{
			return (int)_heroScale.x;
		}
	}
	public int HeroHeight
	{
		get
		{
			return (int)_heroScale.y;
		}
	}
	#endregion

	#region PRIVATE
	/// <summary>
	/// CutMethod reports game over once either logical dimension falls below this value.
	/// </summary>
	[ComplexHeader("Другие настройки", Style.Line, Alignment.Center, ColorEnum.Blue, ColorEnum.Blue)]
	[Comment("Минимальный размер квадрата")]
	[SerializeField]
	private int _minScale = 2;

	/// <summary>
	/// Each combo or expansion sound raises its pitch by half of this value; 0.2 gives 1.0, 1.1,
	/// 1.2 on successive perfect turns.
	/// </summary>
	[Comment("Питч комбо")]
	[SerializeField]
	private float _pitchCombo = 0.2f;

	/// <summary>
	/// Repeat count passed to BlinkExtended when the hero grows.
	/// </summary>
	[Comment("Количество повторов изменения цвета")]
	[SerializeField]
	private int _colorizeRepeat = 2;

	private Transform _transform;
	private tk2dSprite _sprite;
	private TweenPosition _tweenPosition;

	// направления, текущее, прошлое и то куда должен перейти герой
	private int _direction;
	/// <summary>
	/// Direction codes follow GetDirection: 0 up, 1 left, 2 down, anything else right.
	/// _oldDirection keeps the direction from before the latest turn, for SideFadeDetect.
	/// </summary>
	private int _oldDirection;
	/// <summary>
	/// _currenFloor is the segment the hero is on. SwitchDirection replaces it with _nextFloor at
	/// the end of each turn.
	/// </summary>
	[ComplexHeader("Дебажные данные", Style.Line, Alignment.Center, ColorEnum.Red, ColorEnum.Red)]
	[SerializeField]
	private Floor _currenFloor;
	private int _nextDirection;
	private Floor _nextFloor;

	// начальный, нынешний размеры квадрата
	private Vector3 _initHeroScale;
	/// <summary>
	/// _heroScale is the logical size in sprite units. The world size is a tenth of it, so a
	/// half-extent is scale × 0.05. _initHeroScale is the full size that ExpandMode grows back
	/// toward.
	/// </summary>
	private Vector3 _heroScale;

	// позиция героя при котором пытаемся его отрезать
	private Vector3 _heroPosition; 

	// для выравнивания параметров героя и фейдов, только не моментальное для этого отключено TweenPosition перед проверкой в методе CutMethod()
	private bool _checkCutMethod;

	// Завершение игры, когда герой уменьшается до определеного размера
	private bool _gameOver;
	/// <summary>
	/// Set on the fifth consecutive perfect turn and cleared in StartGame.
	/// </summary>
	private bool _fistCombo;

	// Увеличение размера героя
	private int _comboCounter;
	/// <summary>
	/// The five combo rings, taken from the hero's first five children.
	/// </summary>
	private TweenAlphatk2d [] _comboTweenAlpha;
	private TweenScale2dtk [] _comboTweenScale;

	// использовать ли механику разрешеного движения после бозового попадания
	private bool _enableSwitchDirection;

	//------------------------------------------------------------------------------//

	// Текущая скорость
	[SerializeField]
	private float _speed;
	/// <summary>
	/// Current step duration in seconds, not a velocity.
	/// </summary>
	public float Speed
	{
		get{ return _speed;}
	}
	/// <summary>
	/// _percentBetweenStartNormal is the per-step decrement from the starting duration down to
	/// _speedAverage. _percentBetweenNormalMax is the per-turn increment while slowing down.
	/// </summary>
	[SerializeField]
	private float _percentBetweenStartNormal;
	// Увеличение скорости
	[SerializeField]
	private float _percentBetweenNormalMax;

	// счетчик и таймер для увеличения скорости
	[SerializeField]
	private int _counterNumberTurnsForUpSpeed;
	// счетчик и таймер для уменьшения скорости
	[SerializeField]
	private int _counterNumberTurnsForDownSpeed;
	// счетчик и таймер для уменьшения скорости
	[SerializeField]
	private int _counterNumberTurnsUpSpeed;

	// Флаги для выставления допустимых условий уменьшения скорости
	private bool _speenOnMax;
	/// <summary>
	/// _speenOnMax is set when UpdateSpeed clamps to _speedMax, and _speedToDown when an expansion
	/// succeeds. Both must be true, together with the other conditions, before a slowdown starts,
	/// and starting one clears both.
	/// </summary>
	private bool _speedToDown;


	//------------------------------------------------------------------------------//

	BoxCollider2D _fadeSideCollider;
	// устанавливаем флаг при входе героя в консольный коллайдер, чтобы постоянно не пытался вызывать эффект отрезания
	private bool _heroIsCut;
	// попытка избежать пропуска первого столкновения при установке в старт позиции
	private bool _firsShift;

	//------------------------------------- Particles ------------------------------//
	// Перезаписываемые,не нужные какие-то сразу чуть ли не каждый кадр
	[SerializeField]
	private CutParticles _cutParticles;

	// узнать текущую на данный момент скорость
	[SerializeField]
	private UILabel _speedLabel;

	/// <summary>
	/// Marker that RunComboEffect flashes at the hero on every clean turn.
	/// </summary>
	[SerializeField]
	private Transform _perfectTurn;
	private TweenAlphatk2d _perfectTurnTA;
	private TweenScale2dtk _perfectTurnTS;

	//------------------------------------ Эффекты ---------------------------------//
	// Шаг увеличения скорости воспроизведения компонетов при комбо, по сути без изменений

	private float _comboPitch;
	// Шаг увеличения скорости воспроизведения компонетов при расширении, по сути без изменений

	private float _expandPitch;

	// определяет тип контакта при пересечении в процессе щезания, например: в контакте со стороной выпускного коридора, то не будет эффектов, бонуса или комбо и т.д., иначе будет считаться стандартным контактом
	private bool _cutOut;

	/// <summary>
	/// ExpandMode sets this to 0.05 world units along the growth direction, which is half of one
	/// scale unit's 0.1, and to zero when there is no growth. After a growth RunComboEffect shifts
	/// the marker by it.
	/// </summary>
	private Vector3 _expandDirection;

	//--------------------------------- Для отрезания героя --------------------------------------//
	private Collider2D _side;

	//------------------------- For hero body -------------------------//
	[SerializeField]
	private Transform _heroBodyTransform;
	/// <summary>
	/// Per-instance material of the body. Its tiling and offset crop the texture to match trims, at
	/// 0.1 per scale unit lost or regained.
	/// </summary>
	private Material _heroBodyMaterial;
	private Vector2 _heroBodyMaterialTiling;
	private Vector2 _heroBodyMaterialOffset;
	#endregion

	//-------------------------------------- NEW --------------------------------------//
	private bool _isHoptic;

	private GameController _gameController;

	/// <summary>
	/// Tutorial target. Update stops the hero there along the current direction and hands over to
	/// HowtoPlay.
	/// </summary>
	[SerializeField]
	private Vector3 _howtoNextPosition;

	/// <summary>
	/// State of the current one-unit step: start and end points, the rate (1 / _speed per second)
	/// and the progress from 0 to 1.
	/// </summary>
	private Vector3 _startPos;
	private Vector3 _endPos;
	private float _speedUpdate;
	private float _timeLine;

	/// <summary>
	/// Asks Update to begin a new step on its next tick. NextMoveAutomat and SwitchDirection set
	/// it, and Update clears it.
	/// </summary>
	private bool _netxMove;

	#region Методы

	#region Методы инициализации и задания стартового состояния
	/// <summary>
	/// Caches components and must run before PrepareHero or StartGame. The hero needs at least five
	/// children at indices 0 to 4, each carrying TweenAlphatk2d and TweenScale2dtk, and the side
	/// fade needs a first child with a sprite.
	/// </summary>
	public override void Init()
	{
		base.Init();
		_gameController = MonoSingleton<GameController>.Instance;

		_transform = transform;
		_sprite = GetComponent<tk2dSprite>();
		_tweenPosition = GetComponent<TweenPosition>();
		_fadeFrontMask = _fadeFrontTransform.GetComponent<tk2dUIMask>();
		_fadeSideMask = _fadeSideTransform.GetComponent<tk2dUIMask>();
		_fadeSideCollider = _fadeSideTransform.GetComponent<BoxCollider2D>();

		_fadeSideBodyTransform = _fadeSideTransform.GetChild(0);
		_fadeSideBodySprite = _fadeSideBodyTransform.GetComponent<tk2dSprite>();

		_cameraTriggerTweenPosition = _cameraTrigger.GetComponent<TweenPosition>();

		// Midpoint of the normal and maximum durations: 0.5 and 0.3 give 0.4. StartGame replaces
		// this value.
		_speedAverage = _speedNormal - ((_speedNormal - _speedMax) * 0.5f);

		_comboTweenAlpha = new TweenAlphatk2d[5];
		_comboTweenScale = new TweenScale2dtk[5];

		for(int i=0; i<5; i++)
		{
			_comboTweenAlpha[i] = _transform.GetChild(i).GetComponent<TweenAlphatk2d>();
			_comboTweenScale[i] = _comboTweenAlpha[i].GetComponent<TweenScale2dtk>();
		}

		_perfectTurnTA = _perfectTurn.GetComponent<TweenAlphatk2d>();
		_perfectTurnTS = _perfectTurn.GetComponent<TweenScale2dtk>();

		_heroBodyMaterial = _heroBodyTransform.GetComponent<Renderer>().material;

		_speedstarting = _speedNormal;
		
		// Parks the hero at a fixed distant point until a run starts; Reset uses the same point.
		_transform.position = new Vector3(1000f, 1000f, 1000f);
		// Sets the sprite scale and the stored tiling together. CalculateHeroBodySize then sizes
		// the body from _heroScale, which is still its default zero vector when this is the first
		// call.
		_sprite.scale = _heroBodyMaterialTiling = new Vector2(0.5f, 0.5f);

		CalculateHeroBodySize();

	}

	/// <summary>
	/// Resets the hero to a square as wide as the current floor, records that as the growth
	/// ceiling, and restores the body texture to tiling 1 and offset 0. StartGame reads _heroScale,
	/// so this must run before it.
	/// </summary>
	public void PrepareHero()
	{
		_heroScale = _initHeroScale = _sprite.scale = new Vector3(
			WorldManager.Instance.CurrentWidthFloor,
			WorldManager.Instance.CurrentWidthFloor,
			1f
		);
		_heroBodyTransform.localScale = Vector3.one;
		_heroBodyMaterialTiling = Vector2.one;
		_heroBodyMaterial.SetTextureScale("_MainTex", _heroBodyMaterialTiling);
		_heroBodyMaterialOffset = Vector2.zero;
		_heroBodyMaterial.SetTextureOffset("_MainTex", _heroBodyMaterialOffset);
	}

	/// <summary>
	/// Places the hero at the local origin on floor 0, positions both fades for the first turn,
	/// clears combo and pitch state, and seeds the speed counters.
	/// </summary>
	public void StartGame()
	{
		_heroPosition = Vector3.zero;
		_transform.localPosition = _heroPosition;

		// Only a stored value of 1 turns the haptic flag on.
		_isHoptic = SavingData.GetData("HopticEffet") == 1;

		// Floor 0 and the floor after it feed both fade setups below.
		_currenFloor = WorldManager.Instance.GetCurrentFloor(0);
		_nextFloor = WorldManager.Instance.GetNextFloor(_currenFloor.Index);

		SetFrontFade();
		SetSideFade();

		_direction = 0;
		_oldDirection = 0;
		_comboCounter = 0;
		_comboPitch = 0f;
		_expandPitch = 0f;
		_comboCounter = 0;

		// Видимо был неверный расчет при перезапуске игры, из-за чего не было не 1-го, не 0-го 
		// питча или который было вообще до старта проигрывания
		MonoSingleton<SoundController>.Instance.SetAudioSourcePitch(5, 1f);
		MonoSingleton<SoundController>.Instance.SetAudioSourcePitch(6, 1f);

		// In the tutorial the first stop lies on the first floor, half the hero's width before its
		// end. Length 50 and scale 10 give (50 − 5) × 0.1 = 4.5 on y.
		if(_gameController.GameState == EGameState.TutorialHelp)
			_howtoNextPosition = new Vector3(0f,(_currenFloor.Length - _heroScale.x / 2f) * 0.1f,0f);
		//─────────────────────────────────────────────//
		// база скорости
		_speed = _speedstarting;
		_speedLabel.text = _speed.ToString();

		_speedAverage = _speedNormal;
		// линейный коэфициент скорости герояИ
		_percentBetweenStartNormal = (_speedstarting - _speedNormal) / ((_currenFloor.Length - 10) * 0.1f);
		// Per-turn recovery during a slowdown. Normal 0.5, max 0.3 and 5 turns give 0.04, so five
		// turns bring 0.3 back to 0.5.
		_percentBetweenNormalMax = (_speedNormal - _speedMax) / _numberTurnsForDownSpeed;

		// счетчики
		_counterNumberTurnsForUpSpeed = _numberTurnsForUpSpeed;
		_counterNumberTurnsForDownSpeed = 0;
		_counterNumberTurnsUpSpeed = _numberTurnsUpSpeed;

		_enableSwitchDirection = false;

		_fistCombo = false;
		_gameOver = false;

		_side = null;

		// Lets Update begin the first step on its next tick.
		_netxMove = true;
	}

	// завершение игры и вызов механизмов разрушения объектов на текущем уровне 
	public void GameOver()
	{
		// Switching the state stops both movement branches of Update. The method then clears the
		// speed flags and any active cut, and runs Reset.
		MonoSingleton<DebugSettings>.Instance.ShowSubSpeedLabel(false);
		// блокирование дальнейшего реагирования ввода
		_gameController.GameState = EGameState.GameOver;
		// отключение анимации перемещения героя
		_tweenPosition.enabled = false;
		_checkCutMethod = false;
		_speenOnMax = false;
		_speedToDown = false;
		HeroOnTriggerExit();
		StartCoroutine(Reset());
	}

	// возвращаемся на основное меню
	public IEnumerator Reset()
	{
		// Waits half a second before notifying the GUI and another half second before parking the
		// hero and both fades at fixed distant points. It then resets the camera and the world.
		yield return new WaitForSeconds(0.5f);
		MonoSingleton<GUIController>.Instance.GameOver();
		yield return new WaitForSeconds(0.5f);
		_transform.position = new Vector3(1000f, 1000f, 1000f);
		_fadeSideTransform.position = _fadeFrontTransform.position = new Vector3(500f, 500f, 500f);
		MonoSingleton<CameraController>.Instance.Reset();
		MonoSingleton<WorldManager>.Instance.Reset();
	}
	#endregion

	/// <summary>
	/// In Game state each step moves the hero exactly one world unit along GetDirection over _speed
	/// seconds. The rate is 1/_speed per second, so _speed 0.5 covers 2 units per second. Progress
	/// is clamped to 1 so that Lerp lands on _endPos, and Unity's approximate Vector3 equality then
	/// detects the arrival and calls NextMoveAutomat.
	/// </summary>
	private void Update()
	{
		if(_gameController.GameState == EGameState.Game)
		{
			if(_netxMove)
			{
				_netxMove = false;
				// расчет скорости перемещения героя
				if(_speed > _speedAverage)
				{
					_speed -= _percentBetweenStartNormal;

					if(_speed < _speedAverage)
					{
						_speed = _speedAverage;
					}
				}
				_speedLabel.text = _speed.ToString();

				_startPos = _endPos = _transform.position;
				_endPos += GetDirection();

				_timeLine = 0;
				_speedUpdate = 1f / _speed;
			}
			
			_timeLine += _speedUpdate * Time.smoothDeltaTime;
			
			if(_timeLine > 1f)
				_timeLine = 1f;
			
			_transform.position = Vector3.Lerp(_startPos, _endPos, _timeLine);
			
			if(_transform.position == _endPos)
				NextMoveAutomat();
		}
		else if(_gameController.GameState == EGameState.Tutorial)
		{
			// The tutorial branch first checks whether the hero has reached or passed
			// _howtoNextPosition along the current direction. If so, it snaps onto that
			// coordinate, lets HowtoPlay prepare the next step, re-places the fades and skips
			// movement for this frame. Otherwise it steps exactly as in Game state.
			switch(_direction)
			{
				case 0:
					if(_transform.position.y >= _howtoNextPosition.y)
					{
						_transform.position = new Vector3(
							_transform.position.x,
							_howtoNextPosition.y,
							_transform.position.z
							);
						MonoSingleton<HowtoPlay>.Instance.PrepareNextStep();
						
						SetFrontFade();
						SetSideFade();
						return;
					}
					break;
				case 1:
					if(_transform.position.x <= _howtoNextPosition.x)
					{
						_transform.position = new Vector3(
							_howtoNextPosition.x,
							_transform.position.y,
							_transform.position.z
							);
						MonoSingleton<HowtoPlay>.Instance.PrepareNextStep();
						
						SetFrontFade();
						SetSideFade();
						return;
					}
					break;
				case 2:
					if(_transform.position.y <= _howtoNextPosition.y)
					{
						_transform.position = new Vector3(
							_transform.position.x,
							_howtoNextPosition.y,
							_transform.position.z
							);
						MonoSingleton<HowtoPlay>.Instance.PrepareNextStep();

						SetFrontFade();
						SetSideFade();
						return;
					}
					break;
				default:
					if(_transform.position.x >= _howtoNextPosition.x)
					{
						_transform.position = new Vector3(
							_howtoNextPosition.x,
							_transform.position.y,
							_transform.position.z
							);
						MonoSingleton<HowtoPlay>.Instance.PrepareNextStep();

						SetFrontFade();
						SetSideFade();
						return;
					}
					break;
			}

			if(_netxMove)
			{
				_netxMove = false;
				// расчет скорости перемещения героя
				if(_speed > _speedAverage)
				{
					_speed -= _percentBetweenStartNormal;
					
					if(_speed < _speedAverage)
					{
						_speed = _speedAverage;
					}
				}
				_speedLabel.text = _speed.ToString();
				
				_startPos = _endPos = _transform.position;
				_endPos += GetDirection();
				
				_timeLine = 0;
				_speedUpdate = 1f / _speed;
			}
			
			_timeLine += _speedUpdate * Time.smoothDeltaTime;
			
			if(_timeLine > 1f)
				_timeLine = 1f;
			
			_transform.position = Vector3.Lerp(_startPos, _endPos, _timeLine);
			
			if(_transform.position == _endPos)
				NextMoveAutomat();
		}
	}

	#region NEW
	/// <summary>
	/// Runs at the end of every step. It re-allows a turn and ends the run if the hero is past the
	/// current floor's end. When a turn happened during the step, it completes it: the front fade
	/// goes back, any trim that SwitchDirection deferred is applied, and both fades move to the new
	/// floor. Otherwise it requests the next step.
	/// </summary>
	public void NextMoveAutomat()
	{
		// Re-armed at each step end, so at most one turn is accepted per step.
		_enableSwitchDirection = true;

		if(CheckOutOfRoad())
		{
			// завершение игры
			GameOver();
			return;
		}
		// если был свитч то выравниваем позиционирование робота и фейдов
		if(_checkCutMethod)
		{
			_checkCutMethod = false;
			HeroOnTriggerExit();
			_fadeFrontTransform.position = _fadeFrontTransformPosition;
			if(_gameOver)
			{
				// завершение игры
				GameOver();
				return;
			}

			// A mismatch here means SwitchDirection trimmed the trailing side and left the sprite
			// at its old size. The resize happens now, and the hero is placed one unit past the
			// trimmed centre in the new direction.
			if(_sprite.scale != _heroScale)
			{
				_cameraTrigger.parent = null;

				CalculateHeroBodySize();
				_sprite.scale = _heroScale;
				_transform.position = _heroPosition + GetDirection();

				// The tutorial target is recomputed from the floor after _currenFloor, which
				// SwitchDirection has already advanced. It takes that floor's coordinate on the
				// axis of travel.
				if(_gameController.GameState == EGameState.Tutorial)
				{
					switch(_direction)
					{
						case 0:
							_howtoNextPosition = new Vector3(_transform.position.x,WorldManager.Instance.GetNextFloor(_currenFloor.Index).FloorTransform.position.y,0f);
							break;
						case 1:
							_howtoNextPosition = new Vector3(WorldManager.Instance.GetNextFloor(_currenFloor.Index).FloorTransform.position.x,_transform.position.y,0f);
							break;
						case 2:
							_howtoNextPosition = new Vector3(_transform.position.x,WorldManager.Instance.GetNextFloor(_currenFloor.Index).FloorTransform.position.y,0f);
							break;
						default:
							_howtoNextPosition = new Vector3(WorldManager.Instance.GetNextFloor(_currenFloor.Index).FloorTransform.position.x,_transform.position.y,0f);
							break;
					}
				}

				//─────────────────────────────────────────────//
				_cameraTrigger.parent = _transform;
				_cameraTriggerTweenPosition.from = _cameraTrigger.localPosition;
				_cameraTriggerTweenPosition.to = Vector3.zero;
				_cameraTriggerTweenPosition.ResetToBeginning();
				_cameraTriggerTweenPosition.PlayForward();
			}
			// position side fade
			SetFrontFade();
			SetSideFade();

		}
		if(_gameOver)
		{
			// завершение игры
			GameOver();
			return;
		}
		_netxMove = true;	
	}
	#endregion

	// передвигаемся дальше в текущем вроятном направлении, 
	public void NextMove()
	{
		// расчет скорости перемещения героя
		if(_speed > _speedAverage)
		{
			_speed -= _percentBetweenStartNormal;

			if(_speed < _speedAverage)
			{
				_speed = _speedAverage;
			}
		}

		_speedLabel.text = _speed.ToString();
		//─────────────────────────────────────────────//
		_tweenPosition.duration = _speed;
		_tweenPosition.from = _tweenPosition.to = _transform.localPosition;
		_tweenPosition.to += GetDirection();
		
		_tweenPosition.ResetToBeginning();
		_tweenPosition.PlayForward();
	}

	/// <summary>
	/// Unit step for each direction code. Any code other than 0, 1 or 2 moves right, which is why
	/// code 3 shares the default branch in the switches.
	/// </summary>
	public Vector3 GetDirection()
	{
		switch(_direction)
		{
			case 0:
				return new Vector3(0f, 1f, 0f);
			case 1:
				return new Vector3(-1f, 0f, 0f);
			case 2:
				return new Vector3(0f, -1f, 0f);
			default:
				return new Vector3(1f, 0f, 0f);
		}
	}

	//─ стандартный метод смены направления 
	public void SwitchDirection()
	{
		// Turns onto the next floor. It needs _enableSwitchDirection, which NextMoveAutomat sets
		// at each step end, and no pending game over. Order matters: CutMethod runs with the old
		// direction and the position at the moment of the turn, and only afterwards does
		// _direction take the next floor's value.
		if(!_enableSwitchDirection)
			return;

		if(_gameOver)
			return;

		_enableSwitchDirection = false;
		// позиционирование робота пока это возможно
		_tweenPosition.enabled = false;
		_nextFloor = WorldManager.Instance.GetNextFloor(_currenFloor.Index);

		// Tells NextMoveAutomat to finish this turn when the step that starts now ends.
		_checkCutMethod = true;
		_heroPosition = _transform.position;

		_gameOver = CutMethod();

		if(!_gameOver)
		{
			MonoSingleton<GUIController>.Instance.UpdateScore(1);
			// Parks the front fade at a fixed distant point; NextMoveAutomat restores it from
			// _fadeFrontTransformPosition.
			_fadeFrontTransform.position = new Vector3(70f, 70f, 70f);
		}

		_oldDirection = _direction;
		_nextDirection = _nextFloor.Direction;
		_direction = _nextDirection;

		// Extends the tutorial target by the next floor's length in world units (Length × 0.1)
		// along the new direction.
		if(_gameController.GameState == EGameState.Tutorial)
		{
			_comboPitch = 0f;
			switch(_direction)
			{
				case 0:
					_howtoNextPosition += new Vector3(0f,_nextFloor.Length * 0.1f,0f);
					break;
				case 1:
					_howtoNextPosition += new Vector3(-_nextFloor.Length * 0.1f,0f,0f);
					break;
				case 2:
					_howtoNextPosition += new Vector3(0f,-_nextFloor.Length * 0.1f,0f);
					break;
				default:
					_howtoNextPosition += new Vector3(_nextFloor.Length * 0.1f,0f,0f);
					break;
			}
		}

		// CutMethod changes only _heroScale, so equality with the sprite means nothing was
		// trimmed. That is a perfect turn, and it counts toward the combo.
		if(_sprite.scale == _heroScale)
		{
			_comboCounter++;

			// From the fifth consecutive perfect turn on, the counter stays at 5 and each further
			// perfect turn tries to grow the hero back toward full size.
			if(_comboCounter >= 5)
			{
				_fistCombo = true;
				_comboCounter = 5;
				// расширение
				if(ExpandMode())
				{
					// звук расширения
					MonoSingleton<SoundController>.Instance.PlayClip(6);
					MonoSingleton<SoundController>.Instance.SetAudioSourcePitch(6, 1f + _expandPitch);
					_expandPitch += _pitchCombo * 0.5f;

					MonoSingleton<HeroSkinManager>.Instance.BlinkExtended(_colorizeRepeat, _currenFloor.Color);

					RunComboEffect(1, false);

					// A growth makes the hero eligible for a later slowdown in UpdateSpeed.
					_speedToDown = true;
					if(_speenOnMax)
						_speedToDown = true;
				}
				else
				{
					// звук комбо
					MonoSingleton<SoundController>.Instance.PlayClip(5);
					MonoSingleton<SoundController>.Instance.SetAudioSourcePitch(5, 1f + _comboPitch);
					_comboPitch += _pitchCombo * 0.5f;

					RunComboEffect(1, true);
				}
			}
			else
			{
				// звук комбо
				MonoSingleton<SoundController>.Instance.PlayClip(5);
				MonoSingleton<SoundController>.Instance.SetAudioSourcePitch(5, 1f + _comboPitch);
				_comboPitch += _pitchCombo * 0.5f;
				
				RunComboEffect(1, true);
			}
		}
		else
		{
			// Any trimmed turn breaks the combo, resets both sound pitches and brings the side
			// fade back from its parking spot.
			_comboPitch = 0f;
			_expandPitch = 0f;
			_comboCounter = 0;

			// Видимо был неверный расчет при перезапуске игры, из-за чего не было не 1-го, не 0-го 
			// питча или который было вообще до старта проигрывания
			MonoSingleton<SoundController>.Instance.SetAudioSourcePitch(5, 1f);
			MonoSingleton<SoundController>.Instance.SetAudioSourcePitch(6, 1f);
			_fadeSideTransform.position = _fadeSideTransformPosition;
		}

		// A trim on the leading side (_cutOut) is applied at once. Particles and a sound play
		// unless a fade trigger already produced them; then the sprite and body are resized and
		// the hero moves to the trimmed centre. A trailing-side trim waits for NextMoveAutomat.
		if(_cutOut && _sprite.scale != _heroScale)
		{
			if(!_heroIsCut)
			{
				FrontFadeDetect();
				StartCoroutine(RepositionParticles());

				MonoSingleton<SoundController>.Instance.PlayClip(UnityEngine.Random.Range(0,5));
			}
			
			_cameraTrigger.parent = null;
			
			CalculateHeroBodySize();
			_sprite.scale = _heroScale;
			
			_transform.position = _heroPosition;
			
			_cameraTrigger.parent = _transform;
			_cameraTriggerTweenPosition.from = _cameraTrigger.localPosition;
			_cameraTriggerTweenPosition.to = Vector3.zero;
			_cameraTriggerTweenPosition.ResetToBeginning();
			_cameraTriggerTweenPosition.PlayForward();
		}

		UpdateSpeed();
		// разрешительная схема на продолжение, но, возможно мы вставили условие критичности размера, и теперь мы сразу завершаеи игру без анимаций и долгих проверок физики, либо применим условие из видео: раньше в функции конца игры, более стабильные вычисления и соответсвенно не будет так сильно глючить в дальних расстоиниях полета, меньшая скорость и больший размер героя 
		if(_sprite.scale.x >= 1f && _sprite.scale.y >= 1f)
			_netxMove = true;
		else 
		{
			// Below one unit in either dimension the sprite is zeroed and the turn closes at once
			// through NextMoveAutomat, without waiting for a step.
			_sprite.scale = Vector3.zero;
			NextMoveAutomat();
		}

		// подчищаем этажи
		WorldManager.Instance.DespawnFloor();
		_currenFloor = _nextFloor;
		// меняем камеру
		MonoSingleton<CameraController>.Instance.SwitchDirection(_currenFloor.Color);
	}

	// Обновления скорости
	private void UpdateSpeed()
	{
		// Called once per turn; the branches are exclusive and checked in order. An active
		// slowdown adds _percentBetweenNormalMax each turn, up to _speedAverage. Otherwise a
		// slowdown starts if it is enabled, the hero is at max pace, has grown since, and both
		// logical dimensions are at most _minSizeHeroForDownSpeed. Otherwise the warm-up counter
		// runs down, and after that every _numberTurnsUpSpeed-th turn takes _speedToMax off
		// _speed.
		if(_counterNumberTurnsForDownSpeed > 0)
		{
			_counterNumberTurnsForDownSpeed -= 1;
			
			_speed += _percentBetweenNormalMax;
			
			if(_speed > _speedAverage)
				_speed = _speedAverage;
			
			if(_counterNumberTurnsForDownSpeed == 0)
				MonoSingleton<DebugSettings>.Instance.ShowSubSpeedLabel(false);
		}
		// сразу все отключаем, в последствии можно будет настроить на конкретные ивенты
		else if(_useDownSpeed && _speenOnMax && _speedToDown && HeroWidth <= _minSizeHeroForDownSpeed && HeroHeight <= _minSizeHeroForDownSpeed)
		{
			MonoSingleton<DebugSettings>.Instance.ShowSubSpeedLabel(true);
			_speenOnMax = false;
			_speedToDown = false;
			
			// Starting a slowdown reloads every counter, so speed-ups resume only after the
			// slowdown and a full warm-up.
			_counterNumberTurnsForDownSpeed = _numberTurnsForDownSpeed;
			_counterNumberTurnsForUpSpeed = _numberTurnsForUpSpeed;
			_counterNumberTurnsUpSpeed = _numberTurnsUpSpeed;
			
			Debug.Log("отработали все условия для уменьшения скорости " + _counterNumberTurnsForUpSpeed);
		} 
		else if(_counterNumberTurnsForUpSpeed > 0) 
		{
			_counterNumberTurnsForUpSpeed--;
		}
		else if(_counterNumberTurnsUpSpeed > 0)
		{
			_counterNumberTurnsUpSpeed--;
			// Example: normal 0.5, max 0.25, step 0.1, spacing 3. After the warm-up, every third
			// turn gives 0.4, then 0.3, then 0.2; the last is clamped to 0.25, which flags max
			// pace and restarts the warm-up.
			if(_counterNumberTurnsUpSpeed == 0)
			{
				_speed -= _speedToMax;
				_counterNumberTurnsUpSpeed = _numberTurnsUpSpeed;
				if(_speed <= _speedMax)
				{
					_speenOnMax = true;
					_counterNumberTurnsForUpSpeed = _numberTurnsForUpSpeed;
					_speed = _speedMax;
				}
			}
		}
		
		_speedLabel.text = _speed.ToString();
		
	}

	#region Методы связанные непосредственно с отрезанием
	
	/// <summary>
	/// Edges of the hero and floor rectangles, used as shared scratch values by CutMethod and
	/// CheckOutOfRoad.
	/// </summary>
	private float heroXLeft;
	private float heroXRight;
	private float heroYTop;
	private float heroYBottom;
	private float floorXLeft;
	private float floorXRight;
	private float floorYTop;
	private float floorYBottom;

	/// <summary>
	/// Shape module of the current cut particles, used to set the emission box.
	/// </summary>
	private ParticleSystem.ShapeModule _shapeCutParticleSystems;
	// метод обрезания
	private bool CutMethod()
	{
		// Trims the logical size to the next floor's width band at a turn and returns true when
		// the hero becomes too small. Hero edges come from _heroPosition and _heroScale, with a
		// half-extent of scale × 0.05. Floor edges come from the next floor's position and Width ×
		// 0.05. Only the axis of the current travel direction is compared, and at most one side is
		// trimmed.
		x_size = 0;
		y_size = 0;

		heroXLeft = _heroPosition.x - _heroScale.x * 0.05f;
		heroXRight = _heroPosition.x + _heroScale.x * 0.05f;
		heroYTop = _heroPosition.y + _heroScale.y * 0.05f;
		heroYBottom = _heroPosition.y - _heroScale.y * 0.05f;

		floorXLeft = _nextFloor.FloorTransform.position.x - _nextFloor.Width * 0.05f;
		floorXRight = _nextFloor.FloorTransform.position.x + _nextFloor.Width  * 0.05f;
		floorYTop = _nextFloor.FloorTransform.position.y + _nextFloor.Width  * 0.05f;
		floorYBottom = _nextFloor.FloorTransform.position.y - _nextFloor.Width  * 0.05f;


		// _cutOut stays false for a trailing-side trim and becomes true for a leading-side one.
		// SwitchDirection resizes the sprite at once only in the leading-side case.
		_cutOut = false;

		switch(_currenFloor.Direction)
		{
			case 0:
				if(heroYBottom < floorYBottom)
				{
					_cutOut = false;
					
					y_size = (int)(Mathf.Abs(floorYBottom - heroYBottom) * 10f);
					_heroScale -= new Vector3(0, y_size, 0);
					
					_heroPosition = new Vector3(_heroPosition.x, floorYBottom + _heroScale.y * 0.05f, 0f);
					
					_transform.position = new Vector3(_heroPosition.x, floorYBottom + _heroScale.y * 0.1f - _sprite.scale.y * 0.05f, 0f);

					// Trims on the bottom or left side also move the texture offset by the cut
					// amount, so the crop comes off that side. Trims on the top or right change
					// the tiling only.
					_heroBodyMaterialTiling -= new Vector2(0f, y_size * 0.1f);
					_heroBodyMaterialOffset += new Vector2(0f, y_size * 0.1f);
				}
				else if(heroYTop > floorYTop)
				{
					_cutOut = true;
					
					// Example while moving up: centre y 3.5 and scale 10 give a top of 4.0, and a
					// next floor at y 3.0 with Width 10 gives a top of 3.5. The 0.5 overhang times
					// 10 gives y_size 5 (the int cast drops any fraction), so the logical height
					// becomes 5 and the centre 3.5 − 0.25 = 3.25.
					y_size = (int)(Mathf.Abs(heroYTop - floorYTop) * 10f);
					_heroScale -= new Vector3(0, y_size, 0);
					
					_heroPosition = new Vector3(_heroPosition.x, floorYTop - _heroScale.y * 0.05f, 0f);
					
					// The sprite still has its old size here, so the transform is placed where
					// that sprite's trailing edge meets the kept part's trailing edge. In the
					// example that gives 3.5 − 0.5 + 0.5 = 3.5.
					_transform.position = new Vector3(_heroPosition.x, floorYTop - _heroScale.y * 0.1f + _sprite.scale.y * 0.05f, 0f);

					_heroBodyMaterialTiling -= new Vector2(0f, y_size * 0.1f);
				}
				break;
			case 1:
				if(heroXRight > floorXRight)
				{
					_cutOut = false;
					
					x_size = (int)(Mathf.Abs(heroXRight - floorXRight) * 10f);
					_heroScale -= new Vector3(x_size, 0, 0);
					
					_heroPosition = new Vector3(floorXRight - _heroScale.x * 0.05f, _heroPosition.y, 0f);
					
					_transform.position = new Vector3(floorXRight - _heroScale.x * 0.1f + _sprite.scale.x * 0.05f, _heroPosition.y, 0f);

					_heroBodyMaterialTiling -= new Vector2(x_size * 0.1f, 0f);
				}
				else if(heroXLeft < floorXLeft)
				{
					_cutOut = true;
					
					x_size = (int)(Mathf.Abs(heroXLeft - floorXLeft) * 10f);
					_heroScale -= new Vector3(x_size, 0, 0);
					
					_heroPosition = new Vector3(floorXLeft + _heroScale.x * 0.05f, _heroPosition.y, 0f);
					
					_transform.position = new Vector3(floorXLeft + _heroScale.x * 0.1f - _sprite.scale.x * 0.05f, _heroPosition.y, 0f);

					_heroBodyMaterialTiling -= new Vector2(x_size * 0.1f, 0f);
					_heroBodyMaterialOffset += new Vector2(x_size * 0.1f, 0f);
				}
				break;
			case 2:
				if(heroYTop > floorYTop)
				{
					_cutOut = false;
					
					y_size = (int)(Mathf.Abs(heroYTop - floorYTop) * 10f);
					_heroScale -= new Vector3(0, y_size, 0);
					
					_heroPosition = new Vector3(_heroPosition.x, floorYTop - _heroScale.y * 0.05f, 0f);
					
					_transform.position = new Vector3(_heroPosition.x, floorYTop - _heroScale.y * 0.1f + _sprite.scale.y * 0.05f, 0f);

					_heroBodyMaterialTiling -= new Vector2(0f, y_size * 0.1f);
				}
				else if(heroYBottom < floorYBottom)
				{
					_cutOut = true;
					
					y_size = (int)(Mathf.Abs(heroYBottom - floorYBottom) * 10f);
					_heroScale -= new Vector3(0, y_size, 0);
					
					_heroPosition = new Vector3(_heroPosition.x, floorYBottom + _heroScale.y * 0.05f, 0f);
					
					_transform.position = new Vector3(_heroPosition.x, floorYBottom + _heroScale.y * 0.1f - _sprite.scale.y * 0.05f, 0f);

					_heroBodyMaterialTiling -= new Vector2(0f, y_size * 0.1f);
					_heroBodyMaterialOffset += new Vector2(0f, y_size * 0.1f);
				}
				break;
			default:
				if(heroXLeft < floorXLeft)
				{
					_cutOut = false;
					
					x_size = (int)(Mathf.Abs(heroXLeft - floorXLeft) * 10f);
					_heroScale -= new Vector3(x_size, 0, 0);
					
					_heroPosition = new Vector3(floorXLeft + _heroScale.x * 0.05f, _heroPosition.y, 0f);
					
					_transform.position = new Vector3(floorXLeft + _heroScale.x * 0.1f - _sprite.scale.x * 0.05f, _heroPosition.y, 0f);

					_heroBodyMaterialTiling -= new Vector2(x_size * 0.1f, 0f);
					_heroBodyMaterialOffset += new Vector2(x_size * 0.1f, 0f);
				}
				else if(heroXRight > floorXRight)
				{
					_cutOut = true;
					
					x_size = (int)(Mathf.Abs(heroXRight - floorXRight) * 10f);
					_heroScale -= new Vector3(x_size, 0, 0);
					
					_heroPosition = new Vector3(floorXRight - _heroScale.x * 0.05f, _heroPosition.y, 0f);
					
					_transform.position = new Vector3(floorXRight - _heroScale.x * 0.1f + _sprite.scale.x * 0.05f, _heroPosition.y, 0f);

					_heroBodyMaterialTiling -= new Vector2(x_size * 0.1f, 0f);
				}
				break;
		}
		
		// завершение игры
		if(_heroScale.x < _minScale || _heroScale.y < _minScale)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Whole units removed by the latest trim, reset at the start of each CutMethod call.
	/// </summary>
	int x_size = 0;
	int y_size = 0;

	// проверка на вылет за пределы направления текущего, если вывродит за сторону, то не глобальный критерий
	private bool CheckOutOfRoad()
	{
		// Unlike CutMethod, this uses the displayed sprite size, the live transform, and the
		// current floor's Length × 0.1 on either side of its position. It returns true only when
		// the hero's trailing edge has passed the floor's far end in that floor's direction;
		// moving up, that means the bottom is above position.y + Length × 0.1.
		heroXLeft = _transform.position.x - _sprite.scale.x * 0.05f;
		heroXRight = _transform.position.x + _sprite.scale.x * 0.05f;
		heroYTop = _transform.position.y + _sprite.scale.y * 0.05f;
		heroYBottom = _transform.position.y - _sprite.scale.y * 0.05f;
		
		floorXLeft = _currenFloor.FloorTransform.position.x - _currenFloor.Length * 0.1f;
		floorXRight = _currenFloor.FloorTransform.position.x + _currenFloor.Length * 0.1f;
		floorYTop = _currenFloor.FloorTransform.position.y + _currenFloor.Length * 0.1f;
		floorYBottom = _currenFloor.FloorTransform.position.y - _currenFloor.Length * 0.1f;
		
		switch(_currenFloor.Direction)
		{
			case 0:
				if(heroYBottom > floorYTop)
					return true;
				break;
			case 1:
				if(heroXRight < floorXLeft)
					return true;
				break;
			case 2:
				if(heroYTop < floorYBottom)
					return true;
				break;
			default:
				if(heroXLeft > floorXRight)
					return true;
				break;
		}
		
		return false;
	}
	
	// установка передней границы, которая открывает коридор на следующий этаж
	private void SetFrontFade()
	{
		// Places the front fade on the current floor, turned like the floor and moved Length × 0.1
		// along the floor's local up axis to its far end. The cached position lets NextMoveAutomat
		// bring it back after SwitchDirection parks it.
		_fadeFrontTransform.position = _currenFloor.FloorTransform.position;
		_fadeFrontTransform.rotation = _currenFloor.FloorTransform.rotation;
		_fadeFrontTransform.Translate(0f, _currenFloor.Length * 0.1f, 0f);

		_fadeFrontTransformPosition = _fadeFrontTransform.position;
	}
	
	// установка боковой границы у поворота на следующий этаж
	public void SetSideFade()
	{
		// Builds the side fade for the coming turn. It spans the part of the current floor's end
		// not covered by the next floor, (Length − next Width) × 0.1 world units, and its collider
		// is a 0.06-high strip of the same width. Each listed pair of current and next directions
		// picks an anchor corner and shifts the transform by that span to the matching side; other
		// pairs leave it at the floor position.
		var nextFloor = WorldManager.Instance.GetNextFloor(_currenFloor.Index);
		
		_fadeSideTransform.position = _currenFloor.FloorTransform.position;
		_fadeSideTransform.rotation = nextFloor.FloorTransform.rotation;
		
		_fadeSideMask.size = new Vector3( (_currenFloor.Length - nextFloor.Width) * 0.1f, 3f );

		_fadeSideCollider.size = new Vector2( _fadeSideMask.size.x, 0.06f );
		
		_fadeSideBodyTransform.localPosition = new Vector3(0, 0, -0.15f);
		// The body sprite uses sprite units, ten per world unit, hence the factor of 10.
		_fadeSideBodySprite.scale = _fadeSideMask.size * 10f;
		
		switch(nextFloor.Direction)
		{
			//по левой стороне
			case 0:
				if(_currenFloor.Direction == 1)
				{
					_fadeSideTransform.Translate((_currenFloor.Length - nextFloor.Width ) * -0.1f, _currenFloor.Width * 0.05f, 0f);
					_fadeSideMask.anchor = tk2dBaseSprite.Anchor.LowerLeft;

					// With a lower-left anchor, the collider centre moves half the width to the
					// right to cover the mask, and the body sprite moves its full width.
					// Lower-right anchors use a negative half-width offset and leave the body in
					// place.
					_fadeSideCollider.offset = new Vector2( _fadeSideMask.size.x * 0.5f, 0.01f);

					_fadeSideBodyTransform.Translate(_fadeSideMask.size.x, 0f, 0f);
				} 
				else if(_currenFloor.Direction == 3)
				{
					_fadeSideTransform.Translate((_currenFloor.Length - nextFloor.Width ) * 0.1f, _currenFloor.Width * 0.05f, 0f);
					_fadeSideMask.anchor = tk2dBaseSprite.Anchor.LowerRight;
					
					_fadeSideCollider.offset = new Vector2( -_fadeSideMask.size.x * 0.5f, 0.01f);
				}
				break;
			//по нижней стороне
			case 1:
				if(_currenFloor.Direction == 0)
				{
					_fadeSideTransform.Translate((_currenFloor.Length - nextFloor.Width ) * 0.1f, _currenFloor.Width * 0.05f, 0f);
					_fadeSideMask.anchor = tk2dBaseSprite.Anchor.LowerRight;

					_fadeSideCollider.offset = new Vector2( -_fadeSideMask.size.x * 0.5f, 0.01f );
				}
				else if(_currenFloor.Direction == 2)
				{
					_fadeSideTransform.Translate((_currenFloor.Length - nextFloor.Width ) * -0.1f, _currenFloor.Width * 0.05f, 0f);
					_fadeSideMask.anchor = tk2dBaseSprite.Anchor.LowerLeft;

					_fadeSideCollider.offset = new Vector2( _fadeSideMask.size.x * 0.5f, 0.01f );

					_fadeSideBodyTransform.Translate(_fadeSideMask.size.x, 0f, 0f);
				}
				break;
			//по правй стороне
			case 2:
				if(_currenFloor.Direction == 1)
				{
					_fadeSideTransform.Translate((_currenFloor.Length - nextFloor.Width ) * 0.1f, _currenFloor.Width * 0.05f, 0f);
					_fadeSideMask.anchor = tk2dBaseSprite.Anchor.LowerRight;
					
					_fadeSideCollider.offset = new Vector2( -_fadeSideMask.size.x * 0.5f, 0.01f);
				}
				else if(_currenFloor.Direction == 3)
				{
					_fadeSideTransform.Translate((_currenFloor.Length - nextFloor.Width ) * -0.1f, _currenFloor.Width * 0.05f, 0f);
					_fadeSideMask.anchor = tk2dBaseSprite.Anchor.LowerLeft;
					
					_fadeSideCollider.offset = new Vector2( _fadeSideMask.size.x * 0.5f, 0.01f);

					_fadeSideBodyTransform.Translate(_fadeSideMask.size.x, 0f, 0f);
				}
				break;
			//по вверхней стороне
			case 3:
				if(_currenFloor.Direction == 0)
				{
					_fadeSideTransform.Translate((_currenFloor.Length - nextFloor.Width ) * -0.1f, _currenFloor.Width * 0.05f, 0f);
					_fadeSideMask.anchor = tk2dBaseSprite.Anchor.LowerLeft;
					
					_fadeSideCollider.offset = new Vector2( _fadeSideMask.size.x * 0.5f, 0.01f);

					_fadeSideBodyTransform.Translate(_fadeSideMask.size.x, 0f, 0f);
				}
				else if(_currenFloor.Direction == 2)
				{
					_fadeSideTransform.Translate((_currenFloor.Length - nextFloor.Width ) * 0.1f, _currenFloor.Width * 0.05f, 0f);
					_fadeSideMask.anchor = tk2dBaseSprite.Anchor.LowerRight;

					_fadeSideCollider.offset = new Vector2( -_fadeSideMask.size.x * 0.5f, 0.01f);
				}
				break;
		}

		_fadeSideMask.Build();

		// The computed position is saved and the fade is parked at a fixed distant point.
		// SwitchDirection puts it back only after a trimmed turn.
		_fadeSideTransformPosition = _fadeSideTransform.position;
		_fadeSideTransform.position = new Vector3(70f, 70f, 70f);

	}

	// режим расширения
	private bool ExpandMode()
	{
		// Grows the logical size by one unit along the axis of the new _direction while that axis
		// is below _initHeroScale. It widens the tiling by 0.1, pulls back any positive offset to
		// match, and applies the result to the body and sprite. It returns true if it grew, or if
		// either axis is still below full size. False therefore means both axes are full, and
		// SwitchDirection plays the combo sound instead.
		bool state = false;
		_expandDirection = Vector3.zero;
		
		switch(_direction)
		{
			case 0:
				if(_heroScale.y < _initHeroScale.y)
				{
					_heroScale += new Vector3(0, 1, 0);
					_expandDirection = new Vector3(0f, 0.05f, 0f);
					state = true;

					_heroBodyMaterialTiling += new Vector2(0f, 0.1f);
					if(_heroBodyMaterialOffset.y > 0)
						_heroBodyMaterialOffset -= new Vector2(0f, 0.1f);
				}
				break;
			case 1:
				if(_heroScale.x < _initHeroScale.x)
				{
					_heroScale += new Vector3(1, 0, 0);
					_expandDirection = new Vector3(-0.05f, 0f, 0f);
					state = true;

					_heroBodyMaterialTiling += new Vector2(0.1f, 0f);
					if(_heroBodyMaterialOffset.x > 0)
						_heroBodyMaterialOffset -= new Vector2(0.1f, 0f);
				}
				break;
			case 2:
				if(_heroScale.y < _initHeroScale.y)
				{
					_heroScale += new Vector3(0, 1, 0);
					_expandDirection = new Vector3(0f, -0.05f, 0f);
					state = true;

					_heroBodyMaterialTiling += new Vector2(0f, 0.1f);
					if(_heroBodyMaterialOffset.y > 0)
						_heroBodyMaterialOffset -= new Vector2(0f, 0.1f);
				}
				break;
			case 3:
				if(_heroScale.x < _initHeroScale.x)
				{
					_heroScale += new Vector3(1, 0, 0);
					_expandDirection = new Vector3(0.05f, 0f, 0f);
					state = true;

					_heroBodyMaterialTiling += new Vector2(0.1f, 0f);
					if(_heroBodyMaterialOffset.x > 0)
						_heroBodyMaterialOffset -= new Vector2(0.1f, 0f);
				}
				break;
		}

		// fix from input
		if(_heroBodyMaterialOffset.x < 0)
			_heroBodyMaterialOffset = new Vector2(0f, _heroBodyMaterialOffset.y);

		// Negative offsets are clamped to zero, and a tiling of exactly 1 clears the offset.
		if(_heroBodyMaterialOffset.y < 0)
			_heroBodyMaterialOffset = new Vector2(_heroBodyMaterialOffset.x, 0f);

		if(_heroBodyMaterialTiling == Vector2.one)
			_heroBodyMaterialOffset = Vector2.zero;
		
		CalculateHeroBodySize();
		_sprite.scale = _heroScale;

		if(_heroScale.x < _initHeroScale.x || _heroScale.y < _initHeroScale.y)
			state = true;
		
		return state;
	}

	// запускает первый свободный из пяти эффектов комбо и эффект идеального поворота
	private void RunComboEffect(int count, bool showTrail = true)
	{
		// Starts the first of the five rings whose alpha tween is not enabled, scaling it from 1
		// to 7 units larger than the hero; if all five are busy, no ring plays. The perfect-turn
		// marker plays at the hero's position on every call, with from and to both at the current
		// size.
		for(int i=0; i<5; i++)
		{
			if(_comboTweenAlpha[i].enabled)
				continue;

			_comboTweenAlpha[i].ResetToBeginning();
			_comboTweenAlpha[i].PlayForward();
			
			_comboTweenScale[i].from = _heroScale + new Vector3(1f, 1f, 0f);
			_comboTweenScale[i].to = _heroScale + new Vector3(7f, 7f, 0f);
			_comboTweenScale[i].ResetToBeginning();
			_comboTweenScale[i].PlayForward();
			
			break;
		}
		
		_perfectTurn.position = _transform.position;
		
		// After a growth (showTrail false) the marker is shifted by _expandDirection.
		if(!showTrail)
			_perfectTurn.position += _expandDirection;
		
		_perfectTurnTA.ResetToBeginning();
		_perfectTurnTA.PlayForward();

		_perfectTurnTS.from = _heroScale;
		_perfectTurnTS.to = _heroScale;
		_perfectTurnTS.ResetToBeginning();
		_perfectTurnTS.PlayForward();
		
	}
	#endregion
	
	/// <summary>
	/// Reacts only during Game or Tutorial. A fade hit is remembered in _side, so a repeat contact
	/// with the same collider does not restart the effect. A new one starts the repeating cut sound
	/// and the matching particles.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D other)
	{
		if(_gameController.GameState == EGameState.Game
		   || _gameController.GameState == EGameState.Tutorial)
		{
			switch(other.tag)
			{
				//──────────────────────────────────────────────────────// 
				case "FadeFront":
					if(other == _side)
						return;
					
					_side = other;

					_heroIsCut = true;
					StartCoroutine(CutSound());
					FrontFadeDetect();
					break;
				//──────────────────────────────────────────────────────// 
				case "FadeSide":
					if(other == _side)
						return;
					
					_side = other;

					_heroIsCut = true;
					StartCoroutine(CutSound());
					SideFadeDetect();
					break;
				//──────────────────────────────────────────────────────// 
				case "Coin":
					if(_gameOver)
						return;
					
					// Untagging the coin keeps a second overlap from collecting it again.
					other.tag = "Untagged";
					other.GetComponent<Coin>().Drag();
					MonoSingleton<HeroSkinManager>.Instance.SingleBlink(2);
					break;
				default:
					break;
			}
		}
	}

	// столкновение с краем прозрачной проекции
	private void OnTriggerExit2D(Collider2D other)
	{
		// Only leaving the collider recorded in _side ends the cut. If the turn already ended the
		// run, the step tween is stopped and NextMoveAutomat runs, which reaches GameOver without
		// waiting for the step to finish.
		if(other == _side)
		{
			HeroOnTriggerExit();
			
			if(_gameOver)
			{
				// останавливаем ++
				_tweenPosition.enabled = false;
				NextMoveAutomat();
			}
		}
	}

	// метод активации эффекта иглы
	private void FrontFadeDetect()
	{
		// Takes a cut-particle object from pool 1, spawns it with the current skin, and sets it
		// 0.2 lower on z at the hero's leading edge for _direction. Its emission box is as wide as
		// the sprite along that edge. It plays only in Game or Tutorial state.
		_cutParticles = (CutParticles)PoolCollection.GetPool(1).GetElement()._script;
		_cutParticles.Spawn(1, MonoSingleton<HeroSkinManager>.Instance.CurrentSkin);

		_cutParticles._particlesTransform.position = _transform.position - new Vector3(0f,0f,0.2f);
		_shapeCutParticleSystems = _cutParticles._particleSystem.shape;
		
		switch(_direction)
		{
			case 0:
				_cutParticles._particlesTransform.Translate(0f,_sprite.scale.y * 0.05f,0f);

				_shapeCutParticleSystems.box = new Vector3(_sprite.scale.x * 0.1f, 0.01f, 0.01f);
				break;
			case 1:
				_cutParticles._particlesTransform.Translate(-_sprite.scale.x * 0.05f,0f,0f);

				_shapeCutParticleSystems.box = new Vector3(0.01f, _sprite.scale.y * 0.1f, 0.01f);
				break;
			case 2:
				_cutParticles._particlesTransform.Translate(0f,-_sprite.scale.y * 0.05f,0f);

				_shapeCutParticleSystems.box = new Vector3(_sprite.scale.x * 0.1f, 0.01f, 0.01f);
				break;
			case 3:
				_cutParticles._particlesTransform.Translate(_sprite.scale.x * 0.05f,0f,0f);

				_shapeCutParticleSystems.box = new Vector3(0.01f, _sprite.scale.y * 0.1f, 0.01f);
				break;
			default:
				break;
		}
		
		if(_gameController.GameState == EGameState.Game
		   || _gameController.GameState == EGameState.Tutorial)
		{
			_cutParticles._particleSystem.Play();
		}
	}
	
	// метод активации эффекта
	private void SideFadeDetect()
	{
		// Uses the same pool and spawn as FrontFadeDetect, but the emission box covers only the
		// part being cut: the sprite size minus the whole-unit logical size, times 0.1. A sprite
		// of 10 trimmed to 6 gives a 0.4-wide box. The emitter goes to the corner of the leading
		// edge on the side where the hero overlaps the side fade, chosen by _oldDirection, so the
		// box's outer edge lines up with the sprite's edge. If neither overlap test holds, it sits
		// at the middle of the leading edge.
		_cutParticles = (CutParticles)PoolCollection.GetPool(1).GetElement()._script;
		_cutParticles.Spawn(1, MonoSingleton<HeroSkinManager>.Instance.CurrentSkin);

		_cutParticles._particlesTransform.position = _transform.position - new Vector3(0f,0f,0.2f);
		_shapeCutParticleSystems = _cutParticles._particleSystem.shape;
		
		switch(_direction)
		{
			case 0:
				_shapeCutParticleSystems.box = new Vector3((_sprite.scale.x - (HeroWidth >= 0 ? HeroWidth : 0)) * 0.1f, 0.01f, 0.01f); //скор размер
				
				if(_transform.position.x + _sprite.scale.x * 0.05f > _fadeSideTransform.position.x)
				{
					if(_oldDirection == 3)
						_cutParticles._particlesTransform.Translate(-(_sprite.scale.x * 0.05f - _shapeCutParticleSystems.box.x * 0.5f), _sprite.scale.y * 0.05f, 0f);
					else if(_oldDirection == 1)
						_cutParticles._particlesTransform.Translate(_sprite.scale.x * 0.05f - _shapeCutParticleSystems.box.x * 0.5f, _sprite.scale.y * 0.05f, 0f);
					break;
				}
				
				if(_transform.position.x - _sprite.scale.x * 0.05f < _fadeSideTransform.position.x)
				{
					if(_oldDirection == 1)
						_cutParticles._particlesTransform.Translate(-(_sprite.scale.x * 0.05f - _shapeCutParticleSystems.box.x * 0.5f), _sprite.scale.y * 0.05f, 0f);
					else if(_oldDirection == 3)
						_cutParticles._particlesTransform.Translate(_sprite.scale.x * 0.05f - _shapeCutParticleSystems.box.x * 0.5f, _sprite.scale.y * 0.05f, 0f);
					break;
				}

				_cutParticles._particlesTransform.Translate(0f,_sprite.scale.y * 0.05f,0f);
				break;
			case 1:
				_shapeCutParticleSystems.box = new Vector3(0.01f, (_sprite.scale.y - (HeroHeight >= 0 ? HeroHeight : 0)) * 0.1f, 0.01f);//скор размер
				
				if(_transform.position.y + _sprite.scale.y * 0.05f > _fadeSideTransform.position.y)
				{
					if(_oldDirection == 0)
						_cutParticles._particlesTransform.Translate(-_sprite.scale.x * 0.05f,-(_sprite.scale.y * 0.05f - _shapeCutParticleSystems.box.y * 0.5f), 0f);
					else if(_oldDirection == 2)
						_cutParticles._particlesTransform.Translate(-_sprite.scale.x * 0.05f,_sprite.scale.y * 0.05f - _shapeCutParticleSystems.box.y * 0.5f, 0f);
					break;
				}
				
				if(_transform.position.y - _sprite.scale.y * 0.05f < _fadeSideTransform.position.y)
				{
					if(_oldDirection == 2)
						_cutParticles._particlesTransform.Translate(-_sprite.scale.x * 0.05f,-(_sprite.scale.y * 0.05f - _shapeCutParticleSystems.box.y * 0.5f), 0f);
					else if(_oldDirection == 0)
						_cutParticles._particlesTransform.Translate(-_sprite.scale.x * 0.05f,_sprite.scale.y * 0.05f - _shapeCutParticleSystems.box.y * 0.5f, 0f);
					break;
				}

				_cutParticles._particlesTransform.Translate(-_sprite.scale.x * 0.05f,0f,0f);
				break;
			case 2:
				_shapeCutParticleSystems.box = new Vector3((_sprite.scale.x - (HeroWidth >= 0 ? HeroWidth : 0)) * 0.1f, 0.01f, 0.01f);//скор размер
				
				if(_transform.position.x + _sprite.scale.x * 0.05f > _fadeSideTransform.position.x)
				{
					if(_oldDirection == 3)
						_cutParticles._particlesTransform.Translate(-(_sprite.scale.x * 0.05f - _shapeCutParticleSystems.box.x * 0.5f), -_sprite.scale.y * 0.05f, 0f);
					else if(_oldDirection == 1)
						_cutParticles._particlesTransform.Translate((_sprite.scale.x * 0.05f - _shapeCutParticleSystems.box.x * 0.5f), -_sprite.scale.y * 0.05f, 0f);
					break;
				}
				
				if(_transform.position.x - _sprite.scale.x * 0.05f < _fadeSideTransform.position.x)
				{
					if(_oldDirection == 3)
						_cutParticles._particlesTransform.Translate((_sprite.scale.x * 0.05f - _shapeCutParticleSystems.box.x * 0.5f), -_sprite.scale.y * 0.05f, 0f);
					else if(_oldDirection == 1)
						_cutParticles._particlesTransform.Translate(-(_sprite.scale.x * 0.05f - _shapeCutParticleSystems.box.x * 0.5f), -_sprite.scale.y * 0.05f, 0f);
					break;
				}

				_cutParticles._particlesTransform.Translate(0f,-_sprite.scale.y * 0.05f,0f);
				break;
			case 3:
				_shapeCutParticleSystems.box = new Vector3(0.01f, (_sprite.scale.y - (HeroHeight >= 0 ? HeroHeight : 0)) * 0.1f, 0.01f);//скор размер
				
				if(_transform.position.y + _sprite.scale.y * 0.05f > _fadeSideTransform.position.y)
				{
					if(_oldDirection == 2)
						_cutParticles._particlesTransform.Translate(_sprite.scale.x * 0.05f,_sprite.scale.y * 0.05f - _shapeCutParticleSystems.box.y * 0.5f, 0f);
					else if(_oldDirection == 0)
						_cutParticles._particlesTransform.Translate(_sprite.scale.x * 0.05f,-(_sprite.scale.y * 0.05f - _shapeCutParticleSystems.box.y * 0.5f), 0f);
					break;
				}
				
				if(_transform.position.y - _sprite.scale.y * 0.05f < _fadeSideTransform.position.y)
				{
					if(_oldDirection == 0)
						_cutParticles._particlesTransform.Translate(_sprite.scale.x * 0.05f,-(_sprite.scale.y * 0.05f - _shapeCutParticleSystems.box.y * 0.5f), 0f);
					else if(_oldDirection == 2)
						_cutParticles._particlesTransform.Translate(_sprite.scale.x * 0.05f,_sprite.scale.y * 0.05f - _shapeCutParticleSystems.box.y * 0.5f, 0f);
					break;
				}

				_cutParticles._particlesTransform.Translate( _sprite.scale.x * 0.05f,0f,0f);
				break;
			default:
				break;
		}
		
		if(MonoSingleton<GameController>.Instance.GameState == EGameState.Game
		   || MonoSingleton<GameController>.Instance.GameState == EGameState.Tutorial)
		{
			_cutParticles._particleSystem.Play();
		}
	}
	
	/// <summary>
	/// Ends the current cut. Clearing _heroIsCut stops the CutSound loop, forgetting _side lets the
	/// next fade hit count, and the particles are parked shortly after.
	/// </summary>
	private void HeroOnTriggerExit()
	{
		_side = null;
		_heroIsCut = false;
		
		StartCoroutine(RepositionParticles());
	}
	
	/// <summary>
	/// After a 5 ms wait, moves the held cut particles to a fixed distant point and drops the
	/// reference, so the next cut takes a new pooled element. Does nothing if no particles are
	/// held.
	/// </summary>
	private IEnumerator RepositionParticles()
	{
		yield return new WaitForSeconds(0.005f);
		
		if(_cutParticles != null)
		{
			_cutParticles._particlesTransform.position = (new Vector3(500f, 500f ,500f));
			_cutParticles = null;
		}
	}
	
	/// <summary>
	/// Plays a random clip from indices 0 to 4 (the integer Range excludes 5) every 0.07 s for as
	/// long as _heroIsCut stays true.
	/// </summary>
	private IEnumerator CutSound()
	{
		while(_heroIsCut)
		{
			MonoSingleton<SoundController>.Instance.PlayClip(UnityEngine.Random.Range(0, 5));
			yield return new WaitForSeconds(0.07f); 
		}
	}
	
	
	
	// пересчитываем размеры
	private void CalculateHeroBodySize()
	{
		// Converts the logical size to the body's world scale, a tenth of it, and pushes the
		// current tiling and offset to the material. Callers that resize the sprite call this
		// first.
		_heroBodyTransform.localScale = _heroScale * 0.1f;
		_heroBodyMaterial.SetTextureScale("_MainTex", _heroBodyMaterialTiling);
		_heroBodyMaterial.SetTextureOffset("_MainTex", _heroBodyMaterialOffset);
	}
	#endregion
}
