/*
 * Runs a twelve-sector prize wheel that a rewarded video unlocks. Init shuffles the configured
 * values onto the sector labels and tints them with the current world colors. AfterVideoReward
 * either starts VideoRewardAction or shows the no-result notice. VideoRewardAction accelerates,
 * cruises and decelerates the pointer in fixed-angle steps, calling ColorizeSector on each step,
 * then reads the prize from the final angle and adds the coins. Respin resets the wheel and goes
 * through the video again.
 */
using UnityEngine;
using System.Collections;

public class SpinnerVideoReward : MonoSingleton<SpinnerVideoReward>
{
    [SerializeField]
    [HeavyDutyInspector.Comment("Твинальфа контейнера", HeavyDutyInspector.CommentType.Info)]
    private TweenAlpha _taMainPanel;
    [SerializeField]
    private GameObject _gameobjectFirstEarnButton;
    [SerializeField]
    private GameObject _gameobjectEarnButton;
    [SerializeField]
    private GameObject _gameobjectReEarnButton;
    [SerializeField]
    private UILabel _labelAfterPrice;
    [SerializeField]
    private TweenAlpha _widgetNoResult;
    [SerializeField]
    private Transform _particlesTransform;
    private ParticleSystem _particleSystem;
    [SerializeField]
    [HeavyDutyInspector.Comment("Список лейблов стоимости вознаграждения", HeavyDutyInspector.CommentType.Info)]
    private UILabel[] _priceRevardLabels;
    [SerializeField]
    [HeavyDutyInspector.Comment("Трансформ указателя", HeavyDutyInspector.CommentType.Info)]
    private Transform _spinnerTransform;
    private TweenScale _spinnerTweenScale;
    private GameObject _spinnerFlickerGameObject;
    /// <summary>
    /// Sector backgrounds, indexed like _priceRevardLabels; ColorizeSector and the prize lookup use
    /// indices 0 to 11, so both arrays and _spinnerSectorColors need twelve entries.
    /// </summary>
    private UISprite[] _spinnerSectorSprites;
    [SerializeField]
    [HeavyDutyInspector.Comment("Список цветов секторов", HeavyDutyInspector.CommentType.Info)]
    [HeavyDutyInspector.ReorderableArray(true)]
    private Color[] _spinnerSectorColors;
    [SerializeField]
    [HeavyDutyInspector.Comment("Стандартная скорость вращения указателя", HeavyDutyInspector.CommentType.Info)]
    [HeavyDutyInspector.ComplexHeader("Настройки рулетки", HeavyDutyInspector.Style.Line, HeavyDutyInspector.Alignment.Center, HeavyDutyInspector.ColorEnum.White, HeavyDutyInspector.ColorEnum.Green)]
    private float _spinnerSpeedStandart = 5.5f;
    [SerializeField]
    [HeavyDutyInspector.Comment("Максимальная скорость вращения указателя (мин / макс)", HeavyDutyInspector.CommentType.Info)]
    private float _spinnerSpeedFastMin = 8f;
    [SerializeField]
    private float _spinnerSpeedFastMax = 10f;
    [SerializeField]
    [HeavyDutyInspector.Comment("Значение уменьшения скорости вращения указателя", HeavyDutyInspector.CommentType.Info)]
    private float _spinnerSpeedDown = 0.2f;
    [SerializeField]
    [HeavyDutyInspector.Comment("Время ускорения вращения указателя", HeavyDutyInspector.CommentType.Info)]
    private float _spinnerTimeAcceleration = 2f;
    [SerializeField]
    [HeavyDutyInspector.Comment("Время вращения указателя на большой скорости (мин / макс)", HeavyDutyInspector.CommentType.Info)]
    private float _spinnerTimeRotationMin = 4f;
    [SerializeField]
    private float _spinnerTimeRotationMax = 4f;
    [SerializeField]
    [HeavyDutyInspector.Comment("Мнинимальный / максимальный питч для звука рулетки", HeavyDutyInspector.CommentType.Info)]
    private float _spinnerSoundPitchMin = 0.5f;
    [SerializeField]
    private float _spinnerSoundPitchMax = 1f;
    [SerializeField]
    [HeavyDutyInspector.Comment("Список значений награды", HeavyDutyInspector.CommentType.Info)]
    private int[] _videoReward;
    private int[] _tempVideoReward;
    private int _videoRewardValue;
    /// <summary>
    /// Cruise speed in degrees per step, drawn on each spin; also the divisor for the tick pitch.
    /// </summary>
    private float _spinnerCurrentSpeedFast;
    private float _spinnerCurrentSpeed;
    private float speedUpValue;
    private float _spinnerRorateDirection;
    private float _spinnerTimeRotation;
    private float _currentSpinnerSoundPitch;
    private int _spinnerSector;
    private int _spinnerOldSector;
    /// <summary>
    /// Persisted: once a spin has been earned, ShowMenu offers the regular earn button instead of
    /// the first-spin one.
    /// </summary>
    private bool _spinnerIsUse;
    private bool _spinnerIsRotate;
    /// <summary>
    /// True only while VideoRewardAction runs; ColorizeSector plays ticks only then.
    /// </summary>
    private bool _spinnerIsRun;
    /// <summary>
    /// Stops Respin from requesting a second video while one is pending; cleared by ShowMenu and at
    /// the end of VideoRewardAction.
    /// </summary>
    private bool _videoInView;

