/// <summary>
/// The coins of a bet game: the same balance as MemoryScore, and a flag that the race is a bet.
/// </summary>
public class BetScore : MemoryScore
{
    public static bool isBetGame;
}
