/*
 * Builds and maintains the chain of road floors the hero runs along. PrepareWorld resets the
 * counters and lays three starting floors. From then on, each DespawnFloor call after the first
 * removes the oldest floor and spawns one new floor, so the list length stays the same. SpawnFloor
 * picks length, width, color and coin placement from counters and random ranges, and takes a Floor
 * from pool 0. It then calls GetDirection to choose the next turn and move _lastPosition to where
 * the following floor starts. The color index advances every _сountFloorForColor spawns and is
 * saved under EnvironmentColor.
 */
using UnityEngine;
using System.Collections.Generic;
using HeavyDutyInspector;
using DynamicPooling;

public class WorldManager : MonoSingleton<WorldManager>
{
	[SerializeField, HeavyDutyInspector.ComplexHeader ("Трансформы, геймобжекты, префабы", HeavyDutyInspector.Style.Line, Alignment.Center, ColorEnum.Green, ColorEnum.Green)]
	[Comment("Трансформ стартовой позиции героя", HeavyDutyInspector.CommentType.Info)]
	private Transform _heroInitialPosition;
	public int CurrentWidthFloor
	{
		get { return _currentWidthFloor; }
	}

	/// <summary>
	/// Returns _currentFloorColor, the same value as GetCurrentFloorColor, not _currentColor, which
	/// advances as new floors spawn.
	/// </summary>
	public int CurrentColor
	{
		get { return _currentFloorColor; }
	}

	[Comment("Длина первой дороги", HeavyDutyInspector.CommentType.Info)]
	[SerializeField] int _lengthFirstFloor = 30;
	[SerializeField, Comment("Длина второй дороги", HeavyDutyInspector.CommentType.Info)]
	int _lengthSecondFloor = 30;
	[SerializeField, HeavyDutyInspector.ComplexHeader ("Настройка дороги", HeavyDutyInspector.Style.Line, Alignment.Center, ColorEnum.Blue, ColorEnum.Blue)]
	[Comment("Количество пролётов для смены цвета", HeavyDutyInspector.CommentType.Info)]
	int _сountFloorForColor;
	[Comment("Количество длинных дорожек на старте", HeavyDutyInspector.CommentType.Info)]
	[SerializeField]
	int _countStartingChainFloor = 10;
	[Comment("Длина длинных дорожек на старте (мин / макс)", HeavyDutyInspector.CommentType.Info)]
	[SerializeField]
	int _lenghtMinStartingChainFloor = 25;
	[SerializeField]
	int _lenghtMaxStartingChainFloor = 30;
	[SerializeField, Comment("Длина дороги (мин / макс)", HeavyDutyInspector.CommentType.Info)]
	int _lengthFloorMin = 30;
	[SerializeField]
	int _lengthFloorMax = 50;
	[SerializeField, Comment("Ширина дороги (мин / макс)", HeavyDutyInspector.CommentType.Info)]
	int _widthFloorMin = 10;
	[SerializeField]
	int _widthFloorMax = 10;
	/// <summary>
	/// Counts how many random-length floors have used the starting-chain range; PrepareWorld resets
	/// it.
	/// </summary>
	int _counterStartingChainFloor;
	int _currentLengthFloor;
	int _currentWidthFloor;
	/// <summary>
	/// Floors left until the next coin. SpawnFloor lowers it only on wide enough floors outside the
	/// tutorial, and a coin is placed when it reaches 0 or below.
	/// </summary>
	int _coinSpawnCounter;

	[SerializeField, HeavyDutyInspector.ComplexHeader ("Монеты", HeavyDutyInspector.Style.Line, Alignment.Center, ColorEnum.Magenta, ColorEnum.Magenta)]
	[Comment("Первое появление монеты", HeavyDutyInspector.CommentType.Info)]
	int _coinSpawnFirstMin = 5;
	[SerializeField]
	int _coinSpawnFirstMax = 8;
	[Comment("Периодичность появления монет мин/макс", HeavyDutyInspector.CommentType.Info)]
	[SerializeField]
	int _coinSpawnPeriodMin = 3;
	[SerializeField]
	int _coinSpawnPeriodMax= 6;
	[SerializeField, Comment("Минимальная ширина дороги при которой будет выставляться монета", HeavyDutyInspector.CommentType.Info)]
	int _minWidthFloor = 3;

	public Transform _coinPartycleSystem;


