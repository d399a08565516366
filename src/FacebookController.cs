using UnityEngine;

/// <summary>
/// Facebook sign-in. A successful connect is saved (FacebookConnect) and rewarded through
/// FacebookReward.
/// </summary>
public class FacebookController : MonoSingleton<FacebookController>
{
    public void Connect()
    {
        FacebookSignIn.LogIn(OnLogIn);
    }

    /// <summary>
    /// Saves whether the Facebook features are on (FacebookEnable 1/0).
    /// </summary>
    public void SetStateFacebookSystem(bool state)
    {
        SavingData.SetData(SavingData.FACEBOOK_ENABLE, state ? 1 : 0);
    }

    void OnLogIn(bool success)
    {
        if (!success)
            return;

        SavingData.SetData(SavingData.FACEBOOK_CONNECT, 1);
        FacebookReward.Instance.AfterFBConnectReward(true);
    }
}
