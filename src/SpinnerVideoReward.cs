using UnityEngine;

/// <summary>
/// Video reward paid by a wheel of twelve 30° sectors. The sector under the pointer when it stops
/// sets the coins.
/// </summary>
public class SpinnerVideoReward : MonoSingleton<SpinnerVideoReward>
{
    [SerializeField]
    [HeavyDutyInspector.CommentAttribute("Твинальфа контейнера", HeavyDutyInspector.CommentType.Info, 0)]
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
    [HeavyDutyInspector.CommentAttribute("Список лейблов стоимости вознаграждения", HeavyDutyInspector.CommentType.Info, 0)]
    private UILabel[] _priceRevardLabels;
    [SerializeField]
    [HeavyDutyInspector.CommentAttribute("Трансформ указателя", HeavyDutyInspector.CommentType.Info, 0)]
    private Transform _spinnerTransform;
    private TweenScale _spinnerTweenScale;
    private GameObject _spinnerFlickerGameObject;
    private UISprite[] _spinnerSectorSprites;
    [SerializeField]
    [HeavyDutyInspector.CommentAttribute("Список цветов секторов", HeavyDutyInspector.CommentType.Info, 0)]
    [HeavyDutyInspector.ReorderableArray(true)]
    private Color[] _spinnerSectorColors;
    [SerializeField]
    [HeavyDutyInspector.CommentAttribute("Стандартная скорость вращения указателя", HeavyDutyInspector.CommentType.Info, 0)]
    [HeavyDutyInspector.ComplexHeader("Настройки рулетки", HeavyDutyInspector.Style.Line, HeavyDutyInspector.Alignment.Center, HeavyDutyInspector.ColorEnum.White, HeavyDutyInspector.ColorEnum.Green)]
    private float _spinnerSpeedStandart = 5.5f;
    [SerializeField]
    [HeavyDutyInspector.CommentAttribute("Максимальная скорость вращения указателя (мин / макс)", HeavyDutyInspector.CommentType.Info, 0)]
    private float _spinnerSpeedFastMin = 8f;
    [SerializeField]
    private float _spinnerSpeedFastMax = 10f;
    [SerializeField]
    [HeavyDutyInspector.CommentAttribute("Значение уменьшения скорости вращения указателя", HeavyDutyInspector.CommentType.Info, 0)]
    private float _spinnerSpeedDown = 0.2f;
    [SerializeField]
    [HeavyDutyInspector.CommentAttribute("Время ускорения вращения указателя", HeavyDutyInspector.CommentType.Info, 0)]
    private float _spinnerTimeAcceleration = 2f;
    [SerializeField]
    [HeavyDutyInspector.CommentAttribute("Время вращения указателя на большой скорости (мин / макс)", HeavyDutyInspector.CommentType.Info, 0)]
    private float _spinnerTimeRotationMin = 4f;
    [SerializeField]
    private float _spinnerTimeRotationMax = 4f;
    [SerializeField]
    [HeavyDutyInspector.CommentAttribute("Мнинимальный / максимальный питч для звука рулетки", HeavyDutyInspector.CommentType.Info, 0)]
    private float _spinnerSoundPitchMin = 0.5f;
    [SerializeField]
    private float _spinnerSoundPitchMax = 1f;
    [SerializeField]
    [HeavyDutyInspector.CommentAttribute("Список значений награды", HeavyDutyInspector.CommentType.Info, 0)]
    private int[] _videoReward;
    private int[] _tempVideoReward;
    private int _videoRewardValue;
    private float _spinnerCurrentSpeedFast;
    private float _spinnerCurrentSpeed;
    private float speedUpValue;
    private float _spinnerRorateDirection;
    private float _spinnerTimeRotation;
    private float _currentSpinnerSoundPitch;
    private int _spinnerSector;
    private int _spinnerOldSector;
    private bool _spinnerIsUse;
    private bool _spinnerIsRotate;
    private bool _spinnerIsRun;
    private bool _videoInView;

