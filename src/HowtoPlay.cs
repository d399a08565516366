/*
 * Drives the tutorial as a step counter tied to the game state. NextStep advances a step on tap
 * while in TutorialHelp, and PrepareNextStep shows the next-step button again. After the last
 * step, EndHelp moves to TutorialEnd, so the following tap starts the real game.
 */
using UnityEngine;

public class HowtoPlay : MonoSingleton<HowtoPlay>
{
    [SerializeField]
    GameObject _howtoPlayPanel;

    GameObject _nextStepButton;
    GameObject _frameTutorial;

    [SerializeField]
    UIPanel _scoresPanel;

    [SerializeField]
    float[] _cutValue;


    int _counterHelpSteps;

    [SerializeField]
    int _totalHelpSteps = 5;

    public override void Init()
    {
        base.Init();
        // Relies on child order: child 0 is the next-step button and child 1 is the tutorial
        // frame.
        _nextStepButton = _howtoPlayPanel.transform.GetChild(0).gameObject;
        _frameTutorial = _howtoPlayPanel.transform.GetChild(1).gameObject;
    }

    public void StartHelp()
    {
        _counterHelpSteps = 0;
    }

    public void StartHelpFromHowto()
    {
        _scoresPanel.alpha = 0;
        // Starting at -1 makes the first tap land on step 0, which plays the start sound;
        // StartHelp begins at 0, so its first tap goes to 1 silently.
        _counterHelpSteps = -1;
        SavingData.SetData("FirstRun", 0);
        _howtoPlayPanel.SetActive(true);
        _nextStepButton.SetActive(true);
        _frameTutorial.SetActive(true);
    }

    public void PrepareNextStep()
    {
        MonoSingleton<GameController>.Instance.GameState = EGameState.TutorialHelp;
        // The state is set to TutorialHelp first so that EndHelp's guard passes; the button is
        // then shown again for the closing tap.
        if (_counterHelpSteps == _totalHelpSteps)
        {
            EndHelp();
        }
        _nextStepButton.SetActive(true);
    }

    public void NextStep()
    {
        if (MonoSingleton<GameController>.Instance.GameState == EGameState.TutorialHelp)
        {
            _counterHelpSteps++;
            if (_counterHelpSteps == 0)
            {
                MonoSingleton<SoundController>.Instance.PlayClip((int)ESoundID.Start);
            }
            MonoSingleton<GameController>.Instance.GameState = EGameState.Tutorial;
            _nextStepButton.SetActive(false);
            MonoSingleton<Hero>.Instance.SwitchDirection();
            return;
        }

        if (MonoSingleton<GameController>.Instance.GameState == EGameState.TutorialEnd)
        {
            _howtoPlayPanel.SetActive(false);
            _scoresPanel.alpha = 1;
            MonoSingleton<GameController>.Instance.GameState = EGameState.Game;
            MonoSingleton<Hero>.Instance.SwitchDirection();
            return;
        }
    }

    public float GetCutValue()
    {
        // Index -1, before the first tap, maps to entry 0.
        return _cutValue[_counterHelpSteps >= 0 ? _counterHelpSteps : 0]; // Чтобы избежать out of range
    }
  
    public void EndHelp()
    {
        if (MonoSingleton<GameController>.Instance.GameState != EGameState.TutorialHelp)
            return;

        _frameTutorial.SetActive(false);
        _scoresPanel.alpha = 1;

        MonoSingleton<GameController>.Instance.GameState = EGameState.TutorialEnd;

    }

}
