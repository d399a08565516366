/*
 * Runs the game-over reward paths end to end through Driver: video reward, spinner, gift, share
 * and the connect prompt. Each test starts a fresh game, often forces an offer by writing a
 * private field through Driver.SetField, reaches game over, clicks buttons by object name and
 * advances time with "wait" commands before reading Driver.Coins. Coins add up within a test, so
 * each expected total is the running sum of the payouts so far. Paid measures a single payout as
 * the coin difference around one action.
 */
using System;
using UnityEngine;
using Xunit;

public class RewardTests
{
    [Fact]
    public void AWatchedVideoPaysAndAnUnfinishedOneShowsNoResultAndTheButtonAgain()
    {
        Driver.Start();
        // Written before GameOver, so the game-over screen is reached with the video reward type
        // already switched on.
        Driver.SetField(GUIGameOver.Instance, "_videoRewardType", true);
        Driver.GameOver();
        Driver.Click("VideoWatch");
        Driver.Run("wait 2");
        Assert.Equal(50, Driver.Coins);

        // The variable makes the next video report as unfinished. The finally clears it even if
        // the click throws, so later clicks and other tests get completed videos.
        Environment.SetEnvironmentVariable("ADS_VIDEO_INCOMPLETE", "1");
        try
        {
            Driver.Click("VideoRewatch");
        }
        finally
        {
            Environment.SetEnvironmentVariable("ADS_VIDEO_INCOMPLETE", null);
        }
        Driver.Run("wait 1");
        Assert.True(Driver.Visible("VideoNoResult"));
        Driver.Click("VideoWatch");
        Driver.Run("wait 2");
        // 90 is the first payout of 50 plus a second of 40, so the rewatch pays less than the
        // first video.
        Assert.Equal(90, Driver.Coins);
    }

    [Fact]
    public void TheSpinnerPaysTheSectorItStopsOnAndOffersARespin()
    {
        Driver.Start();
        Driver.GameOver();

        Driver.Click("SpinnerFirstSpin");
        Driver.Run("wait 12");

        // The spinner's resting z angle picks one of twelve 30-degree sectors, and 11 minus that
        // index gives the SectorPrice label number. For example, 95 degrees gives 95 / 30 = 3 and
        // SectorPrice8. The integer cast comes before the division.
        int paid = int.Parse(GameObject.Find("SpinnerAfterPrice").GetComponent<UILabel>().text);
        float angle = ((Transform)Driver.Field(SpinnerVideoReward.Instance, "_spinnerTransform")).rotation.eulerAngles.z;
        Assert.Equal(GameObject.Find("SectorPrice" + (11 - (int)angle / 30)).GetComponent<UILabel>().text, paid.ToString());
        Assert.Equal(paid, Driver.Coins);
        Assert.True(Driver.Visible("SpinnerRespin"));
        // SPINNER_IS_USE holds 1 once the spin has been taken.
        Assert.Equal(1, SavingData.GetData(SavingData.SPINNER_IS_USE));
    }

    [Fact]
    public void TheGiftPaysFreeCoinsAndMoreThroughAVideo()
    {
        Driver.Start();
        // The gift counter is preset before GameOver so that this game over shows the gift offer.
        Driver.SetField(GUIGameOver.Instance, "_giftCounter", 4);
        Driver.GameOver();

        Driver.Click("GiftGet");
        Driver.Run("wait 2");
        Assert.Equal(50, Driver.Coins);
        Driver.Click("GiftVideo");
        Driver.Run("wait 2");
        // The same 50 then 40 pattern as the video: the free gift pays 50 and the video add-on
        // pays 40.
        Assert.Equal(90, Driver.Coins);
    }

    [Fact]
    public void SharingShowsTheNativeShareAndSharingForCoinsPays()
    {
        Driver.Start();
        // The share counter is preset before GameOver so that this game over offers sharing.
        Driver.SetField(GUIGameOver.Instance, "_shareCounter", 9);
        Driver.GameOver();
        string shared = Driver.Output(() =>
        {
            Driver.Click("Share");
            Driver.Run("wait 1.5");
        });
        // The score is 0 because no run was played. The share output carries that text and a
        // 512x512 image.
        Assert.Contains("[share] TURN: \"My best score is 0! EMPTY_URL\" with image 512x512", shared);
        Driver.Click("ShareClose");
        Driver.Run("wait 1");
        Assert.True(Driver.Visible("Share"));

        // ShowMenu opens the share-for-coins menu directly rather than waiting for an offer.
        ShareReward.Instance.ShowMenu();
        Driver.Click("ShareForCoins");
        Driver.Click("ShareClose");
        Driver.Run("wait 2.5");
        // The plain share paid nothing, so the whole 40 comes from sharing for coins.
        Assert.Equal(40, Driver.Coins);
    }

    /// <summary>
    /// A payout at its floor stays there: video 20, gift 10, share 5.
    /// </summary>
    [Fact]
    public void PayoutsStayAtTheirFloor()
    {
        Driver.Start();
        Driver.GameOver();
        // The floors are written after GameOver. The loop then claims each reward twice, so a
        // second claim must not drop below the floor.
        Driver.SetField(VideoReward.Instance, "_videoRewardValue", 20);
        Driver.SetField(GiftController.Instance, "_giftRewardValue", 10);
        Driver.SetField(ShareReward.Instance, "_shareRewardValue", 5);
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(20, Paid(() => { VideoReward.Instance.ShowMenu(); Driver.Click("VideoWatch"); }));
            Assert.Equal(10, Paid(() => { GiftController.Instance.ShowMenu(); Driver.Click("GiftGet"); }));
            Assert.Equal(5, Paid(() => { ShareReward.Instance.ShowMenu(); Driver.Click("ShareForCoins"); Driver.Click("ShareClose"); }));
        }
    }

    /// <summary>
    /// The three-second wait covers the reward sequences in this file before the coins are read
    /// again.
    /// </summary>
    static int Paid(Action reward)
    {
        int before = Driver.Coins;
        reward();
        Driver.Run("wait 3");
        return Driver.Coins - before;
    }

    [Fact]
    public void ConnectingFacebookPaysAHundredAndEndsThePrompt()
    {
        Driver.Start();
        // A counter of 1 before GameOver makes this game over show the connect prompt.
        SavingData.SetData(SavingData.FACEBOOK_COUNTER, 1);
        Driver.GameOver();

        Driver.Click("FacebookConnect");
        // Answering the dialog prints nothing.
        Assert.Equal("", Driver.Run("dialog yes"));
        Driver.Run("wait 2");

        Assert.Equal(100, Driver.Coins);
        Assert.Equal(1, SavingData.GetData(SavingData.FACEBOOK_CONNECT));
        // The counter is put back to 1, yet the check now returns false because FACEBOOK_CONNECT
        // is stored as 1.
        SavingData.SetData(SavingData.FACEBOOK_COUNTER, 1);
        Assert.False(FacobookConnect.Instance.CheckFBConnect());
    }
}
