/// <summary>
/// Volume factors of the two decks: the crossfader's multipliers and the players' own volumes.
/// </summary>
public static class swop {
    public static float multiLeft = 1f;
    public static float multiRight = 1f;
    public static float volumeLeft = 1f;
    public static float volumeRight = 1f;
}
