using UnityEngine;
using HeavyDutyInspector;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Контроллер камеры, отвечает за смену цветов бг, следование за героем и тд
/// </summary>
public class CameraController : MonoSingleton<CameraController>
{

    /// <summary>
    /// Ссылка на трансформ камеры
    /// </summary>
    private Transform _transform;
    /// <summary>
    /// Ссылка на героя за которым камера будет двигаться
    /// </summary>
    [SerializeField]
    [Comment("Трансформ за которым следует камера", CommentType.Info)]
    private Transform _heroTransform;
    /// <summary>
    /// Компонент твинколора камеры
    /// </summary>
    private TweenColorCamera _tweenColorCamera;
    /// <summary>
    /// Ссылка на компонент твинпози камеры
    /// </summary>
    private TweenPosition _tweenPosition;

    /// <summary>
    /// Скорость смещения камеры
    /// </summary>
    private float _speed;

    /// <summary>
    /// Последний установленный цвет фона камеры, что бы не ставить при полете
    /// </summary>
    private int _currentColor;

    /// <summary>
    /// Твинколоры фейдов бокового и прямого
    /// </summary>
    [Comment("Твинколоры фейдов бокового и прямого", CommentType.Info)]
    [SerializeField]
    private TweenColortk2d _fade1TweenColor, _fade2TweenColor;

    /// <summary>
    /// Скрин который окрашивается 
    /// </summary>
    [SerializeField]
    private UISprite[] _coloredBackgrounds;

    /// <summary>
    /// Ссылка на стартовую позицию героя
    /// </summary>
    [SerializeField]
    private tk2dSprite _startingHeroPosition;

    /// <summary>
    /// Тип следования камеры за героем - плавное
    /// </summary>
    [SerializeField]
    [Comment("Тип следования камеры за героем", CommentType.Info)]
    private bool _smoothFollow = true;

    /// <summary>
    /// Выставляет скорость следования камеры за объектом
    /// </summary>
    [HideConditional( true, "_smoothFollow", "Скорость следования камеры за объектом",CommentType.Info,true)]
    [SerializeField]
    private float _folloewSpeed = 1f;

    /// <summary>
    /// Сопрягает позицию камеры по времени при следовании за объектом
    /// </summary>
    [Comment("Время при котором камера мягко догоняет объект", CommentType.Info)]
    [SerializeField]
    private float _smoothTime = 0.3f;

    /// <summary>
    /// Инициализация ссылок и тд
    /// </summary>
    public override void Init()
    {
        base.Init();
        // Minus one is never a colour index, so the first ChangeColor call always applies.
        _currentColor = -1;
        _transform = transform;
        _tweenPosition = GetComponent<TweenPosition>();
        _tweenColorCamera = _transform.GetChild(0).GetComponent<TweenColorCamera>();
        // From and to are the same saved colour, so the tween holds a steady background with no
        // fade at startup. The saved index must fall inside _backgroundColors.
        _tweenColorCamera.from = _tweenColorCamera.to =
            ColorManager.Instance._backgroundColors[SavingData.GetData("EnvironmentColor")];
        _tweenColorCamera.PlayForward();

        // The fades start from the camera colour so that later ChangeColor fades begin from a
        // matching colour.
        _fade1TweenColor.from = _fade1TweenColor.to = _tweenColorCamera.from;
        _fade1TweenColor.PlayForward();
        _fade2TweenColor.from = _fade2TweenColor.to = _tweenColorCamera.from;
        _fade2TweenColor.PlayForward();
        GUIColorize.Instance.ChangeColor(_tweenColorCamera.from);
    }

    /// <summary>
    /// Устанавливает позицию камеры в позицию героя каждый кадр
    /// </summary>
    private void Update()
    {
        // The camera follows only in Game and Tutorial. In any other state it stays where it was
        // left.
        if (GameController.Instance.GameState == EGameState.Game)
        {
            if (_smoothFollow)
            {
                // Lerp clamps its factor to 0..1. For example, a speed of 1 at 60 fps closes about
                // 1/60 of the remaining gap each frame, and a factor of 1 or more snaps straight
                // to the hero.
                _transform.position = Vector3.Lerp(_transform.position, _heroTransform.position,
                    _folloewSpeed * Time.deltaTime);
            }
            else
            {
                _transform.position = _heroTransform.position;
            }
        }
        else if (GameController.Instance.GameState == EGameState.Tutorial)
        {
            if (_smoothFollow)
            {
                _transform.position = Vector3.Lerp(_transform.position, _heroTransform.position,
                    _folloewSpeed * Time.deltaTime);
            }
            else
            {
                _transform.position = _heroTransform.position;
            }
        }
    }