    public override void Init()
    {
        base.Init();
        _spinnerIsUse = SavingData.GetData("SpinnerIsUse") == 1;
        _particleSystem = _particlesTransform.GetComponent<ParticleSystem>();
        _spinnerTweenScale = _spinnerTransform.GetComponent<TweenScale>();
        _spinnerFlickerGameObject = _spinnerTransform.GetChild(0).gameObject;
        _tempVideoReward = new int[_videoReward.Length];
        _spinnerSectorSprites = new UISprite[_priceRevardLabels.Length];
        for (int i = 0, count = _priceRevardLabels.Length; i < count; i++)
        {
            _spinnerSectorSprites[i] = _priceRevardLabels[i].transform.parent.GetChild(0).GetComponent<UISprite>();
            // The floor color on sprites and the background color on labels are the resting look
            // that ColorizeSector restores.
            _spinnerSectorSprites[i].color = MonoSingleton<ColorManager>.Instance._floorColors[MonoSingleton<WorldManager>.Instance.CurrentColor];
            _priceRevardLabels[i].color = MonoSingleton<ColorManager>.Instance._backgroundColors[MonoSingleton<WorldManager>.Instance.CurrentColor];
        }
        FillRewardLabels();
        // Integer Random.Range excludes 100, so 51 of 100 outcomes (0..50) give -1.
        _spinnerRorateDirection = (Random.Range(0, 100) <= 50) ? -1f : 1f;
    }

    public void ShowMenu()
    {
        _videoInView = false;
        _labelAfterPrice.alpha = 0f;
        _widgetNoResult.value = 0f;
        _gameobjectReEarnButton.SetActive(false);
        // The first-spin button shows until the spinner has been used once.
        _gameobjectFirstEarnButton.SetActive(!_spinnerIsUse);
        _gameobjectEarnButton.SetActive(_spinnerIsUse);
        _taMainPanel.PlayForward();
    }

    public void HideMenu()
    {
        _taMainPanel.PlayReverse();
        _particlesTransform.localPosition = new Vector3(-10f, -0.165f, 0f);
    }

    public void ShowVideoReward()
    {
        MonoSingleton<AdsController>.Instance.ShowVideoReward(AfterVideoReward);
    }

    public void AfterVideoReward(bool reward)
    {
        // Both earn buttons hide whatever the result; the failure path brings back only the
        // regular one.
        _gameobjectFirstEarnButton.SetActive(false);
        _gameobjectEarnButton.SetActive(false);
        if (reward)
        {
            _spinnerIsUse = true;
            SavingData.SetData("SpinnerIsUse", 1);
            MonoSingleton<GUIGameOver>.Instance.ResetInterstetialCounter();
            MonoSingleton<GUIGameOver>.Instance.HideAllButtons(true);
            StartCoroutine(VideoRewardAction());
        }
        else
        {
            StartCoroutine(AfterVideoIncomplete());
        }
    }

