/*
 * Maps clicks and the Space key to game actions, checking GameController's state on every frame.
 */
using UnityEngine;

public class InputController : MonoSingleton<InputController> 
{	

	public override void Init ()
	{
		base.Init();
	}	

	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			// A click switches direction only during play; in the tutorial, only Space starts the
			// run.
			if(MonoSingleton<GameController>.Instance.GameState == EGameState.Game)
			{
				MonoSingleton<Hero>.Instance.SwitchDirection();				
			}			
		}

		if(Input.GetKeyDown(KeyCode.Space))
		{
			if(MonoSingleton<GameController>.Instance.GameState == EGameState.Tutorial)
			{
                MonoSingleton<GUIController>.Instance.OnRunGameButton();
			}
			else if(MonoSingleton<GameController>.Instance.GameState == EGameState.Game)	
			{
				MonoSingleton<Hero>.Instance.SwitchDirection();				
			}			
		}
	}
}
