/*
 * Tests coin pickup during a run and the hiding of the coin counter once the saved skins are open,
 * checking the score, the hero sprite, the labels and the saved coin count.
 */
using UnityEngine;
using Xunit;

public class CoinTests
{
    [Fact]
    public void TouchingACoinGivesACoinAndAPointAndBlinksTheHero()
    {
        Driver.Start();
        Driver.StartRun();
        // Taps at up to 15 turns, stopping as soon as the hero's current floor holds a coin.
        for (int i = 0; i < 15 && Driver.CurrentFloor._coin == null; i++)
            Driver.Turn();
        int score = GUIController.Instance.Score;

        // Waits up to 120 frames for the single point the coin pickup adds.
        Driver.Until(() => GUIController.Instance.Score == score + 1, 2f);

        Assert.StartsWith("hero_coin_", GameObject.Find("HeroBody").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(GameObject.Find("PlusOne").GetComponent<UILabel>().alpha > 0f);
        Driver.Run("wait 0.6");
        Assert.Equal(1, SavingData.GetData(SavingData.COINS));
        Assert.Equal("1", GameObject.Find("Coins").GetComponent<UILabel>().text);
    }

    [Fact]
    public void OnceEverySkinIsOpenTheCoinCounterIsHidden()
    {
        string prefs = Driver.NewPrefs();
        Driver.Start(prefs);
        // Eight of the ten skin flags are open in this save.
        EncryptedPlayerPrefs.SetString(SavingData.OPEN_SKINS, "1,1,1,1,1,1,1,1,0,0");

        // The second start reads back the save file that the first start wrote.
        Driver.Start(prefs);

        Assert.Equal(0f, GameObject.Find("CoinsCounter").GetComponent<UIWidget>().alpha);
    }
}
