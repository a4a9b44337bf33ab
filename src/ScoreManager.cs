/*
 * Shows the current and best score for the selected song and pushes new bests to the cloud store
 * and to Google Play. songNumber counts from 1 and indexes CloudVariables.ImportantValues at
 * songNumber-1, so it must be set before this scene starts. Start resets scoreCount and takes a
 * snapshot of the stored best into prevHiScore. Each frame, Update redraws both texts; while the
 * score is at or above that snapshot, it writes the score back, submits it to the song's
 * leaderboard and unlocks score achievements.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SocialPlatforms;


public class ScoreManager : MonoBehaviour
{
    public TextMeshProUGUI text;
    public static int scoreCount;
    public TextMeshProUGUI hiScore;
    public static int prevHiScore;
    public static int songNumber;

    // Start is called before the first frame update
    void Start()
    {
        scoreCount = 0;
        prevHiScore = CloudVariables.ImportantValues[songNumber-1];
        
        // Scores under 10 get a leading zero, so 7 shows as "07".
        if (prevHiScore < 10)
        {
            hiScore.text = "0" + CloudVariables.ImportantValues[songNumber-1].ToString();
        } else
        {
            hiScore.text = CloudVariables.ImportantValues[songNumber-1].ToString();
        }

    }

    // Update is called once per frame
    void Update()
    {
        
        if (scoreCount < 10)
        {
            text.text = "0" + scoreCount.ToString();
        }
        else
        {
            text.text = scoreCount.ToString();
        }
        
        // Gets Variable from Previous HS and renders it, if higher
        if(prevHiScore <= scoreCount)
        {   
            //Sets value of HS if higher
            CloudVariables.ImportantValues[songNumber-1] = scoreCount;
            
            //Renders HighScore aesthetics
            if (scoreCount < 10)
            {
                hiScore.text = "0" + CloudVariables.ImportantValues[songNumber-1].ToString();
            } else
            {
                hiScore.text = CloudVariables.ImportantValues[songNumber-1].ToString();

            }


            // Updates Leaderboard and unlocks achievements on GPGS
            if(Social.localUser.authenticated){

                //Leaderboard
                if (songNumber == 1)
                {
                    GooglePlay.updateLeaderboard(scoreCount, GPGSIds.LEADERBOARD1);
                } else if (songNumber == 2)
                {
                    GooglePlay.updateLeaderboard(scoreCount, GPGSIds.LEADERBOARD2);                
                } else if (songNumber == 3)
                {
                    GooglePlay.updateLeaderboard(scoreCount, GPGSIds.LEADERBOARD3);                
                } else if (songNumber == 4)
                {
                    GooglePlay.updateLeaderboard(scoreCount, GPGSIds.LEADERBOARD4);                
                } 

                //ACHIEVEMENTS
                if (scoreCount >= 200)
                {
                    GooglePlay.unlockAchievement(GPGSIds.ACHIEVEMENT1);
                    
                }
                if (scoreCount >= 500)
                {
                    GooglePlay.unlockAchievement(GPGSIds.ACHIEVEMENT2);

                }
                if (scoreCount >= 800)
                {
                    GooglePlay.unlockAchievement(GPGSIds.ACHIEVEMENT3);
                    
                }
                if (scoreCount >= 1000)
                {
                    GooglePlay.unlockAchievement(GPGSIds.ACHIEVEMENT4);
                    
                }
                if (scoreCount >= 1500)
                {
                    GooglePlay.unlockAchievement(GPGSIds.ACHIEVEMENT5);
                     
                }
                if (scoreCount >= 2000)
                {
                    GooglePlay.unlockAchievement(GPGSIds.ACHIEVEMENT6);
                    
                }
            }
        }
    }
}
