/*
 * Tests the game-over screen, the order of its offers, and the ad calls around continues. A game
 * over is reached by starting a run and never tapping. Offers are read by showing and hiding the
 * menu directly and checking which panels are fully opaque. Ad activity is read from the console
 * text that Driver.Output captures.
 */
using UnityEngine;
using Xunit;

public class GameOverTests
{
    [Fact]
    public void GameOverShowsAnOfferTheSkinProgressAndTheButtonsAfterTheirDelayAndContinueHidesItAll()
    {
        Driver.Start();
        // Ends a run without tapping and waits for the menu state.
        Driver.GameOver();

        Assert.True(Driver.Visible("SpinnerFirstSpin"));
        Assert.Equal("0/100", GameObject.Find("GameOverSkinProgressLabel").GetComponent<UILabel>().text);
        // Continue is not visible at first and shows only after its delay.
        Assert.False(Driver.Visible("Continue"));
        Driver.Run("wait 3");
        Driver.Click("Continue");
        Driver.Run("wait 1");

        Assert.Equal(0f, GameObject.Find("GameOver").GetComponent<UIPanel>().alpha);
        Assert.Equal(0f, GameObject.Find("SpinnerPanel").GetComponent<UIPanel>().alpha);
        Assert.True(Driver.Visible("Play"));
    }

    /// <summary>
    /// Shows the menu, waits half a second, and joins the names of every panel above 0.99 alpha
    /// with commas. It returns null when none is shown. Hiding the menu afterwards leaves the next
    /// call starting from a closed screen.
    /// </summary>
    static string Offer()
    {
        GUIGameOver.Instance.ShowMenu();
        Driver.Run("wait 0.5");
        string shown = null;
        foreach (string panel in new[] { "NewSkinPanel", "GiftPanel", "ShareRewardPanel", "SharePanel", "FacebookRewardPanel", "SpinnerPanel", "VideoPanel" })
        {
            if (GameObject.Find(panel).GetComponent<UIPanel>().alpha > 0.99f)
                shown = shown == null ? panel : shown + "," + panel;
        }
        GUIGameOver.Instance.HideMenu();
        Driver.Run("wait 0.5");
        return shown;
    }

    [Fact]
    public void TheOfferFollowsTheCountersAndPeriods()
    {
        Driver.Start();
        SavingData.SetData(SavingData.FIRST_RUN, 0);
        GUIGameOver gameOver = GUIGameOver.Instance;

        // The tenth and eleventh game overs show the rating and the Facebook connect prompts in the offer's place.
        string[] expected = { "SpinnerPanel", "VideoPanel", "SpinnerPanel", "VideoPanel", "GiftPanel", "FacebookRewardPanel",
            "SpinnerPanel", "VideoPanel", "SpinnerPanel", null, null, "GiftPanel", "SharePanel", "FacebookRewardPanel" };
        foreach (string offer in expected)
            Assert.Equal(offer, Offer());
        // With 100 coins, the next offer becomes a new skin.
        Driver.Run("console AddCoins 100");
        Assert.Equal("NewSkinPanel", Offer());

        Driver.Run("console AddCoins -100");
        // With Facebook switched off, even a reward counter forced to 10 gives no Facebook offer.
        FacebookController.Instance.SetStateFacebookSystem(false);
        Driver.SetField(gameOver, "_facebookRewardCounter", 10);
        Assert.NotEqual("FacebookRewardPanel", Offer());
        FacebookController.Instance.SetStateFacebookSystem(true);
        // An already connected account also gives no Facebook offer, even with the gift counter at
        // 0 and the reward counter at 10.
        SavingData.SetData(SavingData.FACEBOOK_CONNECT, 1);
        Driver.SetField(gameOver, "_giftCounter", 0);
        Driver.SetField(gameOver, "_facebookRewardCounter", 10);
        Assert.NotEqual("FacebookRewardPanel", Offer());
    }

    [Fact]
    public void AdsReloadBannersAfterTheFirstContinueAndShowInterstitialsAndThePromoOnTheirPeriods()
    {
        Driver.Start();
        string output = Driver.Output(() =>
        {
            // Four game overs, each closed with Continue.
            for (int i = 0; i < 4; i++)
            {
                Driver.GameOver();
                Driver.Run("wait 1");
                Driver.Click("Continue");
                Driver.Run("wait 1.5");
            }
            Driver.Run("console MediationTest");
        });

        // Carriage returns are dropped so that the removal and the immediate reshow match on
        // either line ending.
        Assert.Contains("[ads] banner removed\n[ads] banner shown", output.Replace("\r", ""));
        // Exactly one interstitial appears over the four runs.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "interstitial shown"));
        Assert.Contains("[promo] square shown", output);
        Assert.Contains("[promo] square removed", output);
        Assert.Contains("[ads] mediation test suite shown", output);
    }
}
