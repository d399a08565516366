/*
 * Covers the tutorial, on a first run and when restarted from the settings. On a first run the
 * hero halts in TutorialHelp before each turn and moves on only after Next, until the state
 * becomes Game.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
    [Fact]
    public void TheFirstRunStopsBeforeEachTurnUntilNextAndThenGoesOnAsAGame()
    {
        Driver.Start();
        Driver.Run("click Play");
        Driver.Until(() => Driver.State == EGameState.TutorialHelp);
        int steps = 0;
        // steps counts Next clicks. The cap of 10 stops the loop if the state never reaches Game,
        // and exactly 7 stops are expected.
        while (Driver.State != EGameState.Game && steps++ < 10)
        {
            Vector3 stopped = Hero.Instance.transform.position;
            Driver.Run("wait 0.5");
            // While the tutorial waits, the hero must not move.
            Assert.Equal(stopped, Hero.Instance.transform.position);
            Driver.Run("click Next");
            Driver.Until(() => Driver.State != EGameState.Tutorial);
        }

        Assert.Equal(EGameState.Game, Driver.State);
        Assert.Equal(7, steps);
        Assert.Equal(0, SavingData.GetData(SavingData.FIRST_RUN));
        // The panel converts to bool through Unity's rule, so a missing or destroyed panel passes.
        Assert.False(GameObject.Find("HowToPlayPanel"));
        Assert.Equal(1f, GameObject.Find("Scores").GetComponent<UIPanel>().alpha);
    }

    [Fact]
    public void HowToPlayInTheSettingsStartsTheTutorialAgain()
    {
        Driver.Start();
        // With FIRST_RUN 0 the tutorial would not start on its own, so only HowToPlay can start
        // it.
        SavingData.SetData(SavingData.FIRST_RUN, 0);
        Driver.Run("click Settings");

        Driver.Run("click HowToPlay");
        Driver.Run("wait 1");

        Assert.Equal(EGameState.TutorialHelp, Driver.State);
        // The screen dump must list a Next button, which shows the tutorial is waiting.
        Assert.Contains("buttons: Next", Driver.Run("screen"));
    }
}
