/*
 * Checks what the skin carousel shows for open, locked and special skins, and what Play does with
 * an open skin or the random entry. Alpha reads a named widget's alpha, where 1 means shown and 0
 * hidden.
 */
using UnityEngine;
using Xunit;

public class SkinTests
{
    static float Alpha(string name)
    {
        return GameObject.Find(name).GetComponent<UIRect>().alpha;
    }

    [Fact]
    public void TheCarouselShowsPlayForAnOpenSkinTheLockForALockedOneAndTheButtonForASpecialOne()
    {
        Driver.Start();

        // One item along is locked, and its progress starts at 0/100.
        Driver.Run("drag -200");
        Assert.Equal(1f, Alpha("Lock"));
        Assert.Equal(0f, Alpha("Play"));
        Assert.Equal("0/100", GameObject.Find("SkinProgressLabel").GetComponent<UILabel>().text);

        Driver.Run("drag -1400");
        Assert.Equal(1f, Alpha("SpecialButton"));
        Assert.Equal("Like us", GameObject.Find("SpecialLabel").GetComponent<UILabel>().text);

        // Dragging back by the full 1600 returns to index 0, which is open.
        Driver.Run("drag 1600");
        Assert.Equal(1f, Alpha("Play"));
        Assert.Equal(0f, Alpha("Lock"));
    }

    [Fact]
    public void PlayWithAnOpenSkinOrTheRandomOneDressesTheHeroAndSavesTheChoice()
    {
        string prefs = Driver.NewPrefs();
        Driver.Start(prefs);
        // Three skins are marked open, and FIRST_RUN 0 makes Play start a normal run. The second
        // Start with the same prefs loads both.
        EncryptedPlayerPrefs.SetString(SavingData.OPEN_SKINS, "1,1,1,0,0,0,0,0,0,0");
        SavingData.SetData(SavingData.FIRST_RUN, 0);
        Driver.Start(prefs);
        SpriteRenderer body = GameObject.Find("HeroBody").GetComponent<SpriteRenderer>();

        // Two items along is index 2, which gives hero_02.
        Driver.Run("drag -400");
        Driver.Run("click Play");
        Assert.Equal("hero_02", body.sprite.name);
        Assert.Equal(2, SavingData.GetData(SavingData.CURRENT_SKIN));

        Driver.Until(() => Driver.State == EGameState.Menu, 10f);
        Driver.Click("Continue");
        Driver.Run("drag -1600");
        Assert.Equal(1f, Alpha("RandomSkinLabel"));
        Driver.Run("click Play");
        // The random entry saves index 10, while the hero wears one of the three open skins.
        Assert.Equal(10, SavingData.GetData(SavingData.CURRENT_SKIN));
        Assert.Contains(body.sprite.name, new[] { "hero_00", "hero_01", "hero_02" });
    }
}
