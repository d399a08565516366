/// <summary>
/// Nine game states, numbered 0 to 8 in declaration order.
/// </summary>
public enum EGameState
{
  Menu,
  Game,
  Help,
  GameOver,
  Ads,
  Tutorial,
  TutorialHelp,
  Pause,
  TutorialEnd
}