	[SerializeField, HeavyDutyInspector.ComplexHeader ("Дебажные данные", HeavyDutyInspector.Style.Line, Alignment.Center, ColorEnum.Magenta, ColorEnum.Magenta)]
	[Comment("Динамический список флоров на поле", HeavyDutyInspector.CommentType.Info)]
	List<Floor> _floorOnField;
	[SerializeField, Comment("Динамический список флоров на поле в состоянии удаления", HeavyDutyInspector.CommentType.Info)]
	List<Floor> _floorOnFieldToDelete;
	//Кэшируемый трансформ
	Transform _transform;

	//Служебные переменные
	int 		_counterFloors;
	/// <summary>
	/// Direction of the next floor: 0 advances along +y, 1 along -x, 2 along -y and 3 along +x, as
	/// the offsets in GetDirection show.
	/// </summary>
	int 		_lastDirection;
	Vector3 	_lastPosition;
	int 		_counterFloorForColor;
	//Текущий цвет дороги
	int			_currentColor;
	/// <summary>
	/// _currentColor is the index handed to new floors and advanced by GetNextColor. This one is
	/// taken from the first floor in PrepareWorld and from ChangeColorInLastFloor, and it drives
	/// the camera and gradients.
	/// </summary>
	int			_currentFloorColor;
	//Список старых направлений
	List<int>	_oldDirections;
	//Старое значение для переключения корректировки позиций
	int 		_oldDirection;
	//Флаг для определения момента смены цвета (Дорожки)
	bool 		_changeColor;
	//Ссылка на GameController
	GameController _gameController;
	/// <summary>
	/// Rises to 1 on the first DespawnFloor call and stays there, because each later call adds one
	/// and removes one. Any value above 0 enables CorrectPosition and sets the indexes used by
	/// GetNextFloor and GetPreviewFloor.
	/// </summary>
	int _counterDespawnFloor;

	public override void Init ()
	{
		base.Init ();
		_transform = transform;
		// Restores the index saved by GetNextColor, so a new session continues the color cycle.
		_currentColor = _currentFloorColor = SavingData.GetData("EnvironmentColor");
		_oldDirections = new List<int>();
		Invoke("PrepareWorld", 0.02f);
		// The color countdown starts full, so the first change comes after that many non-initial
		// spawns.
		_counterFloorForColor = _сountFloorForColor;
		_gameController = MonoSingleton<GameController>.Instance;
	}

	public void PrepareWorld()
	{
		_gameController.GameState = EGameState.Menu;
		// Unity's integer Random.Range excludes the maximum, so 5 and 8 give a first countdown of
		// 5, 6 or 7.
		_coinSpawnCounter = Random.Range(_coinSpawnFirstMin, _coinSpawnFirstMax);
		_currentWidthFloor = Random.Range(_widthFloorMin, _widthFloorMax);
		_lastPosition = Vector3.zero;		
		_lastDirection = 0;
		_counterFloors = 0;
		_counterDespawnFloor = 0;
		_counterStartingChainFloor = 0;
		MonoSingleton<Hero>.Instance.PrepareHero();
		MonoSingleton<BackgroundManager>.Instance.PrepareBackground();
		_currentColor = _currentFloorColor;
		GenerateField ();
		// Reads the first floor, so GenerateField must have added at least one; the camera then
		// switches to that color.
		_currentFloorColor = _floorOnField[0].Color;
		MonoSingleton<CameraController>.Instance.SwitchDirection(_currentFloorColor);
		_heroInitialPosition.position = new Vector3(0, -0.5f, 0);
	}

	public void StartGame()
	{
		// Moves the start-position marker far off the field once play begins; PrepareWorld puts it
		// back.
		_heroInitialPosition.position = new Vector3(1000,-1000,1000);
		_coinSpawnCounter = Random.Range(_coinSpawnFirstMin, _coinSpawnFirstMax);
	}

	/// <summary>
	/// Генерация поля в начале игры.
	/// </summary>
	void GenerateField()
	{
		// Spawns the first floor, the second floor and one random-length floor. Before each later
		// spawn, the previous last floor gets HideGradientAppearance.
		for (var i = 0; i < 3; i++)
		{
			if (i > 0)
				_floorOnField[_floorOnField.Count - 1].HideGradientAppearance();
			SpawnFloor(true, i);
		}
	}

