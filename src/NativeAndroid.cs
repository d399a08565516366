/*
 * Wraps Android native features in a singleton: a confirm dialog leading to a Facebook link,
 * screenshot sharing from a render texture, store links and localized messages. Init replaces the
 * inspector key strings with localized text, so those fields hold keys before Init and display
 * text after it. RequestOpenFacebook stores the app name, URL and callback and shows the dialog. A
 * YES in OnDialogClose calls OpenFacebook, which asks AndroidNativeUtility about the package, and
 * the answer reaches OnUrCheckResultAction, which opens the stored URL.
 */
using UnityEngine;
using HeavyDutyInspector;

public class NativeAndroid : MonoSingleton<NativeAndroid>
{
    public delegate void Callback(bool result);
    #region READ_INSPECTOR

    enum EMethodType : int { Empty = 0, Facebook = 1 };

    private Callback _callback;

    EMethodType _methodType;

    [ComplexHeader("Диалоговое окно открыть фейсбук", Style.Line, Alignment.Center, ColorEnum.Green, ColorEnum.Green)]

    [Comment("Заголовок диалогового окна открытия фейсбука")]
    [SerializeField]
    string _openFacebookTitle = "EMPTY";

    [Comment("Текст диалогового окна открытия фейсбука")]
    [SerializeField]
    string _openFacebookMessage = "EMPTY";

    [SerializeField]
    private RenderTexture _shareTexture;

    [Comment("Текс шарига"), ComplexHeader("Шаринг", Style.Line, Alignment.Center, ColorEnum.Green, ColorEnum.Green)]
    [SerializeField]
    string _locolizedKeyShareHiScore = "EMPTY";

    [Comment("Текс шарига нового скина")]
    [SerializeField]
    string _locolizedKeyShareNewSkin = "EMPTY";

    #endregion

    public override void Init()
    {
        base.Init();

        _openFacebookTitle = I2.Loc.ScriptLocalization.Get(_openFacebookTitle);
        _openFacebookMessage = I2.Loc.ScriptLocalization.Get(_openFacebookMessage);
        // The share strings become format patterns; ShareMedia passes the score as {0} and the
        // store URL as {1}.
        _locolizedKeyShareHiScore = I2.Loc.ScriptLocalization.Get(_locolizedKeyShareHiScore);
        _locolizedKeyShareNewSkin = I2.Loc.ScriptLocalization.Get(_locolizedKeyShareNewSkin);

        // Subscribed once here; the handler reads _fbURL, so RequestOpenFacebook must run before a
        // check result arrives.
        AndroidNativeUtility.OnPackageCheckResult += OnUrCheckResultAction;
    }

    void OnDialogClose(AndroidDialogResult result)
    {
        switch (result)
        {
            case AndroidDialogResult.YES:
                OpenFacebook();
                break;

            case AndroidDialogResult.NO:
            {
                Debug.Log("No button pressed");
                break;
            }
        }
        // The handler unsubscribes itself, so each dialog reaches it once; _dialog must still
        // refer to the dialog that fired.
        _dialog.ActionComplete -= OnDialogClose;
    }

    void OnUrCheckResultAction(AN_PackageCheckResult result)
    {
        if (result.IsSucceeded)
        {
            Application.OpenURL(_fbURL);
        }
        else
        {
            Application.OpenURL(_fbURL);
        }
    }

    string _externalAppName;
    string _fbURL;
    AndroidDialog _dialog;    

    public void RequestOpenFacebook(Callback callback, string appName, string url)
    {
        _externalAppName = appName;
        _fbURL = url;

        _callback = callback;
        _methodType = EMethodType.Facebook;
        _dialog = AndroidDialog.Create(_openFacebookTitle, _openFacebookMessage);
        _dialog.ActionComplete += OnDialogClose;
    }
    /// <summary>
    /// Метод для открытия Фейсбука
    /// </summary>
    public void OpenFacebook()
    {
        SA.Common.Pattern.Singleton<AndroidNativeUtility>.Instance.CheckIsPackageInstalled(_externalAppName);
        // The callback receives true right after the package check is requested, whatever the
        // check later reports.
        if (_callback != null)
        {
            _callback(true);
        }
    }

    /// <summary>
    /// ReadPixels copies from RenderTexture.active, which is why the share texture is made active
    /// first and the previous one is restored at the end.
    /// </summary>
    public void ShareMedia(bool hiScore)
    {
        // Сохраняем текущий RT
        RenderTexture rt = RenderTexture.active;
        // Устанавливаем нужный RT
        RenderTexture.active = _shareTexture;
        // делаем текст из текущего RT
        Texture2D t = new Texture2D(_shareTexture.width, _shareTexture.height, TextureFormat.RGB24, false);
        // Читаем пиксели
        t.ReadPixels(new Rect(0, 0, _shareTexture.width, _shareTexture.height), 0, 0);
        // Применяем
        t.Apply();

        // Both the high-score and new-skin patterns receive the same two arguments.
        string textShare = string.Format(hiScore ? _locolizedKeyShareHiScore : _locolizedKeyShareNewSkin, MonoSingleton<GUIController>.Instance.Score, MonoSingleton<URLS>.Instance.APPLE_STORE);

        AndroidSocialGate.StartShareIntent("TURN", textShare, t, "");
        // A new Texture2D is created for every share and destroyed here after the intent is
        // started.
        Destroy(t);

        RenderTexture.active = rt;
    }

    public void OpenOtherApps()
    {
        Application.OpenURL(MonoSingleton<URLS>.Instance.OTHER_APP_APPLE);
    }

    public void RateApp()
    {
        AndroidNativeUtility.OpenAppRatingPage(MonoSingleton<URLS>.Instance.GOOGLE_PLAY);
    }


    public void OpenMessage(string messageKey)
    {
        // The key is localized on each call, and the message title is left empty.
        AndroidMessage.Create(string.Empty, I2.Loc.ScriptLocalization.Get(messageKey));
    }
}
