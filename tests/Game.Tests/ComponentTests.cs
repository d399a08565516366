/*
 * Exercises single components one at a time: the cross-promo panel, haptics, native phone calls,
 * counters, interface and world effects, and the safe value types. Each test starts the game
 * through Driver and then either calls instances directly or sends console, wait, click and key
 * lines. It reads results from scene objects, saved data, EngineHost counters, or the console text
 * that Driver.Output captures.
 */
using UnityEngine;
using Xunit;

public class ComponentTests
{
    [Fact]
    public void TheCrossPromoPanelPlaysItsGatesAndSoundsAndItsButtonOpensTheOtherGame()
    {
        Driver.Start();
        Driver.GameOver();
        int sounds = EngineHost.SoundsPlayed;
        Driver.Run("console ShowHopAds");
        Driver.Run("wait 1");

        // Opening the panel and waiting one second must play at least four sounds.
        Assert.True(EngineHost.SoundsPlayed >= sounds + 4);
        Assert.Equal(Vector3.zero, GameObject.Find("Gate0").transform.localPosition);
        // Output swaps the console writer only while the click runs, so the text holds just the
        // click's lines.
        string output = Driver.Output(() => Driver.Click("OpenHop"));
        Assert.Contains("[store] opened store page of app EMPTY_URL", output);
        Driver.Run("wait 1");
        Assert.Null(GameObject.Find("HopPanel"));
    }

    [Fact]
    public void ButtonsGiveHapticFeedbackOnlyWhenTheSettingIsOn()
    {
        Driver.Start();
        Assert.Contains("[haptic] ImpactLight", Driver.Output(() => Driver.Click("Leaderboard")));
        SavingData.SetData(SavingData.HOPTIC_EFFECT, 0);
        // With the haptic setting saved as 0, the same click prints no haptic line.
        Assert.DoesNotContain("[haptic]", Driver.Output(() => Driver.Click("Leaderboard")));
        // A direct trigger still prints its haptic line even though the setting is off.
        Assert.Contains("[haptic] Warning", Driver.Output(() => Driver.Run("gui Trigger Warning")));
    }

    [Fact]
    public void NativeCallsReachThePhone()
    {
        Driver.Start();
        string output = Driver.Output(() =>
        {
            NativeAndroid.Instance.ShareMedia(false);
            NativeAndroid.Instance.RateApp();
            NativeAndroid.Instance.OpenOtherApps();
            NativeAndroid.Instance.OpenMessage("RESTORE_PURSHASE_NO_EFFECT");
            NativeIOS.Instance.ShareMedia(true);
            NativeIOS.Instance.RateApp();
            NativeIOS.Instance.OpenOtherApps();
            NativeIOS.Instance.RequestOpenFacebook(null);
            // Answers no to the dialog that RequestOpenFacebook raised, before the second Facebook
            // call opens its web address.
            Driver.Run("dialog no");
            NativeIOS.Instance.OpenFacebook("fb://page", "https://example.com/page");
        });

        Assert.Contains("[share] TURN: \"I unlocked a new skin!\" with image 512x512", output);
        Assert.Contains("[store] opened rating page EMPTY_URL", output);
        Assert.Contains("[url] opened EMPTY_URL", output);
        Assert.Contains("Nothing to restore", output);
        Assert.Contains("[share] \"My best score is 0! EMPTY_URL\" with image 512x512", output);
        Assert.Contains("[store] opened rating page of app EMPTY", output);
        Assert.Contains("[dialog] Open Facebook", output);
        Assert.Contains("[url] opened https://example.com/page", output);
    }

    [Fact]
    public void ACounterLeftWithoutAKeyShowsItsSetFormat()
    {
        Driver.Start();
        // Builds a counter on a bare object with no key. The set format "{0}/{1}" filled with 3
        // and 5 gives "3/5".
        GameObject go = new GameObject("Counter");
        go.AddComponent<UILabel>();
        GUICounter counter = go.AddComponent<GUICounter>();
        counter.SetFormat = "{0}/{1}";
        counter.SetText(3, 5);
        Assert.Equal("3/5", go.GetComponent<UILabel>().text);
    }