    public override void Init()
    {
        base.Init();
        this._spinnerIsUse = SavingData.GetData("SpinnerIsUse") == 1;
        this._particleSystem = this._particlesTransform.GetComponent<ParticleSystem>();
        this._spinnerTweenScale = this._spinnerTransform.GetComponent<TweenScale>();
        this._spinnerFlickerGameObject = this._spinnerTransform.GetChild(0).gameObject;
        // _videoReward needs at least 12 entries, because FillRewardLabels picks indices 0 to 11.
        this._tempVideoReward = new int[this._videoReward.Length];
        this._spinnerSectorSprites = new UISprite[this._priceRevardLabels.Length];
        for (int i = 0, count = this._priceRevardLabels.Length; i < count; i++)
        {
            // Each sector sprite is the first child of its label's parent, so the order of
            // _priceRevardLabels is the order of the sectors.
            this._spinnerSectorSprites[i] = this._priceRevardLabels[i].transform.parent.GetChild(0).GetComponent<UISprite>();
            this._spinnerSectorSprites[i].color = MonoSingleton<ColorManager>.Instance._floorColors[MonoSingleton<WorldManager>.Instance.CurrentColor];
            this._priceRevardLabels[i].color = MonoSingleton<ColorManager>.Instance._backgroundColors[MonoSingleton<WorldManager>.Instance.CurrentColor];
        }
        this.FillRewardLabels();
        // Range(0, 100) yields 0..99, so -1 comes from 51 of the 100 values.
        this._spinnerRorateDirection = (Random.Range(0, 100) <= 50) ? -1f : 1f;
    }

    public void ShowMenu()
    {
        this._videoInView = false;
        this._labelAfterPrice.alpha = 0f;
        this._widgetNoResult.value = 0f;
        this._gameobjectReEarnButton.SetActive(false);
        // The first-spin button shows until the spinner has been used once.
        this._gameobjectFirstEarnButton.SetActive(!this._spinnerIsUse);
        this._gameobjectEarnButton.SetActive(this._spinnerIsUse);
        this._taMainPanel.PlayForward();
    }

    public void HideMenu()
    {
        this._taMainPanel.PlayReverse();
        // Parks the particles at y -0.165. PartyclesRun moves them to 0.28 before playing.
        this._particlesTransform.localPosition = new Vector3(-10f, -0.165f, 0f);
    }

    public void ShowVideoReward()
    {
        MonoSingleton<AdsController>.Instance.ShowVideoReward(AfterVideoReward);
    }

    public void AfterVideoReward(bool reward)
    {
        this._gameobjectFirstEarnButton.SetActive(false);
        this._gameobjectEarnButton.SetActive(false);
        if (reward)
        {
            this._spinnerIsUse = true;
            SavingData.SetData("SpinnerIsUse", 1);
            MonoSingleton<GUIGameOver>.Instance.ResetInterstetialCounter();
            MonoSingleton<GUIGameOver>.Instance.HideAllButtons(true);
            StartCoroutine(this.VideoRewardAction());
        }
        else
        {
            StartCoroutine(this.AfterVideoIncomplete());
        }
    }