	/// <summary>
	/// Выставляет новую дорожку на поле.
	/// </summary>
	/// <param name="firstFloor">Номер начальной дорожки: 0 - первая дорожка; 1 - вторая дорожка; 2 - длина дорожки случайна.</param>
	private void SpawnFloor(bool fistSpawn = false,  int firstFloor = 2)
	{
		//Проверяем не пора ли сменить цвет дорожек
		if (!fistSpawn)
		{
			// Each non-initial spawn counts down. At 0 the countdown refills, the color index
			// advances, and only this floor receives the change flag, which is cleared at the end
			// of the method.
			_counterFloorForColor--;
			if (_counterFloorForColor <= 0)
			{
				_counterFloorForColor = _сountFloorForColor;
				GetNextColor();
				_changeColor = true;
			}
		}
		Floor floor = (Floor)PoolCollection.GetPool(0).GetElement()._script;

		floor.transform.parent = _transform;
		#region Вычисляем размер дорожки
		// Random lengths come from the starting-chain range for the first _countStartingChainFloor
		// floors, then from the general range. The tutorial forces 20, and any length below 20 is
		// raised to 20. With the defaults 25 and 30, the chain gives 25 to 29.
		if (firstFloor == 2)
		{
			if (_counterStartingChainFloor < _countStartingChainFloor)
			{
				_counterStartingChainFloor++;
				_currentLengthFloor = Random.Range(_lenghtMinStartingChainFloor, _lenghtMaxStartingChainFloor);
			}
			else
			{
				_currentLengthFloor = Random.Range(_lengthFloorMin, _lengthFloorMax);
                if (_gameController.GameState == EGameState.Tutorial)
                {
                    _currentLengthFloor = 20;
                }
			}
		}
		else if (firstFloor == 1)
		{
			_currentLengthFloor = _lengthSecondFloor;
		}
		else if (firstFloor == 0)
		{
			_currentLengthFloor = _lengthFirstFloor;
		}
		if (_currentLengthFloor < 20)
		{
			_currentLengthFloor = 20;
		}
		#endregion
		#region Вычисляем ширину дорожки для корректного стыкования
		// Width follows the hero's size along the last direction's axis: hero width for directions
		// 0 and 2, hero height for 1 and 3.
		switch (_lastDirection)
		{
		case 0:
		case 2:
			_currentWidthFloor = MonoSingleton<Hero>.Instance.HeroWidth;
			break;
		case 1:
		case 3:
			_currentWidthFloor = MonoSingleton<Hero>.Instance.HeroHeight;
			break;
		}
		#endregion
		#region Корректируем позицию после того как решим все проблемы с ширины дороги
		// Runs only after a despawn has happened, so the three floors from GenerateField keep the
		// positions GetDirection computed.
		if (_counterDespawnFloor > 0)
		{
			CorrectPosition();
		}
		#endregion
		//Уменьшаем счётчик монет
		if (_currentWidthFloor > _minWidthFloor && _gameController.GameState != EGameState.Tutorial)
		{
			_coinSpawnCounter--;
		}

		floor.Spawn (_counterFloors, _lastPosition, _lastDirection,
			new Vector3 (_currentWidthFloor, _currentLengthFloor, 1), 
			_currentColor, _currentFloorColor, _changeColor, _coinSpawnCounter <= 0);
		// After a coin is placed the countdown restarts, at 3 to 5 with the default period range.
		if (_coinSpawnCounter <= 0)
		{
			_coinSpawnCounter = Random.Range(_coinSpawnPeriodMin, _coinSpawnPeriodMax);
		}
		//Устнавливаем новое значения старому направлению
		_oldDirection = _lastDirection;
		// _oldDirection keeps this floor's direction for the next CorrectPosition before
		// GetDirection overwrites _lastDirection. The floor is added only afterwards, so
		// GetDirection sees the list without it.
		GetDirection();
		_floorOnField.Add (floor);
		_counterFloors++;
		_changeColor = false;
	}

