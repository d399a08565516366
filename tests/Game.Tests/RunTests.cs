/*
 * Drives whole runs. StartRun begins a run, Turn performs one turn and Until steps the game until
 * a condition holds. The tests cover scoring, saving the best score with its leaderboard report,
 * continuing to a new road, falling past a floor's end, cutting the hero below its minimum height,
 * and pausing when focus returns. EngineHost.Exceptions is checked at the end to catch errors
 * raised during play.
 */
using UnityEngine;
using Xunit;

public class RunTests
{
    [Fact]
    public void ARunTurnsScoresEndsAndContinuesToANewRoad()
    {
        Driver.Start();
        Driver.StartRun();
        Driver.Turn();
        Driver.Turn();
        // Two turns give a score of 2, one point per turn.
        Assert.Equal(2, GUIController.Instance.Score);

        // Output is captured across both waits so the leaderboard line printed during game over is
        // caught. Game over and the return to the menu both happen without input.
        string output = Driver.Output(() =>
        {
            Driver.Until(() => Driver.State == EGameState.GameOver);
            Driver.Until(() => Driver.State == EGameState.Menu);
        });
        Assert.Equal(2, SavingData.GetData(SavingData.BEST_SCORE));
        Assert.Contains("[leaderboard] " + URLS.Instance.GOOPLEPLAY_LEADERBOARD_TEST + " received 2", output);

        Driver.Click("Continue");
        Driver.Run("wait 1");
        Assert.Equal(1f, GameObject.Find("Menu").GetComponent<UIPanel>().alpha);
        // After Continue, the new road's current floor starts at the origin.
        Assert.Equal(Vector3.zero, WorldManager.Instance.GetCurrentFloor(0).FloorTransform.position);

        // The second run scores 3, which beats the saved best of 2, so NewBest must appear within
        // one second.
        Driver.StartRun();
        Driver.Turn();
        Driver.Turn();
        Driver.Turn();
        Driver.Until(() => Driver.State == EGameState.Menu);
        Driver.Click("Continue");
        Driver.Run("wait 1");
        Driver.Until(() => Driver.Visible("NewBest"), 1f);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheHeroLeavesTheRoadOnlyPastTheFloorsEnd()
    {
        Driver.Start();
        Driver.StartRun();
        Floor floor = Driver.CurrentFloor;
        // The floor's end is its base y plus Length times 0.1. For example, y 0 and Length 50 give
        // 5.
        float end = floor.FloorTransform.position.y + floor.Length * 0.1f;
        Transform hero = Hero.Instance.transform;

        Driver.Until(() => Driver.State != EGameState.Game);

        Assert.Equal(EGameState.GameOver, Driver.State);
        // The half-unit offset means the run may end only once the hero is clearly past the end.
        Assert.True(hero.position.y - 0.5f > end, "the run ended before the hero left the floor");
    }

    [Fact]
    public void CuttingTheHeroBelowItsMinimumEndsTheRun()
    {
        Driver.Start();
        Driver.StartRun();
        // After this partial turn the run goes on and the hero height is still 2.
        Driver.Turn(0.85f);
        Assert.Equal(EGameState.Game, Driver.State);
        Assert.Equal(2, Hero.Instance.HeroHeight);
        Driver.Turn();

        // This short turn cuts the height to 1, and the run must then end within one second.
        Driver.Turn(0.17f);

        Assert.Equal(1, Hero.Instance.HeroHeight);
        Driver.Until(() => Driver.State == EGameState.GameOver, 1f);
    }

    [Fact]
    public void RegainedFocusPausesARunUntilUnpause()
    {
        Driver.Start();
        Driver.StartRun();

        // Simulates the window regaining focus during a run.
        Driver.Run("focus true");
        Vector3 position = Hero.Instance.transform.position;
        Driver.Run("wait 1");

        Assert.Equal(EGameState.Pause, Driver.State);
        Assert.True(GameObject.Find("PausePanel").activeInHierarchy);
        // The hero must not move during the one-second wait while paused.
        Assert.Equal(position, Hero.Instance.transform.position);
        Driver.Run("click Unpause");
        Assert.Equal(EGameState.Game, Driver.State);
        // Unpausing must restore the time scale as well as the state.
        Assert.Equal(1f, Time.timeScale);
    }
}
