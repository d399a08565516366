/*
 * Registers static debug console commands that reset saves, test ads and promos, add coins, set
 * unlocked skins and reset scores. Awake registers this type's handlers and, after a 0.2 s delay,
 * builds a static array of skin button and sprite pairs from the children of the serialized skin
 * parent. SetOpenSkin reads that static array, so it can only work after GenerateListSkins has
 * run. Most other commands forward directly to singletons or to static promo calls.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Opencoding.CommandHandlerSystem;

/// <summary>
/// Класс консольных команд.
/// </summary>
public class MyDebugConsole : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Родительский объект skin'а.
    /// </summary>
    [SerializeField]
    private Transform _skinParent;

    /// <summary>
    /// Массив skin'ов.
    /// </summary>
    private static SkinElement[] _skinElements;

    /// <summary>
    /// Pairs a skin's button, taken from the skin child, with the sprite on that child's first
    /// child.
    /// </summary>
    [System.Serializable]
    private struct SkinElement
    {
        public UIButton button;
        public UISprite sprite;
    }

    /// <summary>
    /// Tween для показа панели советов.
    /// </summary>
    [SerializeField]
    private TweenAlpha _taPanelHop;
    #endregion


    #region Default methods
    private void Awake()
    {
        // Registers this type's static methods marked with CommandHandler so the console can call
        // them.
        CommandHandlers.RegisterCommandHandlers(typeof(MyDebugConsole));

        // Invoke finds the method by its name string, so renaming GenerateListSkins would stop the
        // call without a compile error.
        Invoke("GenerateListSkins", 0.2f);//фикс выбора скинов при ресетах

    }

    /// <summary>
    /// Генерация списка спрайтов.
    /// </summary>
    private void GenerateListSkins()
    {
        // The array is static, so each run replaces the shared list; its size is the parent's
        // child count at that moment.
        _skinElements = new SkinElement[_skinParent.childCount];
        for (var i = 0; i < _skinParent.childCount; i++)
        {
            var child = _skinParent.GetChild(i);
            _skinElements[i].button = child.GetComponent<UIButton>();
            // Each skin child needs at least one child of its own, because GetChild(0) throws
            // otherwise.
            _skinElements[i].sprite = child.GetChild(0).GetComponent<UISprite>();
        }
    }
    #endregion


    #region Commands
    /// <summary>
    /// Сброс всех сохраненных данных.
    /// </summary>
    [CommandHandler(Description = "Сброс данных")]
    private static void ResetAllData()
    {
        // Deletes every PlayerPrefs key before reloading the scene at build index 0.
        PlayerPrefs.DeleteAll();

        SceneManager.LoadScene(0);
    }
    #endregion


    #region Methods
    /// <summary>
    /// Проверка рекламы.
    /// </summary>
    [CommandHandler(Description = "Проверка рекламы Heyzap")]
    private static void MediationTest()
    {
        MonoSingleton<AdsController>.Instance.MediationTest();
    }

    /// <summary>
    /// Показать промо Кетчап.
    /// </summary>
    /// <param name="xPos">Значение позиции по Х.</param>
    /// <param name="yPos">Значение позиции по У.</param>
    [CommandHandler(Description = "Показать кетчап промо (позиция по Х, позиция по У)")]
    private static void KetchappSquareShow(float xPos, float yPos)
    {
        // This overload calls KetchappPromo directly with the given position, while the overload
        // without a position goes through AdsController.
        KetchappPromo.ShowKetchappSquare(xPos, yPos);
    }

    /// <summary>
    /// Показать промо Кетчап.
    /// </summary>
    [CommandHandler(Description = "Показать кетчап промо")]
    private static void KetchappSquareShowWOPosition()
    {
        MonoSingleton<AdsController>.Instance.KetchappSquareShow();
    }

    /// <summary>
    /// Убрать баннер Кетчапа.
    /// </summary>
    [CommandHandler(Description = "Убрать кетчап промо")]
    private static void KetchappSquareHide()
    {
        // Removes the current square, then immediately fetches it again.
        KetchappPromo.RemoveKetchappSquare();
        KetchappPromo.FetchKetchappSquare();
    }

    /// <summary>
    /// Добавление указанного количества монет.
    /// </summary>
    /// <param name="coins">Количество монет.</param>
    [CommandHandler(Description = "Добавить монет")]
    private static void AddCoins(int coins)
    {
        MonoSingleton<GUIController>.Instance.AddCoins(coins, false);
    }

    /// <summary>
    /// Открыть указанное количество скинов.
    /// </summary>
    /// <param name="count">Количество скинов.</param>
    [CommandHandler(Description = "Количество открытых скинов")]
    public static void SetOpenSkin(int count)
    {
        // Caps count at the saved TotalSkins value; for example, a count of 12 with TotalSkins 10
        // becomes 10.
        if (count > SavingData.GetData("TotalSkins"))
        {
            count = SavingData.GetData("TotalSkins");
        }
        // Skins below count are shown: the sprite's alpha is set to 1 and the second child of its
        // parent is hidden.
        for (var i = 0; i < count; i++)
        {
            _skinElements[i].sprite.alpha = 1;
            _skinElements[i].sprite.transform.parent.GetChild(1).gameObject.SetActive(false);
        }
        // The remaining skins up to TotalSkins get alpha 0, and the second child is shown; this
        // requires _skinElements to hold at least TotalSkins entries.
        for (var i = count; i < SavingData.GetData("TotalSkins"); i++)
        {
            _skinElements[i].sprite.alpha = 0;
            _skinElements[i].sprite.transform.parent.GetChild(1).gameObject.SetActive(true);
        }
        EncryptedPlayerPrefs.SetString("OpenSkins", regenerateEmptySkinsList(count, SavingData.GetData("TotalSkins")));
        // A count of exactly one runs the close-all path; any other count, including 0, runs the
        // open-all path.
        if (count == 1)
        {
            MonoSingleton<SkinManagerNGUI>.Instance.DebugCloseAllSkins();
        }
        else { MonoSingleton<SkinManagerNGUI>.Instance.DebugOpenAllSkin(); }

    }

    /// <summary>
    /// Builds totalSkins comma-separated flags in which the first is always 1 and index i is 1 when
    /// i &lt; openSkin. For example, openSkin 2 and totalSkins 4 give "1", then "1,1", "1,1,0" and
    /// "1,1,0,0".
    /// </summary>
    private static string regenerateEmptySkinsList(int openSkin, int totalSkins)
    {
        string stateOfOpenSkin = "1";
        for (var i = 1; i < totalSkins; i++)
        {
            if (i < openSkin)
            {
                stateOfOpenSkin = string.Format("{0},1", stateOfOpenSkin);
            }
            else { stateOfOpenSkin = string.Format("{0},0", stateOfOpenSkin); }
        }
        Debug.Log(stateOfOpenSkin);
        return stateOfOpenSkin;
    }

    /// <summary>
    /// Показать рекламу HopHopHop.
    /// </summary>
    [CommandHandler(Description = "Показать рекламу HopHopHop")]
    public static void ShowHopAds()
    {
        MonoSingleton<GUIGameOver>.Instance.ShowHopAds();
    }

    /// <summary>
    /// Сбросить количество очков.
    /// </summary>
    [CommandHandler(Description = "Сбросить очки")]
    public static void ResetHiScore()
    {
        // Writes 0 to the BestScore key through SavingData.
        SavingData.SetData("BestScore", 0);
    }

    /// <summary>
    /// Текущее разрешение.
    /// </summary>
    [CommandHandler(Description = "Показать Разрешение экрана")]
    public static void CurrentResolution()
    {
        Debug.Log("Screen resolution: W " + Screen.width + ", H " + Screen.height);
    }

    /// <summary>
    /// Сбросить данные для показа хелпы.
    /// </summary>
    [CommandHandler(Description = "Сбросить триггер показа хелпы")]
    public static void ShowHelpOnStart()
    {
        SavingData.SetData("FirstRun", 1);
    }
    #endregion
}
