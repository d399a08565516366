/*
 * Tests language choice. On a new start, the phone's system language picks the Russian labels and
 * their font. A manual language set in GameController takes precedence over the system language
 * when it is applied through GUILocalize.
 */
using I2.Loc;
using UnityEngine;
using Xunit;

public class LocalizationTests
{
    [Fact]
    public void ARussianPhoneShowsRussianLabelsInTheOtherFont()
    {
        try
        {
            // The host is reset before the language is set, and the game is started directly
            // rather than through Driver.Start, which would reset the host again.
            EngineHost.Reset();
            EngineHost.SystemLanguage = SystemLanguage.Russian;
            // A new phone process: I2 has not picked its language yet.
            typeof(LocalizationManager).GetField("_currentLanguage", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
            Player.Program.Start(7, Driver.NewPrefs());

            UILabel caption = GameObject.Find("PlayCaption").GetComponent<UILabel>();
            Assert.Equal("Играть", caption.text);
            // Russian labels use a different bitmap font.
            Assert.Equal("CyrillicFont", caption.bitmapFont.name);
            Assert.Equal("Рекорд", GameObject.Find("BestCaption").GetComponent<UILabel>().text);
        }
        finally
        {
            // Restores English for the tests that follow, since the assembly runs tests one at a
            // time.
            LocalizationManager.CurrentLanguage = "English";
        }
    }

    [Fact]
    public void TheManualLanguageWinsOverTheSystemOne()
    {
        Driver.Start();
        try
        {
            GameController.Instance._manualLanguages = true;
            GameController.Instance._currentManualLanguage = EManualLanguage.Russian;

            // Applying the language reads the manual settings first.
            GUILocalize.SetSystemLanguage();

            Assert.Equal("Russian", LocalizationManager.CurrentLanguage);
            Assert.Equal("Играть", ScriptLocalization.Get("PLAY"));
        }
        finally
        {
            LocalizationManager.CurrentLanguage = "English";
        }
    }
}
