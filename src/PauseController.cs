/*
 * Pauses play by setting Time.timeScale to 0 and showing a panel when the focus callback fires
 * during play; OnUnpause restores the Game state, hides the panel and restores the saved scale.
 */
using UnityEngine;

public class PauseController : MonoSingleton<PauseController>
{
    [SerializeField]
    GameObject _pausePanel;

    float _timeScale;

    public override void Init()
    {
        base.Init();
        // Captured once, so OnUnpause returns to the scale that was current at Init, not the one
        // in effect at pause time.
        _timeScale = Time.timeScale;        
    }

    void OnApplicationFocus(bool hasFocus)
    {
        // The pause only happens from the Game state, so focus events in menus or the tutorial
        // change nothing.
        if(MonoSingleton<GameController>.Instance.GameState == EGameState.Game)
        {
            if(hasFocus)
            {                
                MonoSingleton<GameController>.Instance.GameState = EGameState.Pause;
                _pausePanel.SetActive(true);
                Time.timeScale = 0;
            }
        }
    }

	public void OnUnpause()
	{
		MonoSingleton<GameController>.Instance.GameState = EGameState.Game;
        _pausePanel.SetActive(false);
        Time.timeScale = _timeScale;
	}
}