    private System.Collections.IEnumerator VideoRewardAction()
    {
        this._spinnerTransform.gameObject.SetActive(true);
        this._spinnerTransform.localScale = Vector3.one;
        yield return new WaitForSeconds(0.5f);
        // Set before _spinnerIsRun turns true, so the pitch calculation in ColorizeSector never
        // divides by an unset top speed.
        this._spinnerCurrentSpeedFast = Random.Range(this._spinnerSpeedFastMin, this._spinnerSpeedFastMax);
        this._spinnerIsRun = true;
        float timer = 0;
        while (timer < this._spinnerTimeAcceleration)
        {
            // The increment grows linearly from 0 to top speed over _spinnerTimeAcceleration.
            // Speeds are degrees per tick, not per second.
            this.speedUpValue = Mathf.Lerp(0, this._spinnerCurrentSpeedFast, timer / this._spinnerTimeAcceleration);
            this._spinnerCurrentSpeed += Time.deltaTime * this.speedUpValue;
            if (this._spinnerCurrentSpeed > this._spinnerCurrentSpeedFast)
                this._spinnerCurrentSpeed = this._spinnerCurrentSpeedFast;
            this._spinnerTransform.Rotate(0, 0, this._spinnerCurrentSpeed * this._spinnerRorateDirection);
            this.ColorizeSector();
            timer += Time.deltaTime;
            yield return new WaitForSeconds(0.01f);
        }
        timer = 0;
        // Both defaults are 4, so the full-speed phase lasts 4 s unless the inspector values
        // differ.
        this._spinnerTimeRotation = Random.Range(this._spinnerTimeRotationMin, this._spinnerTimeRotationMax);
        while (timer < this._spinnerTimeRotation)
        {
            this._spinnerTransform.Rotate(0, 0, this._spinnerCurrentSpeedFast * this._spinnerRorateDirection);
            this.ColorizeSector();
            timer += Time.deltaTime;
            yield return new WaitForSeconds(0.01f);
        }
        // Example: 10 degrees per tick losing 0.2 per step takes 50 steps of at least 0.02 s, so
        // at least 1 s of slowing.
        while (this._spinnerCurrentSpeed > 0)
        {
            this._spinnerTransform.Rotate(0, 0, this._spinnerCurrentSpeed * this._spinnerRorateDirection);
            this.ColorizeSector();
            yield return new WaitForSeconds(0.02f);
            this._spinnerCurrentSpeed -= this._spinnerSpeedDown;
            if (this._spinnerCurrentSpeed < 0)
                this._spinnerCurrentSpeed = 0;
        }
        // Same sector formula as ColorizeSector. A z of 95 gives 95 / 30 = 3, so sector 11 - 3 =
        // 8.
        this._labelAfterPrice.text = this._priceRevardLabels[0xB - ((int)_spinnerTransform.rotation.eulerAngles.z / 30)].text;
        // Labels hold plain digits written by FillRewardLabels, with no "+" prefix, so int.Parse
        // can read them.
        this._videoRewardValue = int.Parse(this._labelAfterPrice.text);
        yield return new WaitForSeconds(0.5f);
        this._spinnerFlickerGameObject.SetActive(true);
        this._spinnerTweenScale.PlayForward();
        MonoSingleton<SoundController>.Instance.PlayClip(13);
        yield return new WaitForSeconds(1.4f);
        MonoSingleton<SoundController>.Instance.PlayClip(14);
        this._spinnerFlickerGameObject.SetActive(false);
        this._spinnerTweenScale.enabled = false;
        this._spinnerTweenScale.ResetToBeginning();
        this._spinnerTransform.gameObject.SetActive(false);
        this.PartyclesRun();
        this._labelAfterPrice.alpha = 1f;
        this._labelAfterPrice.GetComponent<TweenScale>().ResetToBeginning();
        this._labelAfterPrice.GetComponent<TweenScale>().PlayForward();
        this._labelAfterPrice.GetComponent<TweenAlpha>().ResetToBeginning();
        this._labelAfterPrice.GetComponent<TweenAlpha>().PlayForward();
        yield return new WaitForSeconds(0.2f);
        MonoSingleton<GUIController>.Instance.AddCoins(this._videoRewardValue, false);
        MonoSingleton<GUIGameOver>.Instance.SetInfoSkin();
        yield return new WaitForSeconds(1f);
        // The respin button appears only when another video can be shown.
        if (MonoSingleton<AdsController>.Instance.CheckVideoReward())
        {
            // Если видео готово
            this._gameobjectReEarnButton.SetActive(true);
        }
        MonoSingleton<GUIGameOver>.Instance.ShowAllButtons(false);
        // Clearing _videoInView here is what lets Respin start the next spin.
        this._spinnerIsRun = false;
        this._videoInView = false;
    }

    public void Respin()
    {
        // Ignores taps while a spin is still running.
        if (this._videoInView)
            return;
        this._videoInView = true;
        for (int i = 0, count = this._priceRevardLabels.Length; i < count; i++)
        {
            this._spinnerSectorSprites[i].color = MonoSingleton<ColorManager>.Instance._floorColors[MonoSingleton<WorldManager>.Instance.CurrentColor];
            this._priceRevardLabels[i].color = MonoSingleton<ColorManager>.Instance._backgroundColors[MonoSingleton<WorldManager>.Instance.CurrentColor];
        }
        this._labelAfterPrice.GetComponent<TweenAlpha>().enabled = false;
        this._labelAfterPrice.alpha = 0f;
        this._gameobjectReEarnButton.SetActive(false);
        this._spinnerRorateDirection = (Random.Range(0, 100) <= 50) ? -1f : 1f;
        // A random starting angle keeps the result from following where the last spin stopped.
        this._spinnerTransform.Rotate(0, 0, Random.Range(0f, 360f));
        this._spinnerCurrentSpeed = 0f;
        this.ShowVideoReward();
    }

