/*
 * Tests the rating prompt: when it comes up over the game count, how star choices change the saved
 * game count, and how the rating page opens.
 */
using UnityEngine;
using Xunit;

public class RatingTests
{
    static void RatingPrompt()
    {
        // A saved count of 1 makes the next game over show the prompt in place of Continue.
        SavingData.SetData(SavingData.RATE_GAMES, 1);
        Driver.GameOver();
        Driver.Run("wait 3");
        Assert.True(Driver.Visible("RateNotNow"));
        Assert.False(Driver.Visible("Continue"));
    }

    [Fact]
    public void FewStarsCloseManyThankAndSubmitOpensTheRatingPage()
    {
        Driver.Start();
        RatingPrompt();
        Driver.Run("click 2Star");
        Driver.Run("wait 1.5");
        // Two stars close the prompt and save 130.
        Assert.Equal(130, SavingData.GetData(SavingData.RATE_GAMES));
        Assert.Equal(0f, GameObject.Find("RatePanel").GetComponent<UIPanel>().alpha);

        RatingPrompt();
        Driver.Run("click 4Star");
        Assert.True(Driver.Visible("RateThanks"));
        string output = Driver.Output(() => Driver.Click("RateSubmit"));
        Assert.Contains("[store] opened rating page", output);
        // Submitting after four stars opens the rating page and saves 200.
        Assert.Equal(200, SavingData.GetData(SavingData.RATE_GAMES));
        Driver.Run("wait 1");
        Assert.True(Driver.Visible("Play"));
    }

    [Fact]
    public void ThePromptComesOnTheTenthRunThenEverySixty()
    {
        Driver.Start();
        int[] prompts = { 10, 70, 130 };
        int run = 0;
        foreach (int expected in prompts)
        {
            // Counts calls until CheckRateApp returns true. The running totals must be 10, 70 and
            // 130.
            do
                run++;
            while (!RateApp.Instance.CheckRateApp());
            Assert.Equal(expected, run);
        }
    }
}