    /// <summary>
    /// Reset позиции камеры
    /// </summary>
    public void Reset()
    {
        _transform.position = Vector3.zero;
    }

    /// <summary>
    /// Начало игры - сдвиг если нужен транспозиция вверх
    /// </summary>
    public void StartGame()
    {
        _speed = Hero.Instance.Speed;
        // The hero's Speed is used as the tween duration in seconds, so the first step lasts as
        // long as that value.
        _tweenPosition.duration = _speed;
        _tweenPosition.from = Vector3.zero;
        _tweenPosition.to = new Vector3(0, 1, 0);
        _tweenPosition.ResetToBeginning();
        _tweenPosition.PlayForward();
    }

    /// <summary>
    /// Каждый цикл перемещает игровым процесом
    /// </summary>
    public void NextMove()
    {
        _tweenPosition.duration = _speed;
        // From and to both start at the current local position, so the tween covers exactly one
        // hero direction step from here. This uses the _speed stored by StartGame.
        _tweenPosition.from = _tweenPosition.to = _transform.localPosition;
        _tweenPosition.to += Hero.Instance.GetDirection();
        _tweenPosition.ResetToBeginning();
        _tweenPosition.PlayForward();
    }

    /// <summary>
    /// Смена цвета при повороте
    /// </summary>
    /// <param name="color"></param>
    public void SwitchDirection(int color)
    {
        ChangeColor(color);
    }

    /// <summary>
    /// Меняет цвет фона камеры
    /// </summary>
    /// <param name="color"></param>
    public void ChangeColor(int color)
    {
        // Requesting the same colour again does nothing, so a fade already under way is not
        // restarted.
        if (color != _currentColor)
        {
            _currentColor = color;
            // Each fade begins at the previous target colour, not at the colour currently on
            // screen.
            _tweenColorCamera.from = _tweenColorCamera.to;
            _tweenColorCamera.to = ColorManager.Instance._backgroundColors[color];
            _tweenColorCamera.ResetToBeginning();
            _tweenColorCamera.PlayForward();

            _fade1TweenColor.from = _fade1TweenColor.to;
            _fade1TweenColor.to = ColorManager.Instance._backgroundColors[color];
            _fade1TweenColor.ResetToBeginning();
            _fade1TweenColor.PlayForward();
            _fade2TweenColor.from = _fade2TweenColor.to;
            _fade2TweenColor.to = ColorManager.Instance._backgroundColors[color];
            _fade2TweenColor.ResetToBeginning();
            _fade2TweenColor.PlayForward();

            WorldManager.Instance.ChangeColorInLastFloor(color);

            _startingHeroPosition.gameObject.SetActive(true);
            // The start marker and the coloured backgrounds take the floor colour, while the
            // camera and GUI take the background colour.
            _startingHeroPosition.color = ColorManager.Instance._floorColors[color];
            //backgroundColor
            for (int i = 0; i < _coloredBackgrounds.Length; i++)
            {
                _coloredBackgrounds[i].color = ColorManager.Instance._floorColors[color];
            }

            GUIColorize.Instance.ChangeColor(ColorManager.Instance._backgroundColors[color]);

            
            
        }
    }

    /// <summary>
    /// Flips the follow mode for _smoothTime seconds and then flips it back. Run it with
    /// StartCoroutine.
    /// </summary>
    public IEnumerator SwitchSmoothMode()
    {
        _smoothFollow = !_smoothFollow;
        yield return new WaitForSeconds(_smoothTime);
        _smoothFollow = !_smoothFollow;
    }

    public void HideHeroInitialPosition()
    {
        _startingHeroPosition.gameObject.SetActive(false);
    }
}