    private IEnumerator VideoRewardAction()
    {
        _spinnerTransform.gameObject.SetActive(true);
        _spinnerTransform.localScale = Vector3.one;
        yield return new WaitForSeconds(0.5f);
        // Each Rotate below turns by the speed in degrees per step, not per second, and each step
        // waits at least 0.01 s.
        _spinnerCurrentSpeedFast = Random.Range(_spinnerSpeedFastMin, _spinnerSpeedFastMax);
        _spinnerIsRun = true;
        float timer = 0;
        while (timer < _spinnerTimeAcceleration)
        {
            // The increment itself ramps from 0 to the cruise speed, so speed grows roughly
            // quadratically and is capped: with 2 s and cruise 10, the speed reaches about 10 only
            // near the end.
            speedUpValue = Mathf.Lerp(0, _spinnerCurrentSpeedFast, timer / _spinnerTimeAcceleration);
            _spinnerCurrentSpeed += Time.deltaTime * speedUpValue;
            if (_spinnerCurrentSpeed > _spinnerCurrentSpeedFast)
                _spinnerCurrentSpeed = _spinnerCurrentSpeedFast;
            _spinnerTransform.Rotate(0, 0, _spinnerCurrentSpeed * _spinnerRorateDirection);
            ColorizeSector();
            timer += Time.deltaTime;
            yield return new WaitForSeconds(0.01f);
        }
        timer = 0;
        _spinnerTimeRotation = Random.Range(_spinnerTimeRotationMin, _spinnerTimeRotationMax);
        while (timer < _spinnerTimeRotation)
        {
            // The cruise phase rotates at the drawn fast speed, while _spinnerCurrentSpeed keeps
            // the value it reached during acceleration.
            _spinnerTransform.Rotate(0, 0, _spinnerCurrentSpeedFast * _spinnerRorateDirection);
            ColorizeSector();
            timer += Time.deltaTime;
            yield return new WaitForSeconds(0.01f);
        }
        // Each 0.02 s step subtracts _spinnerSpeedDown, clamped at 0 so the loop ends; from 10
        // with 0.2, that is 50 steps.
        while (_spinnerCurrentSpeed > 0)
        {
            _spinnerTransform.Rotate(0, 0, _spinnerCurrentSpeed * _spinnerRorateDirection);
            ColorizeSector();
            yield return new WaitForSeconds(0.02f);
            _spinnerCurrentSpeed -= _spinnerSpeedDown;
            if (_spinnerCurrentSpeed < 0)
                _spinnerCurrentSpeed = 0;
        }
        // Same formula as ColorizeSector: the cast applies before the division, so z = 95 gives
        // 95/30 = 3 and label 8. The label holds the plain number FillRewardLabels wrote, which
        // int.Parse reads.
        _labelAfterPrice.text = _priceRevardLabels[11 - ((int)_spinnerTransform.rotation.eulerAngles.z / 30)].text;
        _videoRewardValue = int.Parse(_labelAfterPrice.text);
        yield return new WaitForSeconds(0.5f);
        _spinnerFlickerGameObject.SetActive(true);
        _spinnerTweenScale.PlayForward();
        MonoSingleton<SoundController>.Instance.PlayClip(13);
        yield return new WaitForSeconds(1.4f);
        MonoSingleton<SoundController>.Instance.PlayClip(14);
        _spinnerFlickerGameObject.SetActive(false);
        _spinnerTweenScale.enabled = false;
        _spinnerTweenScale.ResetToBeginning();
        _spinnerTransform.gameObject.SetActive(false);
        PartyclesRun();
        _labelAfterPrice.alpha = 1f;
        _labelAfterPrice.GetComponent<TweenScale>().ResetToBeginning();
        _labelAfterPrice.GetComponent<TweenScale>().PlayForward();
        _labelAfterPrice.GetComponent<TweenAlpha>().ResetToBeginning();
        _labelAfterPrice.GetComponent<TweenAlpha>().PlayForward();
        yield return new WaitForSeconds(0.2f);
        MonoSingleton<GUIController>.Instance.AddCoins(_videoRewardValue, false);
        MonoSingleton<GUIGameOver>.Instance.SetInfoSkin();
        yield return new WaitForSeconds(1f);
        if (MonoSingleton<AdsController>.Instance.CheckVideoReward())
        {
            // Если видео готово
            _gameobjectReEarnButton.SetActive(true);
        }
        // Restores the buttons hidden in AfterVideoReward; the flags reset last so a respin can
        // start.
        MonoSingleton<GUIGameOver>.Instance.ShowAllButtons(false);
        _spinnerIsRun = false;
        _videoInView = false;
    }

    public void Respin()
    {
        if (_videoInView)
            return;
        _videoInView = true;
        for (int i = 0, count = _priceRevardLabels.Length; i < count; i++)
        {
            _spinnerSectorSprites[i].color = MonoSingleton<ColorManager>.Instance._floorColors[MonoSingleton<WorldManager>.Instance.CurrentColor];
            _priceRevardLabels[i].color = MonoSingleton<ColorManager>.Instance._backgroundColors[MonoSingleton<WorldManager>.Instance.CurrentColor];
        }
        _labelAfterPrice.GetComponent<TweenAlpha>().enabled = false;
        _labelAfterPrice.alpha = 0f;
        _gameobjectReEarnButton.SetActive(false);
        _spinnerRorateDirection = (Random.Range(0, 100) <= 50) ? -1f : 1f;
        // A random start angle makes the result independent of where the last spin stopped.
        _spinnerTransform.Rotate(0, 0, Random.Range(0f, 360f));
        _spinnerCurrentSpeed = 0f;
        ShowVideoReward();
    }

