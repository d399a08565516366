/*
 * Sets up the game at startup: Init fixes the frame rate, prepares the encrypted saved data and
 * picks the system language, and Start launches in-app purchases. CheckSaveData configures
 * EncryptedPlayerPrefs from inspector fields, then writes default save values only when no
 * GameVersion is stored, so existing players keep their progress.
 */
using UnityEngine;

public class GameController : MonoSingleton<GameController>
{
    [SerializeField]
    string _playerPrefsPrivatKey;
    [SerializeField]
    string[] _playerPrefsKeys;

    [HeavyDutyInspector.Comment("Сборка с тестовыми данными (хейзапа, геймцентра, инапов)", HeavyDutyInspector.CommentType.Warning)]
    public bool _testBuild;
    [HeavyDutyInspector.Comment("Сбросить все данные при следующем запуске", HeavyDutyInspector.CommentType.Warning)]
    public bool _resetAllData;
    [SerializeField]
    int _currentVersion = 1;

    [HeavyDutyInspector.Comment("Ручная локализация", HeavyDutyInspector.CommentType.Warning)]
    public bool _manualLanguages;
    [HeavyDutyInspector.HideConditional(true, "_manualLanguages", "Язык локализации")]
    public EManualLanguage _currentManualLanguage;

    [HeavyDutyInspector.Comment("Функционал фейсбука", HeavyDutyInspector.CommentType.Warning)]
    public bool _facebookEnable;

    [HeavyDutyInspector.Comment("Быстрый показ спиннера", HeavyDutyInspector.CommentType.Warning)]
    public bool _fastSpinner;

    public EGameState GameState { get; set; }

    [SerializeField]
    int _totalSkins = 10;
	
	public override void Init () 
	{
        base.Init(); 
	    
        Application.targetFrameRate = 60;
        CheckSaveData();

        GUILocalize.SetSystemLanguage();
	}
    void Start()
    {
        IAPController.Start();     

        // PostInitialize runs 0.1 seconds after Start and has an empty body.
        Invoke("PostInitialize", 0.1f);
    }

    void PostInitialize()
    {
    }

    void CheckSaveData()
    {
        // The key and key list are set before any read or write below, so every
        // EncryptedPlayerPrefs call here uses them.
        EncryptedPlayerPrefs.SetPrivatKey = _playerPrefsPrivatKey;
        EncryptedPlayerPrefs.keys = new string[_playerPrefsKeys.Length];

        for (int i = 0; i < _playerPrefsKeys.Length; i++)
            EncryptedPlayerPrefs.keys[i] = _playerPrefsKeys[i];

        // Wiping everything also removes GameVersion, so the defaults below get written again.
        if (_resetAllData)
            PlayerPrefs.DeleteAll();

        if (EncryptedPlayerPrefs.HasKey("GameVersion") == true)
        {  
            // The stored version is only ever raised, and the early return skips the defaults for
            // an existing save.
            if (_currentVersion > EncryptedPlayerPrefs.GetInt("GameVersion"))
                EncryptedPlayerPrefs.SetInt("GameVersion", _currentVersion);

            return;
        }

        SavingData.SetData("GameVersion", _currentVersion);

        SavingData.SetData("FirstRun", 1);
        SavingData.SetData("SoundEnable", 1);
        SavingData.SetData("MusicEnable", 1);
        SavingData.SetData("EnvironmentColor", 0);

        SavingData.SetData("BestScore", 0);
        SavingData.SetData("Coins", 0);

        SavingData.SetData("FacebookConnect", 0);

        SavingData.SetData("TotalSkins", _totalSkins);
        // The open-skins list holds one flag per skin, matching TotalSkins.
        EncryptedPlayerPrefs.SetString("OpenSkins", generateEmptySkinsList());
        SavingData.SetData("SpecialSkin", 0);

        SavingData.SetData("CurrentSkin", 0);

        SavingData.SetData("SpinnerIsUse", 0);        
        SavingData.SetData("HopticEffet", 1);
        SavingData.SetData("FacebookEnable", _facebookEnable ? 1 : 0);
    }

    private string generateEmptySkinsList()
    {
        // Skin 0 starts open and each further skin adds ",0", so 3 skins give "1,0,0" and 1 or
        // fewer give just "1".
        string result = "1";

        for (int i = 1; i < _totalSkins; i++)
            result = string.Format("{0},0", result);

        return result;
    }
}
