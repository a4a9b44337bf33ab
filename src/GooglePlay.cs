using UnityEngine;

/// <summary>
/// Signs in to Google Play Games, unlocks achievements, posts leaderboard scores and keeps the high scores in the saved game.
/// </summary>
public class GooglePlay : MonoBehaviour
{
    public static GooglePlay Instance;

    private void Awake()
    {
        // Later copies destroy themselves so only the first instance persists.
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    void Start()
    {
        Social.localUser.Authenticate(success => { });

        // Reads the saved high scores back, if a game was saved before.
        if (PlayerPrefs.HasKey("SaveData"))
        {
            CloudVariables.ImportantValues = JsonUtil.JsonStringToArray(PlayerPrefs.GetString("SaveData"), "ImportantValues", int.Parse);
        }
    }

    public void SaveData()
    {
        // Written as a keyed array of strings, the form JsonUtil.JsonStringToArray reads.
        PlayerPrefs.SetString("SaveData", "{\"ImportantValues\":[\"" + string.Join("\",\"", CloudVariables.ImportantValues) + "\"]}");
    }

    public static void unlockAchievement(string id)
    {
        Social.ReportProgress(id, 100f, success => { });
    }

    public static void updateLeaderboard(int score, string leaderboard)
    {
        Social.ReportScore(score, leaderboard, success => { });
    }
}