    public void PartyclesRun()
    {
        _particlesTransform.localPosition = new Vector3(-10f, 0.28f, 0f);
        _particleSystem.Clear();
        _particleSystem.Play();
    }

    private IEnumerator RotateSpinner()
    {
        while (true)
        {
            _spinnerTransform.Rotate(0, 0, _spinnerCurrentSpeed * _spinnerRorateDirection);
            ColorizeSector();
            yield return new WaitForSeconds(0.01f);
        }
    }

    private void ColorizeSector()
    {
        // eulerAngles.z lies in [0, 360), so the index is always 0..11: z 0–29 maps to sector 11
        // and z 330–359 to sector 0.
        _spinnerSector = 11 - ((int)_spinnerTransform.rotation.eulerAngles.z / 30);
        _spinnerSectorSprites[_spinnerSector].color = _spinnerSectorColors[_spinnerSector];

        // Колоризируем соседние сектора
        UISprite previousSprite = _spinnerSectorSprites[_spinnerSector - 1 >= 0 ? _spinnerSector - 1 : 11];
        Color tempColor = MonoSingleton<ColorManager>.Instance._floorColors[MonoSingleton<WorldManager>.Instance.CurrentColor];
        // Neighbors wrap, so 0's previous is 11 and 11's next is 0; resetting both clears the
        // sector the pointer just left.
        _spinnerSectorSprites[_spinnerSector + 1 <= 11 ? _spinnerSector + 1 : 0].color = tempColor;
        previousSprite.color = tempColor;

        // Колоризируем соседние ярлыки
        _priceRevardLabels[_spinnerSector].color = Color.white;
        UILabel previousLabel = _priceRevardLabels[_spinnerSector - 1 >= 0 ? _spinnerSector - 1 : 11];
        tempColor = MonoSingleton<ColorManager>.Instance._backgroundColors[MonoSingleton<WorldManager>.Instance.CurrentColor];
        _priceRevardLabels[_spinnerSector + 1 <= 11 ? _spinnerSector + 1 : 0].color = tempColor;
        previousLabel.color = tempColor;

        // Вычисляем звук скольжения рулетки
        if (_spinnerIsRun && (_spinnerSector != _spinnerOldSector))
        {
            _spinnerOldSector = _spinnerSector;
            // Mathf.Lerp clamps t, so at cruise speed the pitch is the min (0.5) and near a stop
            // the max (1.0); half speed gives 0.75.
            _currentSpinnerSoundPitch = Mathf.Lerp(_spinnerSoundPitchMax, _spinnerSoundPitchMin, _spinnerCurrentSpeed / _spinnerCurrentSpeedFast);
            MonoSingleton<SoundController>.Instance.SetAudioSourcePitch(20, _currentSpinnerSoundPitch);
            MonoSingleton<SoundController>.Instance.PlayOneShotClip(20, 1);
        }
    }

    private void FillRewardLabels()
    {
        for (int i = 0, count = _tempVideoReward.Length; i < count; i++)
            _tempVideoReward[i] = _videoReward[i];
        foreach (UILabel label in _priceRevardLabels)
        {
            while (true)
            {
                // Retries indices 0..11 until it finds an unused positive value, then zeroes it so
                // each value lands on one label; this needs at least as many positive entries as
                // there are labels.
                int index = Random.Range(0, 12);
                if (_tempVideoReward[index] > 0)
                {
                    label.text = _tempVideoReward[index].ToString();
                    _tempVideoReward[index] = 0;
                    break;
                }
            }
        }
    }

    private IEnumerator AfterVideoIncomplete()
    {
        // Holds the notice 2.5 s and fades it out, then returns the regular earn button and the
        // game-over buttons.
        _widgetNoResult.PlayForward();
        yield return new WaitForSeconds(2.5f);
        _widgetNoResult.PlayReverse();
        yield return new WaitForSeconds(0.5f);
        _gameobjectEarnButton.SetActive(true);
        MonoSingleton<GUIGameOver>.Instance.ShowAllButtons(false);
    }
}
