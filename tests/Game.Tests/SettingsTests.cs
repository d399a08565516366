/*
 * Checks the settings panel: the info view, a sound switch that persists across a restart with the
 * same prefs, and the leaderboard, store and page buttons identified by their printed output. It
 * also checks the haptic button, the billing answers when no purchase completes, and ad
 * suppression when the no-ads item is owned. That last test edits the store inventory by
 * reflection and resets it afterwards.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void SettingsOpenShowTheInfoSwitchTheSoundAndReachTheStoreBoardAndPage()
    {
        // The second Start(prefs) reuses this store, so the saved sound setting survives the
        // restart.
        string prefs = Driver.NewPrefs();
        Driver.Start(prefs);
        Driver.Run("click Settings");
        Driver.Run("wait 0.5");
        Driver.Click("Info");
        Driver.Run("wait 0.5");
        Assert.Equal(1f, GameObject.Find("SettingsInfo").GetComponent<UIWidget>().alpha);
        Driver.Click("CloseInfo");
        Driver.Run("wait 0.5");

        Driver.Click("Sound");
        Assert.Equal(0, SavingData.GetData(SavingData.SOUND_ENABLE));
        // With sound off, PlayClip must not add to the played-sounds count.
        int sounds = EngineHost.SoundsPlayed;
        SoundController.Instance.PlayClip(8);
        Assert.Equal(sounds, EngineHost.SoundsPlayed);
        Driver.Start(prefs);
        Driver.Run("click Settings");
        Assert.False(GameObject.Find("Sound").GetComponent<UIToggle>().value);
        Driver.Click("Sound");
        Assert.Equal(1, SavingData.GetData(SavingData.SOUND_ENABLE));

        string output = Driver.Output(() =>
        {
            Driver.Click("SettingsLeaderboard");
            Driver.Click("OtherGame");
            Driver.Click("SettingsFacebook");
            Driver.Run("dialog no");
        });
        Assert.Contains("[leaderboard]", output);
        Assert.Contains("[store] opened store page of app EMPTY_URL", output);
        Assert.Contains("[dialog] Open Facebook", output);

        // The haptic button is inactive, so it is reached through a private field and clicked with
        // SendMessage.
        GameObject haptic = ((Transform)Driver.Field(GUIController.Instance, "_buttonHoptic")).gameObject;
        Assert.False(haptic.activeSelf);
        haptic.SendMessage("OnClick");
        Assert.Equal(0, SavingData.GetData(SavingData.HOPTIC_EFFECT));

        Driver.Click("CloseSettings");
        Driver.Run("wait 3");
        // After the three-second close, the panel object no longer exists.
        Assert.Null(GameObject.Find("SettingsPanel"));
    }

    [Fact]
    public void BillingAnswersUnpaidAndRestoreHasNoEffect()
    {
        Driver.Start();
        Driver.Run("click Settings");
        string output = Driver.Output(() =>
        {
            Driver.Click("RemoveAds");
            Driver.Click("Restore");
        });

        Assert.Contains("not completed", output);
        Assert.Contains("Nothing to restore", output);
        Assert.False(AdsController.Instance.NoAdsPurchased);
        Assert.True(Driver.Visible("RemoveAds"));
    }

    [Fact]
    public void WithNoAdsOwnedThePurchaseButtonsHideAndNoAdShows()
    {
        // Writes the private static balances of StoreInventory so NO_ADS counts as owned before
        // Start.
        Dictionary<string, int> balances = (Dictionary<string, int>)typeof(Soomla.Store.StoreInventory)
            .GetField("_balances", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        balances[StoreAssets.NO_ADS.ItemId] = 1;
        try
        {
            string output = Driver.Output(() =>
            {
                Driver.Start();
                // Four game overs with Continue give the ad code several chances to show a banner,
                // interstitial or square, and none may be printed.
                for (int i = 0; i < 4; i++)
                {
                    Driver.GameOver();
                    Driver.Click("Continue");
                }
                Driver.Run("wait 1.5");
            });

            Assert.Null(GameObject.Find("RemoveAds"));
            Assert.Null(GameObject.Find("Restore"));
            Assert.DoesNotContain("banner shown", output);
            Assert.DoesNotContain("interstitial shown", output);
            Assert.DoesNotContain("square shown", output);
        }
        finally
        {
            // Clearing the whole dictionary leaves later tests with no owned items.
            balances.Clear();
        }
    }
}