	/// <summary>
	/// Генерит направление следующей дорожки ответвления на основе предыдущей дорожки и её направления.
	/// </summary>
	void GetDirection()
	{
		// Random.Range(0, 100) gives 0 to 99, so values 51 to 99 count as a right turn, 49 chances
		// in 100.
		bool turnRight = Random.Range (0, 100) > 50;
		switch (_lastDirection)
		{
		case 0:
			// When the oldest floor ran opposite to this direction, the next direction copies the
			// second floor's direction. Otherwise, or with fewer than two floors, the coin flip
			// decides.
			if (_floorOnField.Count >= 2)
			{
				if (_floorOnField[0].Direction == 2)
				{
					if (_floorOnField[1].Direction == 1)
					{
						_lastDirection = 1;
					}
					else
					{
						_lastDirection = 3;
					}
				}
				else
				{
					_lastDirection = turnRight ? 1 : 3;
				}
			}
			else
			{
				_lastDirection = turnRight ? 1 : 3;
			}
			// Moves the start point to this floor's far end, less half the width, and shifts it
			// half a width sideways, with the sign taken from turnRight. For example, length 30
			// and width 10 give y = 3 - 0.5 = 2.5, and x = -0.5 when turnRight is true.
			_lastPosition += new Vector3 (turnRight ? - _currentWidthFloor * 0.05f : _currentWidthFloor * 0.05f,
				_currentLengthFloor * 0.1f - _currentWidthFloor * 0.05f,
				0);
			break;
		case 1:
			if (_floorOnField.Count >= 2)
			{
				if (_floorOnField[0].Direction == 3)
				{
					if (_floorOnField[1].Direction == 0)
					{
						_lastDirection = 0;
					}
					else
					{
						_lastDirection = 2;
					}
				}
				else
				{
					_lastDirection = turnRight ? 0 : 2;
				}
			}
			else
			{
				_lastDirection = turnRight ? 0 : 2;
			}

			// The same step on the x axis for direction 1: the length runs toward -x and the
			// sideways shift lies on y.
			_lastPosition += new Vector3 (-(_currentLengthFloor * 0.1f - _currentWidthFloor * 0.05f),
				turnRight ? _currentWidthFloor * 0.05f : -_currentWidthFloor * 0.05f,
				0);
			break;
		case 2:
			if (_floorOnField.Count >= 2)
			{
				if (_floorOnField[0].Direction == 0)
				{
					if (_floorOnField[1].Direction == 1)
					{
						_lastDirection = 1;
					}
					else
					{
						_lastDirection = 3;
					}
				}
				else
				{
					_lastDirection = turnRight ? 1 : 3;
				}
			}
			else
			{
				_lastDirection = turnRight ? 1 : 3;
			}

			_lastPosition += new Vector3(turnRight ? -_currentWidthFloor * 0.05f : _currentWidthFloor * 0.05f,
				-(_currentLengthFloor * 0.1f - _currentWidthFloor * 0.05f),
				0);
			break;
		// This branch handles direction 3, which moves toward +x.
		default:
			if (_floorOnField.Count >= 2)
			{
				if (_floorOnField[0].Direction == 1)
				{
					if (_floorOnField[1].Direction == 0)
					{
						_lastDirection = 0;
					}
					else
					{
						_lastDirection = 2;
					}
				}
				else
				{
					_lastDirection = turnRight ? 0 : 2;
				}
			}
			else
			{
				_lastDirection = turnRight ? 0 : 2;
			}

			_lastPosition += new Vector3(_currentLengthFloor * 0.1f - _currentWidthFloor * 0.05f,
				turnRight ? _currentWidthFloor * 0.05f : -_currentWidthFloor * 0.05f,
				0);
			break;
		}
	}

	/// <summary>
	/// Корректирует расчет позиции для соединения разных ширин дорожек.
	/// </summary>
	void CorrectPosition()
	{
		// Uses the previously spawned floor, the last one in the list, with its actual Length and
		// Width, and rebuilds the join with the new width. For example, old direction 0, new
		// direction 1, that floor at (0, 0), length 30, width 10 and new width 8 give (-0.5, 3 -
		// 0.4, 0) = (-0.5, 2.6, 0).
		var firstFloorLocalPosition = _floorOnField[_floorOnField.Count - 1].FloorTransform.localPosition;
		var firstFloorPosLength = _floorOnField[_floorOnField.Count - 1].Length * 0.1f;
		var firstFloorPosWidth = _floorOnField[_floorOnField.Count - 1].Width * 0.05f;
		
		// _oldDirection is that floor's direction and _lastDirection is the new floor's. Any pair
		// that is not a turn leaves _lastPosition as GetDirection set it.
		switch (_oldDirection)
		{
		case 0:
			if (_lastDirection == 1)
			{
				_lastPosition = firstFloorLocalPosition + 
					new Vector3(-firstFloorPosWidth, firstFloorPosLength - _currentWidthFloor * 0.05f, 0);
			}
			else if (_lastDirection == 3)
			{
				_lastPosition = firstFloorLocalPosition +
					new Vector3(firstFloorPosWidth, firstFloorPosLength - _currentWidthFloor * 0.05f, 0);
			}
			break;
		case 1:
			if (_lastDirection == 0)
			{
				_lastPosition = firstFloorLocalPosition +
					new Vector3(- firstFloorPosLength + _currentWidthFloor * 0.05f, firstFloorPosWidth, 0);
			}
			else if (_lastDirection == 2)
			{
				_lastPosition = firstFloorLocalPosition +
					new Vector3(- firstFloorPosLength + _currentWidthFloor * 0.05f, -firstFloorPosWidth, 0);
			}
			break;
		case 2:
			if (_lastDirection == 1)
			{
				_lastPosition = firstFloorLocalPosition +
					new Vector3(-firstFloorPosWidth, -firstFloorPosLength + _currentWidthFloor * 0.05f, 0);
			}
			else if (_lastDirection == 3)
			{
				_lastPosition = firstFloorLocalPosition +
					new Vector3(firstFloorPosWidth, -firstFloorPosLength + _currentWidthFloor * 0.05f, 0);
			}
			break;
		case 3:
			if (_lastDirection == 0)
			{
				_lastPosition = firstFloorLocalPosition +
					new Vector3(firstFloorPosLength - _currentWidthFloor * 0.05f, firstFloorPosWidth, 0);
			}
			else if (_lastDirection == 2)
			{
				_lastPosition = firstFloorLocalPosition +
					new Vector3(firstFloorPosLength - _currentWidthFloor * 0.05f, -firstFloorPosWidth, 0);
			}
			break;
		}
	}

