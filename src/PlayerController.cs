/*
 * Drives the player body: the two move buttons set a constant horizontal velocity, Update clamps
 * its x position, and trigger contacts either score collected notes or end the run. On a "kill"
 * trigger it unlocks an achievement by score band and shows a full-screen ad on some runs. It then
 * swaps the music, destroys itself and several scene objects, reveals the game-over UI and saves
 * through GooglePlay. The score lives in ScoreManager's static scoreCount, which this class both
 * reads and increments.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{

    //HANDLE VERIABLES
    public Animator camAnim;

    // EFFECTS VARIABLES
    public GameObject warningText;
    public GameObject vfx;
    public GameObject countDown;
    public GameObject collectSpawn;
    public GameObject overScore;
    public GameObject inGameScore;
    public GameObject hiScore;
    public GameObject vfxTexts;

    // MISC VARIABLES
    public GameObject powerUpSet;
    public Rigidbody2D player;
    public float playerSpeed;
    Vector3 position;

    // GAME OVER VARIABLES
    public GameObject gameOverPanel;
    public GameObject gameOverBG;
    public GameObject overParticles;
    public GameObject pauseBTN;

    // AUDIO VARIABLES
    public AudioSource levelMusic;
    public AudioSource overMusic;
    public AudioSource burst;

    // HIT EFFECTS VARIABLES
    public GameObject greenParticles;
    public GameObject yellowParticles;
    public GameObject redParticles;

    // ADS MANAGER VARIABLES
    static int loadcount=0;

    void Start()
    {   
        //NULL VARIABLES
        Time.timeScale = 1f;
        levelMusic.Play();
        overMusic.Pause();
        overScore.SetActive(false);
        gameOverPanel.SetActive(false);
        gameOverBG.SetActive(false);
        overParticles.SetActive(false);   
        hiScore.SetActive(false);                 
    }
    void Update()
    {
        position = transform.position;
        // Keeps the body between x -2.55 and 2.55 by moving the transform only. The velocity is
        // left as it was, so the body keeps pressing against the edge until a button sets a new
        // velocity.
        position.x = Mathf.Clamp(position.x, -2.55f, 2.55f);

        transform.position = position;

    }
    public void MoveLeft()
    {
        // Replaces the whole velocity, so vertical speed is set to zero at each press and the body
        // keeps moving at playerSpeed until the other button sets it again.
        player.velocity = new Vector2(-playerSpeed, 0);
    }
    public void MoveRight()
    {
        player.velocity = new Vector2(playerSpeed, 0);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // GAME OVER ACTIONS
        if (other.gameObject.tag == "kill")
        {
            //GPGS MANAGER SEGMENT - ACHIEVEMENTS
            if(ScoreManager.scoreCount <= 100 && ScoreManager.scoreCount >= 51)
            {
                GooglePlay.unlockAchievement(GPGSIds.ACHIEVEMENT7);
            } else if(ScoreManager.scoreCount <= 50 && ScoreManager.scoreCount >= 11)
            {
                GooglePlay.unlockAchievement(GPGSIds.ACHIEVEMENT8);
            } else if(ScoreManager.scoreCount <= 10 && ScoreManager.scoreCount >= 0)
            {
                GooglePlay.unlockAchievement(GPGSIds.ACHIEVEMENT9);
            }

            //ADS SEGMENT
            if(loadcount % 5 == 0){
                AdMobManager.amInstance.ShowFullScreenAd();
                loadcount = 0;
            }
            loadcount += 1;

            levelMusic.Pause();
            overMusic.Play();
            Time.timeScale = 1f;
            // Destroy takes effect at the end of the frame, so the UI changes below still run in
            // this call.
            Destroy(gameObject);
            overScore.SetActive(true);
            gameOverPanel.SetActive(true);
            gameOverBG.SetActive(true);
            overParticles.SetActive(true);
            countDown.SetActive(false);
            vfx.SetActive(false);
            inGameScore.SetActive(false);
            pauseBTN.SetActive(false);
            hiScore.SetActive(true);
            vfxTexts.SetActive(false);
            powerUpSet.SetActive(false);
            
            Destroy(warningText);
            Destroy(collectSpawn);
            Destroy(camAnim);

            //GPGS MANAGER SEGMENT - SAVING DATA
            GooglePlay.Instance.SaveData();
        }
        
        // COLLIDE EFFECTS
        if (other.gameObject.tag == "note1")
        {
            burst.Play();
            Instantiate(greenParticles, transform.position, Quaternion.identity);
            // Each note tag adds a fixed amount of 2, 10 or 20 points. ScoreManager reads this
            // static value every frame to redraw the score and record the high score.
            ScoreManager.scoreCount += 2;
        }
        if (other.gameObject.tag == "note2")
        {
            burst.Play();
            Instantiate (yellowParticles, transform.position, Quaternion.identity);
            ScoreManager.scoreCount += 10;
        }
        if (other.gameObject.tag == "note3")
        {
            burst.Play();
            Instantiate (redParticles, transform.position, Quaternion.identity);
            ScoreManager.scoreCount += 20;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Achievements
        if (collision.gameObject.tag == "endMR")
        {
            GooglePlay.unlockAchievement(GPGSIds.ACHIEVEMENT11);
        }
        if (collision.gameObject.tag == "endII")
        {
            GooglePlay.unlockAchievement(GPGSIds.ACHIEVEMENT10);
        }
        if (collision.gameObject.tag == "endIF")
        {
            GooglePlay.unlockAchievement(GPGSIds.ACHIEVEMENT12);
        }
        if (collision.gameObject.tag == "endWM")
        {
            GooglePlay.unlockAchievement(GPGSIds.ACHIEVEMENT13);
        }

    }
}
