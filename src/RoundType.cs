/*
 * Names the round types that RoundData.roundType holds as an int. Singleplayer, 0, is the cat-count
 * round: KillCats takes lives, the Timer hides, and no stars are made.
 */
public static class RoundType
{
    public const int Singleplayer = 0;
}
