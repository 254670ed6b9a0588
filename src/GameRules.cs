/// <summary>
/// The two modes: two people take turns, or one plays the computer.
/// </summary>
public enum GameRules
{
    TwoPlayers,
    AgainstComputer
}
