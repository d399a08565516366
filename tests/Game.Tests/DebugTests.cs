/*
 * Tests the hidden debug panel and the debug console. Five quick Settings taps open the panel,
 * whose fields and buttons change the hero's speeds, toggles, coins and open skins. Console
 * commands are sent as text lines through Driver.Run, and their printed results are captured with
 * Driver.Output. Results are checked against Hero, the saved data and the scene.
 */
using UnityEngine;
using Xunit;

public class DebugTests
{
    /// <summary>
    /// Uses a raw click line rather than Driver.Click, so there is no wait for the button to show
    /// and no check on the returned text.
    /// </summary>
    static void TapSettings(int times)
    {
        for (int i = 0; i < times; i++)
            Driver.Run("click Settings");
    }

    [Fact]
    public void TheDebugPanelSetsSpeedsTogglesAddsCoinsOpensSkinsAndResets()
    {
        Driver.Start();
        TapSettings(5);
        Assert.True(Driver.Visible("DebugTitle"));

        // The typed values reach both the Hero instance and the saved debug setting.
        Driver.Run("type SpeedNormal 0.4");
        Driver.Run("type TurnsUpSpeed 7");
        Driver.Click("ShowSpeedLabel");
        Driver.Click("BackgroundTiled");
        Driver.Click("FacebookEnable");
        Driver.Click("AddCoins100");
        Driver.Click("OpenAllSkins");
        Driver.Run("wait 0.5");

        Assert.Equal(0.4f, Hero.Instance.SpeedNormal);
        Assert.Equal(0.4f, SavingData.GetFloatData(DebugSettings.SPEED_NORMAL));
        Assert.Equal(7, Hero.Instance.NumberTurnsUpSpeed);
        // Switching on the speed label shows it at alpha 0.3.
        Assert.Equal(0.3f, GameObject.Find("SpeedLabel").GetComponent<UILabel>().alpha);
        Assert.True(GameObject.Find("Backdrop").activeSelf);
        Assert.Equal(0, SavingData.GetData(SavingData.FACEBOOK_ENABLE));
        Assert.Equal(100, Driver.Coins);
        Assert.Equal("1,1,1,1,1,1,1,1,1,1", EncryptedPlayerPrefs.GetString(SavingData.OPEN_SKINS));

        Driver.Click("CloseAllSkins");
        // Closing all skins leaves only the first skin flag set.
        Assert.Equal("1,0,0,0,0,0,0,0,0,0", EncryptedPlayerPrefs.GetString(SavingData.OPEN_SKINS));
        Driver.Click("ResetToDefault");
        // Resetting restores speed 0.5 in the hero and in the input field's text.
        Assert.Equal(0.5f, Hero.Instance.SpeedNormal);
        Assert.Equal("0.5", GameObject.Find("SpeedNormal").GetComponent<UIInput>().value);
        Driver.Click("CloseDebug");
        Assert.Null(GameObject.Find("DebugTitle"));
    }

    [Fact]
    public void FiveTapsCountOnlyWithinThreeSecondsAndAReleaseBuildShowsTheMediationTestOnce()
    {
        Driver.Start();
        TapSettings(4);
        // Waiting 3.1 seconds after four taps lets them expire, so the fifth tap alone opens
        // nothing.
        Driver.Run("wait 3.1");
        TapSettings(1);
        Assert.Null(GameObject.Find("DebugTitle"));
        // These four taps, together with the one just before them, make five within the window.
        TapSettings(4);
        Assert.True(Driver.Visible("DebugTitle"));

        Driver.Start();
        // In a non-test build, ten taps show the mediation test exactly once, save the
        // release-build flag as 1, and never open the panel.
        GameController.Instance._testBuild = false;
        string output = Driver.Output(() => TapSettings(10));
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "mediation test suite shown"));
        Assert.Equal(1, SavingData.GetData(DebugSettings.RELEASE_BUILD));
        Assert.Null(GameObject.Find("DebugTitle"));
    }

    [Fact]
    public void ConsoleCommandsRunWithTheirArguments()
    {
        Driver.Start();
        string output = Driver.Output(() =>
        {
            Driver.Run("console AddCoins 100");
            // The given arguments appear in the square's position. The variant without a position
            // prints (320, 568).
            Driver.Run("console KetchappSquareShow 0.5 -2");
            Driver.Run("console KetchappSquareShowWOPosition");
            Driver.Run("console KetchappSquareHide");
            Driver.Run("console MediationTest");
            Driver.Run("console ShowHopAds");
            Driver.Run("console CurrentResolution");
        });
        Assert.Equal(100, Driver.Coins);
        Assert.Contains("[promo] square shown at (0.5, -2)", output);
        Assert.Contains("[promo] square shown at (320, 568)", output);
        Assert.Contains("[promo] square removed", output);
        Assert.Contains("[ads] mediation test suite shown", output);
        Assert.True(GameObject.Find("HopPanel").activeSelf);

        Driver.Run("console SetOpenSkin 3");
        // SetOpenSkin 3 opens the first three skin flags.
        Assert.Equal("1,1,1,0,0,0,0,0,0,0", EncryptedPlayerPrefs.GetString(SavingData.OPEN_SKINS));
        SavingData.SetData(SavingData.BEST_SCORE, 9);
        Driver.Run("console ResetHiScore");
        Assert.Equal(0, SavingData.GetData(SavingData.BEST_SCORE));
        SavingData.SetData(SavingData.FIRST_RUN, 0);
        Driver.Run("console ShowHelpOnStart");
        Assert.Equal(1, SavingData.GetData(SavingData.FIRST_RUN));

        // Clearing all data sets coins back to 0, keeps only the first skin open, returns to the
        // menu and records no exceptions.
        Driver.Run("console ResetAllData");
        Driver.Run("wait 0.5");
        Assert.Equal(0, Driver.Coins);
        Assert.Equal("1,0,0,0,0,0,0,0,0,0", EncryptedPlayerPrefs.GetString(SavingData.OPEN_SKINS));
        Assert.Equal(EGameState.Menu, Driver.State);
        Assert.Empty(EngineHost.Exceptions);
    }
}
