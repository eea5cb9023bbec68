/// <summary>
/// What lasts from one scene to the next.
/// </summary>
public static class PersistentData
{
    /// <summary>
    /// The opponent's player id in a multiplayer run; null in a single-player run.
    /// </summary>
    public static string Opponent;
}
