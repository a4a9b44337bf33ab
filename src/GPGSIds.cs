/// <summary>
/// Google Play Games resource ids. Placeholders: the Play Console's generated ids go here.
/// </summary>
public static class GPGSIds
{
    /// <summary>
    /// Each id's value is its own name, so an id in Social.reported reads as the constant's name,
    /// as the tests expect.
    /// </summary>
    public const string ACHIEVEMENT1 = "ACHIEVEMENT1";
    public const string ACHIEVEMENT2 = "ACHIEVEMENT2";
    public const string ACHIEVEMENT3 = "ACHIEVEMENT3";
    public const string ACHIEVEMENT4 = "ACHIEVEMENT4";
    public const string ACHIEVEMENT5 = "ACHIEVEMENT5";
    public const string ACHIEVEMENT6 = "ACHIEVEMENT6";
    public const string ACHIEVEMENT7 = "ACHIEVEMENT7";
    public const string ACHIEVEMENT8 = "ACHIEVEMENT8";
    public const string ACHIEVEMENT9 = "ACHIEVEMENT9";
    public const string ACHIEVEMENT10 = "ACHIEVEMENT10";
    public const string ACHIEVEMENT11 = "ACHIEVEMENT11";
    public const string ACHIEVEMENT12 = "ACHIEVEMENT12";
    public const string ACHIEVEMENT13 = "ACHIEVEMENT13";
    /// <summary>
    /// One leaderboard per song: the test for song 2 expects LEADERBOARD2 to receive the score.
    /// </summary>
    public const string LEADERBOARD1 = "LEADERBOARD1";
    public const string LEADERBOARD2 = "LEADERBOARD2";
    public const string LEADERBOARD3 = "LEADERBOARD3";
    public const string LEADERBOARD4 = "LEADERBOARD4";
}
