/// <summary>
/// Named clip numbers of SoundController; other clips are played by their plain number.
/// </summary>
public enum ESoundID
{
    Start = 9,
    TapCup = 12
}
