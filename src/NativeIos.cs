/*
 * Provides the iOS counterpart to NativeAndroid, with the same inspector strings and Init
 * localization: a confirm dialog, a Facebook URL opened with a fallback, screenshot sharing, store
 * links and localized messages. Unlike NativeAndroid, closing the dialog only unsubscribes.
 * OpenFacebook must therefore be called on its own with both URLs, and it reports true to the
 * callback stored by RequestOpenFacebook.
 */
using UnityEngine;
using HeavyDutyInspector;

public class NativeIOS : MonoSingleton<NativeIOS>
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

    [Comment("Текс шарига"),ComplexHeader("Шаринг", Style.Line, Alignment.Center, ColorEnum.Green, ColorEnum.Green)]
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
        _locolizedKeyShareHiScore = I2.Loc.ScriptLocalization.Get(_locolizedKeyShareHiScore);
        _locolizedKeyShareNewSkin = I2.Loc.ScriptLocalization.Get(_locolizedKeyShareNewSkin);
    }

    private void onDialogClose(IOSDialogResult result)
    {
        switch (result)
        {
            case IOSDialogResult.YES:
                break;
            case IOSDialogResult.NO:
            {
                break;
            }
        }
        // Both results lead only to unsubscribing, so each dialog reaches this handler once.
        _dialog.OnComplete -= onDialogClose;
    }
    IOSDialog _dialog;    

    /// <summary>
    /// Метод для открытия диалогового окна открытия фейсбука
    /// </summary>
    /// <param name="callback">Колбэк, приходит труе если нажали диалог да</param>
    public void RequestOpenFacebook(Callback callback)
    {
        // The callback stays stored until replaced; OpenFacebook invokes it whether or not a
        // dialog was shown.
        _callback = callback;
        _methodType = EMethodType.Facebook;
        _dialog = IOSDialog.Create(_openFacebookTitle, _openFacebookMessage);
        _dialog.OnComplete += onDialogClose;
    }

    /// <summary>
    /// Метод для открытия ФБ
    /// </summary>
    public void OpenFacebook(string url, string urlAlternative)
    {
        // If the system reports that the URL can be opened, it is opened natively; otherwise
        // urlAlternative goes through Unity's OpenURL, and the callback receives true in both
        // cases.
        if (SA.IOSNative.System.SharedApplication.CheckUrl(url))
        {
            SA.IOSNative.System.SharedApplication.OpenUrl(url);
        }
        else
        {
            Application.OpenURL(urlAlternative);
        }

        if (_callback != null)
        {
            _callback(true);
        }
    }

    /// <summary>
    /// The share texture is made active because ReadPixels reads from the active render texture;
    /// the previous one is restored at the end.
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

        // Only the high-score text receives the score, as {0} with the store URL as {1}; the
        // new-skin text receives the store URL as {0}.
        if (hiScore)
        {
            SA.Common.Pattern.Singleton<IOSSocialManager>.Instance.ShareMedia(string.Format(_locolizedKeyShareHiScore,MonoSingleton<GUIController>.Instance.Score, MonoSingleton<URLS>.Instance.APPLE_STORE), t);
        }
        else
        {
            SA.Common.Pattern.Singleton<IOSSocialManager>.Instance.ShareMedia(string.Format(_locolizedKeyShareNewSkin, MonoSingleton<URLS>.Instance.APPLE_STORE), t);
        }
        // The temporary texture is destroyed once ShareMedia has been called, and a new one is
        // made on each share.
        Destroy(t);

        RenderTexture.active = rt;
    }

    public void OpenOtherApps()
    {
        MonoSingleton<AppstoreHandler>.Instance.openAppInStore(MonoSingleton<URLS>.Instance.OTHER_APP_APPLE);
    }

    public void RateApp()
    {
        // Rating goes by APPLE_ID, while OpenOtherApps passes the OTHER_APP_APPLE URL to
        // AppstoreHandler.
        IOSNativeUtility.RedirectToAppStoreRatingPage(MonoSingleton<URLS>.Instance.APPLE_ID);
    }


    public void OpenMessage(string messageKey)
    {
        IOSMessage.Create(string.Empty,I2.Loc.ScriptLocalization.Get(messageKey));
    }
}
