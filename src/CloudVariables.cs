/// <summary>
/// Values kept in the Google Play saved game: the high score of each song, songs 1-4 in slots 0-3.
/// </summary>
public class CloudVariables
{
    public static int[] ImportantValues = new int[4];
}
