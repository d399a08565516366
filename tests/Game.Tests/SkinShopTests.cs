/*
 * Covers unlocking skins: buying a random locked skin with coins, and unlocking special skins
 * through a dialog or a direct page open. OPEN_SKINS is a comma-separated list of flags indexed by
 * skin number, where "1" means open, and CURRENT_SKIN holds the chosen index.
 */
using UnityEngine;
using Xunit;

public class SkinShopTests
{
    [Fact]
    public void ANewSkinCostsItsPriceOpensARandomLockedSkinAndDressesTheHero()
    {
        Driver.Start();
        // 100 coins is exactly the price, since the balance ends at 0.
        Driver.Run("console AddCoins 100");
        Driver.GameOver();

        Driver.Click("NewSkinGet");
        Driver.Run("wait 2");

        Assert.Equal(0, Driver.Coins);
        string[] open = EncryptedPlayerPrefs.GetString(SavingData.OPEN_SKINS).Split(',');
        int skin = SavingData.GetData(SavingData.CURRENT_SKIN);
        // Two flags are open: the starting skin and the one just bought.
        Assert.Equal(2, System.Array.FindAll(open, flag => flag == "1").Length);
        Assert.Equal("1", open[skin]);
        // Sprite and carousel names use the index padded to two digits, so skin 3 gives hero_03
        // and 03.
        Assert.Equal("hero_" + skin.ToString("00"), GameObject.Find("HeroBody").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(skin.ToString("00"), GameObject.Find("SkinParent").GetComponent<UICenterOnChild>().centeredObject.name);
        Assert.True(Driver.Visible("NewSkinUnlocked"));
    }

    [Fact]
    public void ASpecialSkinOpensItsPageThroughTheDialogOrTheUrlAndUnlocks()
    {
        Driver.Start();
        // Each -200 drag moves the carousel one item, so -1600 reaches index 8, the first special
        // skin.
        Driver.Run("drag -1600");
        string output = Driver.Output(() =>
        {
            Driver.Click("SpecialButton");
            Driver.Run("dialog yes");
            Driver.Run("wait 2");
        });
        Assert.Contains("[dialog] Open Facebook", output);
        Assert.Contains("[url] opened fb://facewebmodal/f?href=EMPTY_URL", output);
        Assert.Equal(1, SavingData.GetData("SpecialSkin8"));
        Transform item = GameObject.Find("SkinParent").transform.GetChild(8);
        // Carousel item 8 uses skin_09, so these sprite names are one higher than the index.
        Assert.Equal("skin_09", item.GetChild(0).GetComponent<UISprite>().spriteName);
        Assert.False(item.GetChild(1).gameObject.activeSelf);
        Assert.True(Driver.Visible("Play"));

        // One more item reaches special skin 9. It opens its page directly, with no dialog.
        Driver.Run("drag -200");
        output = Driver.Output(() =>
        {
            Driver.Click("SpecialButton");
            Driver.Run("wait 0.5");
        });
        Assert.Contains("[url] opened https://example.com/developer", output);
        Assert.Equal(1, SavingData.GetData("SpecialSkin9"));
    }
}