	/// <summary>
	/// Получает следующий цвет для дорожки.
	/// </summary>
	int GetNextColor()
	{
		// Cycles through ColorManager's floor colors and saves the result; with 4 colors, index 3
		// wraps to 0.
		_currentColor++;
		if (_currentColor >= MonoSingleton<ColorManager>.Instance._floorColors.Length)
		{
			_currentColor = 0;
		}
		SavingData.SetData("EnvironmentColor", _currentColor);
		return _currentColor;
	}
	
	/// <summary>
	/// Сброс мира в дефолтовое состояние.
	/// </summary>
	public void Reset()
	{
		// Moves every pool-0 element to (1000, 1000, 1000) before despawning the listed floors and
		// rebuilding through PrepareWorld.
		foreach (var element in PoolCollection.GetPool(0).PoolElements)
		{
			element._transform.localPosition = new Vector3(1000, 1000, 1000);
		}

		foreach (var floor in _floorOnField)
		{
			floor.Despawn(true);
		}
		
		_floorOnField.Clear();
		PrepareWorld();
	}

	public Floor GetCurrentFloor(int number)
	{
		return _floorOnField[number];
	}

	public Floor GetNextFloor(int number)
	{
		// In steady play the despawn counter is 1, so this returns index 2, and GetPreviewFloor
		// returns index 0.
		return _floorOnField[_counterDespawnFloor + 1];
	}

	public Floor GetPreviewFloor(int number)
	{
		return _floorOnField[_counterDespawnFloor - 1];
	}

	public void DespawnFloor()
	{
		// The first call only raises the counter. Each later call moves the oldest floor to
		// _floorOnFieldToDelete, despawns it, hides the gradient on the current last floor and
		// spawns a replacement. During that spawn the counter is 2, which triggers
		// CorrectPosition, and afterwards it drops back to 1.
		_counterDespawnFloor++;
		if (_counterDespawnFloor < 2)
		{
			return;
		}

		_floorOnFieldToDelete.Add(_floorOnField[0]);
		_floorOnField[0].Despawn(false);
		_floorOnField.RemoveAt(0);
		_floorOnField[_floorOnField.Count - 1].HideGradientAppearance();

		SpawnFloor(false, 2);
		_counterDespawnFloor--;
	}

	public void RemoveFloorFromList(Floor floor)
	{
		_floorOnField.Remove(floor);
	}

	/// <summary>
	/// Обновляет список последних направлений движения.
	/// </summary>
	void UpdateOldIrectionsList()
	{
		// Drops the oldest entry and appends _lastDirection, keeping the list length unchanged.
		_oldDirections.RemoveAt(0);
		_oldDirections.Add(_lastDirection);
	}

	public void ChangeColorInLastFloor(int color)
	{
		// Recolors both live floors and floors still being removed, so both lists show the same
		// gradient color.
		_currentFloorColor = color;
		foreach (var floor in _floorOnField)
		{
			floor.ChangeColorGradientAppearance(_currentFloorColor);
		}
		foreach (var floor in _floorOnFieldToDelete)
		{
			floor.ChangeColorGradientAppearance(_currentFloorColor);
		}
	}

	//Для изменения цвета.
	public void RemoveFloorFromListDelete(Floor floor)
	{
		// Until a floor leaves the deletion list through this call, ChangeColorInLastFloor keeps
		// recoloring it.
		_floorOnFieldToDelete.Remove(floor);
	}

	public int GetCurrentFloorColor()
	{
		return _currentFloorColor;
	}
}
