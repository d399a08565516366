/*
 * Runs the game's ads through the Heyzap SDK and the Ketchapp promo square behind a singleton.
 * Init sets the message text, centres the square and starts the SDK, which registers both display
 * listeners and prefetches ads. The bottom banner and interstitials are only fetched or shown
 * while the player owns no no-ads item. A rewarded video hands its result back through one stored
 * callback, which the incentivized listener calls through Instance.
 */
using UnityEngine;
using System.Collections;
using Heyzap;
using HeavyDutyInspector;

public class AdsController : MonoSingleton<AdsController>
{
    #region ID
    //https://dashboard.heyzap.com/
    [Comment("Релизный пабликИД хейзапа", CommentType.Info)] [SerializeField] string _publisherIDRelease = "EMPTY";
    [Comment("Тестовый пабликИД хейзапа", CommentType.Info)] [SerializeField] string _publisherIDTest = "EMPTY";
    string _publisherID;
    #endregion

    public delegate void Callback(bool reward);

    Callback _callback;
    string _titleAdsNoAvailable;
    string _messageAdsNoAvailable;
    HZBannerShowOptions _showOptions;
    bool _firstGameover;

    #region Kechapps
    float xPosKetchappSquare;
    float yPosKetchappSquare;
    #endregion

    /// <summary>
    /// Reads the inventory balance on every access, so a purchase counts at once; any balance above
    /// zero removes ads.
    /// </summary>
    public bool NoAdsPurchased
    {
        get
        {
            return Soomla.Store.StoreInventory.GetItemBalance(StoreAssets.NO_ADS.ItemId) > 0;
        }
    }

    public override void Init()
    {
        base.Init();

        // The title stays empty; ShowVideoReward shows the player only the message text.
        _titleAdsNoAvailable = string.Empty;
        _messageAdsNoAvailable = "ADS NO AVAILABLE";

        // The position is computed once from the screen size at init and is not updated
        // afterwards.
        SetSquarePosition();
        InitHeyzapAds();
    }

    public void InitHeyzapAds()
    {
        // A test build starts the SDK with the test ID, and any other build uses the release ID.
        _publisherID = GameController.Instance._testBuild ? _publisherIDTest : _publisherIDRelease;
        HeyzapAds.Start(_publisherID, HeyzapAds.FLAG_NO_OPTIONS);
        HZInterstitialAd.SetDisplayListener(InterstitialListener);
        HZIncentivizedAd.SetDisplayListener(IncentivizedListener);
        // Rewarded video is fetched even after a no-ads purchase, because the player chooses to
        // watch it.
        HZIncentivizedAd.Fetch();
        _showOptions = new HZBannerShowOptions();
        _showOptions.Position = HZBannerShowOptions.POSITION_BOTTOM;
        if (!NoAdsPurchased)
        {
            HZInterstitialAd.Fetch();
            HZBannerAd.ShowWithOptions(_showOptions);
        }
    }

    public void MediationTest()
    {
        HeyzapAds.ShowMediationTestSuite();
    }

    public void KetchappSquareShow()
    {
        if (!NoAdsPurchased)
            KetchappPromo.ShowKetchappSquare(xPosKetchappSquare, yPosKetchappSquare);
    }

    public void KetchappSquareHide()
    {
        KetchappPromo.RemoveKetchappSquare();
        // Fetching right after removal gets a new square ready for the next KetchappSquareShow.
        KetchappPromo.FetchKetchappSquare();
    }

    void SetSquarePosition()
    {
        // The square shows in the middle of the screen.
        xPosKetchappSquare = Screen.width * 0.5f;
        yPosKetchappSquare = Screen.height * 0.5f;
    }

    public void ReloadBanners()
    {
        StartCoroutine(DoReloadBanners());
    }

    IEnumerator DoReloadBanners()
    {
        // Waits one second before the old banner is destroyed and a new one is shown.
        yield return new WaitForSeconds(1.0f);

        // The old banner is destroyed first so that two banners are never shown at once.
        HZBannerAd.Destroy();
        if (!IAPController.NoAdsPurchased)
        { 
            _firstGameover = true;
            HZBannerAd.ShowWithOptions(_showOptions);
        }
    }

    void OnApplicationPause()
    {
        // Back from the store: a purchase made there removes the ads.
        if (NoAdsPurchased)
            OnNoAds();
    }

    public void OnNoAds()
    {
        HZBannerAd.Destroy();
        KetchappPromo.RemoveKetchappSquare();
    }

    #region Inters
    /// <summary>
    /// An instance field initializer cannot use the instance, so this handler calls only static SDK
    /// methods.
    /// </summary>
    HZInterstitialAd.AdDisplayListener InterstitialListener = (string adState, string adTag) =>
    {
        Debug.Log("[HZInterstitialAd] adState = " + adState);
        if (adState == "hide" || adState == "audio_finished" || adState == "failed")
        {
            // prefetch another interstitial so one is ready to show later
            HZInterstitialAd.Fetch();
        }
    };

    public void ShowInterstitial()
    {
        // One that is not ready reports "failed", and the listener fetches the next.
        if (!NoAdsPurchased)
            HZInterstitialAd.Show();
    }
    #endregion

    #region Incen
    // Show video and give reward
    HZIncentivizedAd.AdDisplayListener IncentivizedListener = delegate (string adState, string adTag)
    {
        // A field initializer cannot reach this object, so the result goes through Instance. A
        // complete video gives the callback true, and an incomplete one gives it false.
        if (adState.Equals("incentivized_result_complete"))
        {
            Instance.ResultVideoReward();
        }
        if (adState.Equals("incentivized_result_incomplete"))
        {
            Instance._callback(false);
        }
    };

    public bool CheckVideoReward()
    {
        // When no video is ready it starts a fetch, so a later call can return true.
        if (!HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Fetch();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Shows a rewarded video; its result reaches the callback of the panel that asked. With no video ready the
    /// player gets a message instead.
    /// </summary>
    public void ShowVideoReward(Callback callback)
    {
        if (!CheckVideoReward())
        {
            NativeAndroid.Instance.OpenMessage(_messageAdsNoAvailable);
            return;
        }
        // Only one request is held at a time, and a second call replaces the stored callback. It
        // is set before Show so the listener can find it.
        _callback = callback;
        HZIncentivizedAd.Show();
        // Fetching straight after Show loads the next video while this one plays.
        HZIncentivizedAd.Fetch();
    }

    public void ResultVideoReward()
    {
        _callback(true);
    }
    #endregion
}