    public void PartyclesRun()
    {
        this._particlesTransform.localPosition = new Vector3(-10f, 0.28f, 0f);
        this._particleSystem.Clear();
        this._particleSystem.Play();
    }

    private System.Collections.IEnumerator RotateSpinner()
    {
        while (true)
        {
            this._spinnerTransform.Rotate(0, 0, this._spinnerCurrentSpeed * this._spinnerRorateDirection);
            this.ColorizeSector();
            yield return new WaitForSeconds(0.01f);
        }
    }

    private void ColorizeSector()
    {
        // z lies in [0, 360), so z / 30 is 0..11 and the index runs from 11 down to 0. Twelve
        // labels, sprites and colours are needed.
        this._spinnerSector = 0xB - ((int)this._spinnerTransform.rotation.eulerAngles.z / 30);
        this._spinnerSectorSprites[this._spinnerSector].color = this._spinnerSectorColors[this._spinnerSector];

        // Колоризируем соседние сектора
        UISprite spriteA = this._spinnerSectorSprites[this._spinnerSector - 1 >= 0 ? this._spinnerSector - 1 : 11];
        // Only the two neighbours return to the base colour, so a highlight clears only while the
        // pointer moves less than one 30° sector per tick. Top speeds of 8 to 10 stay within that.
        Color tempColor = MonoSingleton<ColorManager>.Instance._floorColors[MonoSingleton<WorldManager>.Instance.CurrentColor];
        this._spinnerSectorSprites[this._spinnerSector + 1 <= 0xB ? this._spinnerSector + 1 : 0].color = tempColor;
        spriteA.color = tempColor;

        // Колоризируем соседние ярлыки
        this._priceRevardLabels[this._spinnerSector].color = Color.white;
        UILabel labelB = this._priceRevardLabels[this._spinnerSector - 1 >= 0 ? this._spinnerSector - 1 : 11];
        tempColor = MonoSingleton<ColorManager>.Instance._backgroundColors[MonoSingleton<WorldManager>.Instance.CurrentColor];
        this._priceRevardLabels[this._spinnerSector + 1 <= 0xB ? this._spinnerSector + 1 : 0].color = tempColor;
        labelB.color = tempColor;

        // Вычисляем звук скольжения рулетки
        if (this._spinnerIsRun && (this._spinnerSector != this._spinnerOldSector))
        {
            // Sound plays once per sector crossing, not on every tick.
            this._spinnerOldSector = this._spinnerSector;
            // Full speed gives the minimum pitch and a stopping wheel the maximum. With 0.5 and 1,
            // half of top speed gives 0.75.
            this._currentSpinnerSoundPitch = Mathf.Lerp(this._spinnerSoundPitchMax, this._spinnerSoundPitchMin, this._spinnerCurrentSpeed / this._spinnerCurrentSpeedFast);
            MonoSingleton<SoundController>.Instance.SetAudioSourcePitch(20, this._currentSpinnerSoundPitch);
            MonoSingleton<SoundController>.Instance.PlayOneShotClip(20, 1);
        }
    }

    private void FillRewardLabels()
    {
        // Works on a copy so drawn values can be zeroed without changing _videoReward.
        for (int i = 0, count = this._tempVideoReward.Length; i < count; i++)
            this._tempVideoReward[i] = this._videoReward[i];
        int index;
        foreach (UILabel label in this._priceRevardLabels)
        {
            // Retries random slots until it finds an unused positive value. It ends only if the
            // first 12 values hold at least one positive entry per label. Zero and negative
            // entries are never drawn.
            while (true)
            {
                index = Random.Range(0, 12);
                if (this._tempVideoReward[index] > 0)
                {
                    label.text = this._tempVideoReward[index].ToString();
                    this._tempVideoReward[index] = 0;
                    break;
                }
            }
        }
    }

    private System.Collections.IEnumerator AfterVideoIncomplete()
    {
        // The no-result message shows for 2.5 s, fades for 0.5 s, then the earn button returns.
        this._widgetNoResult.PlayForward();
        yield return new WaitForSeconds(2.5f);
        this._widgetNoResult.PlayReverse();
        yield return new WaitForSeconds(0.5f);
        this._gameobjectEarnButton.SetActive(true);
        MonoSingleton<GUIGameOver>.Instance.ShowAllButtons(false);
    }
}