    [Fact]
    public void InterfaceEffectsStarsFlickerComboMarksAndTheFpsLabel()
    {
        Driver.Start();
        Stars.Instance.Tween(Vector3.zero);
        Assert.True(GameObject.Find("Stars").activeSelf);
        Driver.Run("wait 0.6");
        Assert.Null(GameObject.Find("Stars"));
        Assert.Equal("tap_cup", EngineHost.LastSound);

        // Takes the first child of the ninth skin slot. Its colour must change within a quarter
        // second.
        UISprite special = GameObject.Find("SkinParent").transform.GetChild(8).GetChild(0).GetComponent<UISprite>();
        Color before = special.color;
        Driver.Run("wait 0.25");
        Assert.NotEqual(before, special.color);

        GUIComboSystem.Instance.ShowCombo();
        // Marks check 2. After half a second its sprite is "PointC" and check 0 is fully shown.
        GUIComboSystem.Instance.Check(2);
        Driver.Run("wait 0.5");
        Assert.Equal("PointC", GameObject.Find("Check2").GetComponent<UISprite>().spriteName);
        Assert.Equal(1f, GameObject.Find("Check0").GetComponent<UISprite>().alpha);
        GUIComboSystem.Instance.HideCombo();
        // Hiding the combo fades the checks to alpha 0 within half a second.
        Driver.Run("wait 0.5");
        Assert.Equal(0f, GameObject.Find("Check0").GetComponent<UISprite>().alpha);

        // Five Settings taps open the debug panel, and the fps label then shows its reading.
        for (int i = 0; i < 5; i++)
            Driver.Run("click Settings");
        Assert.Contains(" fps (", GameObject.Find("Fps").GetComponent<UILabel>().text);
    }

    [Fact]
    public void WorldEffectsBlinkColourTilesSkinsAndTheDemoControllers()
    {
        Driver.Start();
        GameObject start = GameObject.Find("HeroStart");
        MeshRenderer renderer = start.GetComponent<MeshRenderer>();
        bool shown = renderer.enabled;
        Driver.Run("wait 0.1");
        // The start marker's renderer must toggle within a tenth of a second; StopBlink then
        // leaves it enabled.
        Assert.NotEqual(shown, renderer.enabled);
        start.GetComponent<Blink>().StopBlink();
        Assert.True(renderer.enabled);

        start.GetComponent<ColorizeObject>().StartColorCoroutine(1);
        Driver.Run("wait 0.25");
        // Colour coroutine 1 sets the sprite to the flicker colour with index 1.
        Assert.Equal(ColorManager.Instance._flicker[1], start.GetComponent<tk2dSprite>().color);

        SpriteRenderer body = GameObject.Find("HeroBody").GetComponent<SpriteRenderer>();
        // After two resets the saved skin is 1 and the body shows "hero_01".
        HeroSkinManager.Instance.Reset();
        HeroSkinManager.Instance.Reset();
        Assert.Equal(1, SavingData.GetData(SavingData.CURRENT_SKIN));
        Assert.Equal("hero_01", body.sprite.name);
        // Key A briefly swaps to another "hero_" sprite, and within half a second the body is back
        // to "hero_00".
        Driver.Run("key A");
        Assert.StartsWith("hero_", body.sprite.name);
        Driver.Run("wait 0.5");
        Assert.Equal("hero_00", body.sprite.name);

        MonoSingleton<BackgroundManager>.Instance.EnableBackground(true);
        Driver.StartRun();
        // The backdrop is enabled and the camera rig moved to x = 6. The backdrop must then sit at
        // x = 5.75, to three decimals.
        GameObject.Find("CameraRig").transform.position = new Vector3(6f, 0f, 0f);
        Driver.Run("wait 0.05");
        Assert.Equal(5.75f, GameObject.Find("Backdrop").transform.position.x, 3);

        GameObject demo = GameObject.Find("Tk2dDemo");
        // Demo controller messages are sent by name. Spinning for one second turns it past 3
        // degrees.
        demo.SendMessage("SpinLeft");
        Driver.Run("wait 1");
        Assert.True(demo.transform.eulerAngles.y > 3f);
        demo.SendMessage("Reload");
        Driver.Run("wait 0.1");
        Assert.Equal(EGameState.Menu, Driver.State);
        // Reload returns to the menu and builds a new demo object, so Find returns a different
        // instance.
        Assert.True(GameObject.Find("Tk2dDemo") != demo);
    }

    [Fact]
    public void SafeValuesAddAndSubtract()
    {
        // No game start is needed here. 120 + 30 gives 150, 120 - 30 gives 90, and 0.5 + 0.25
        // gives 0.75.
        EncryptedVariables.SafeInt coins = new EncryptedVariables.SafeInt(120);
        Assert.Equal(150, (coins + new EncryptedVariables.SafeInt(30)).GetValue());
        Assert.Equal(90, (coins - new EncryptedVariables.SafeInt(30)).GetValue());
        EncryptedVariables.SafeFloat speed = new EncryptedVariables.SafeFloat(0.5f);
        Assert.Equal(0.75f, (speed + new EncryptedVariables.SafeFloat(0.25f)).GetValue(), 3);
    }
}
