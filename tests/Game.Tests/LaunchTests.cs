/*
 * Tests what launching the game writes and shows. It covers the defaults on a new save, saves kept
 * across a restart on the same file, rejection of values written past the encryption, and the
 * reset flag in the private save check.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void FirstLaunchWritesTheDefaultsAndShowsTheMenu()
    {
        Driver.Start();

        Assert.Equal(EGameState.Menu, Driver.State);
        Assert.Equal(1, SavingData.GetData(SavingData.FIRST_RUN));
        Assert.Equal(1, SavingData.GetData(SavingData.SOUND_ENABLE));
        Assert.Equal(1, SavingData.GetData(SavingData.HOPTIC_EFFECT));
        Assert.Equal(0, SavingData.GetData(SavingData.COINS));
        Assert.Equal("1,0,0,0,0,0,0,0,0,0", EncryptedPlayerPrefs.GetString(SavingData.OPEN_SKINS));
        Assert.Equal(0.5f, SavingData.GetFloatData(DebugSettings.SPEED_NORMAL));
        // The world starts with three floors in its private floor list.
        Assert.Equal(3, ((List<Floor>)Driver.Field(WorldManager.Instance, "_floorOnField")).Count);
        // The first background colour is used for both the camera and the menu background.
        Color background = ColorManager.Instance._backgroundColors[0];
        Assert.Equal(background, GameObject.Find("MainCamera").GetComponent<Camera>().backgroundColor);
        Assert.Equal(background, GameObject.Find("MenuBackground").GetComponent<UISprite>().color);
        Assert.Equal("0", GameObject.Find("BestScore").GetComponent<UILabel>().text);
        Assert.Equal("0", GameObject.Find("Coins").GetComponent<UILabel>().text);
        Assert.Equal(11, GameObject.Find("SkinParent").transform.childCount);
        Assert.Contains("buttons: Play Settings", Driver.Run("screen"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ALaterLaunchKeepsTheSavesInsteadOfTheDefaults()
    {
        // Both starts share this one save file.
        string prefs = Driver.NewPrefs();
        Driver.Start(prefs);
        Driver.Run("console AddCoins 30");
        SavingData.SetData(SavingData.FIRST_RUN, 0);

        Driver.Start(prefs);

        Assert.Equal(0, SavingData.GetData(SavingData.FIRST_RUN));
        Assert.Equal(30, SavingData.GetData(SavingData.COINS));
        Assert.Equal("30", GameObject.Find("Coins").GetComponent<UILabel>().text);
    }

    [Fact]
    public void AnEditedSaveReadsAsMissing()
    {
        Driver.Start();
        // A raw value written under the same key is read as no value and no key by the encrypted
        // reader.
        PlayerPrefs.SetInt(SavingData.COINS, 5000);

        Assert.Equal(0, SavingData.GetData(SavingData.COINS));
        Assert.False(EncryptedPlayerPrefs.HasKey(SavingData.COINS));
    }

    [Fact]
    public void TheResetFlagMakesTheSaveCheckWriteTheDefaultsAgain()
    {
        Driver.Start();
        Driver.Run("console AddCoins 30");
        SavingData.SetData(SavingData.FIRST_RUN, 0);

        // Sets the reset flag and calls the private save check by reflection. That restores the
        // defaults for coins and the first-run flag.
        GameController.Instance._resetAllData = true;
        typeof(GameController).GetMethod("CheckSaveData", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Invoke(GameController.Instance, null);

        Assert.Equal(0, SavingData.GetData(SavingData.COINS));
        Assert.Equal(1, SavingData.GetData(SavingData.FIRST_RUN));
    }
}
