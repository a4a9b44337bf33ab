/*
 * Tests the game's scripts end to end. Each test builds a Round, then either advances time with
 * Engine.Run or sends taps and contacts, and reads the results from scene objects, PlayerPrefs,
 * Social.reported, CloudVariables and InterstitialAd.shown. The constructor resets the static
 * state the tests read or write: unkept scene objects, the prefs file, reported ids, saved high
 * scores and the song number. This keeps one test's expectations from resting on the test before
 * it. InterstitialAd.shown is not reset, so it is read as a difference from its value at the
 * test's start.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is static state, so the tests share one class and run one at a time. Each builds its round as the
// example program does; AdMobManager and GooglePlay live across rounds, as in the game.
public class GameTests
{
    public GameTests()
    {
        Engine.Clear();
        // DeleteAll also rewrites the prefs file empty, so nothing saved by an earlier test is
        // read back.
        PlayerPrefs.DeleteAll();
        Social.reported.Clear();
        CloudVariables.ImportantValues = new int[4];
        ScoreManager.songNumber = 1;
    }

    [Fact]
    public void SpawnerDropsNotesAtRandomXEveryRepeatTime()
    {
        new Round();
        // The expected drops come at about 1, 1.5, 2 and 2.5 s; 2.9 s stops short of a fifth at 3
        // s.
        Engine.Run(2.9f);
        var notes = Round.Copies("note");
        Assert.Equal(4, notes.Length);
        Assert.All(notes, n => Assert.InRange(n.transform.position.x, -2.5f, 2.5f));
        // Copies carry no Rigidbody2D, so each note stays at the spawner's height of 6 that Round
        // sets.
        Assert.All(notes, n => Assert.Equal(6f, n.transform.position.y));
    }

    [Fact]
    public void MovePressesSetVelocityAndFramesHoldXInside()
    {
        var round = new Round();
        round.player.MoveRight();
        Assert.Equal(new Vector2(5f, 0f), round.player.player.velocity);
        Engine.Run(2f);
        // Two seconds at 5 units per second would reach 10; the expected 2.55 (and -2.55 going
        // left) is the bound that frames hold x to. The floats are compared exactly.
        Assert.Equal(2.55f, round.player.transform.position.x);
        round.player.MoveLeft();
        Engine.Run(2f);
        Assert.Equal(-2.55f, round.player.transform.position.x);
    }

    [Fact]
    public void NotesAddTheirPointsWithBurstAndParticles()
    {
        var round = new Round();
        round.Touch("note1");
        // The running totals 2, 12 and 32 mean a note1 is worth 2, a note2 10 and a note3 20.
        Assert.Equal(2, ScoreManager.scoreCount);
        round.Touch("note2");
        Assert.Equal(12, ScoreManager.scoreCount);
        round.Touch("note3");
        Assert.Equal(32, ScoreManager.scoreCount);
        Assert.True(round.player.burst.isPlaying);
        foreach (var particles in new[] { "greenParticles", "yellowParticles", "redParticles" })
        {
            // Single also checks that each touch made exactly one particle copy, placed where the
            // player is.
            Assert.Equal(round.player.transform.position, Round.Copies(particles).Single().transform.position);
        }
    }

    [Fact]
    public void KillEndsTheRoundAndAsksForTheAdOnTheFirstAndEveryFifthGameOverAfter()
    {
        int shown = InterstitialAd.shown;
        // Each game over's score pairs with the achievement it should unlock; null means a score
        // of 150 unlocks none.
        var scores = new[] { 0, 20, 60, 150, 0, 0 };
        var achievements = new[] { "ACHIEVEMENT9", "ACHIEVEMENT8", "ACHIEVEMENT7", null, "ACHIEVEMENT9", "ACHIEVEMENT9" };
        for (int i = 0; i < 6; i++)
        {
            // Each pass starts a fresh scene, while the kept AdMobManager counts game overs across
            // them.
            Engine.Clear();
            var round = new Round();
            ScoreManager.scoreCount = scores[i];
            Social.reported.Clear();
            round.Touch("kill");
            // Skip, Take and Where give an empty sequence for a null entry, so no key is expected
            // then.
            Assert.Equal(achievements.Skip(i).Take(1).Where(a => a != null), Social.reported.Keys);
            // The first game over finds no ad loaded and only loads one; the sixth shows it.
            Assert.Equal(i == 5 ? shown + 1 : shown, InterstitialAd.shown);
            Assert.True(round.player.gameOverPanel.activeSelf);
            Assert.False(round.player.inGameScore.activeSelf);
            Assert.False(round.player.levelMusic.isPlaying);
            Assert.True(round.player.overMusic.isPlaying);
            // Game over removes the player and the spawner objects from the scene.
            Assert.DoesNotContain(round.player.gameObject, Object.FindObjectsOfType<GameObject>());
            Assert.DoesNotContain(round.spawner.gameObject, Object.FindObjectsOfType<GameObject>());
            Assert.True(PlayerPrefs.HasKey("SaveData"));
        }
        // A shown ad is used up: the eleventh game over loads a new one and the sixteenth shows it.
        for (int i = 6; i < 16; i++)
        {
            Engine.Clear();
            new Round().Touch("kill");
        }
        // Sixteen game overs show two ads, at the sixth and at the sixteenth.
        Assert.Equal(shown + 2, InterstitialAd.shown);
    }

    [Fact]
    public void SongEndsUnlockTheirAchievements()
    {
        var round = new Round();
        Social.reported.Clear();
        // One achievement per song end is expected, in bump order: endMR gives ACHIEVEMENT11,
        // endII 10, endIF 12 and endWM 13.
        foreach (var tag in new[] { "endMR", "endII", "endIF", "endWM" }) round.Bump(tag);
        Assert.Equal(new[] { "ACHIEVEMENT11", "ACHIEVEMENT10", "ACHIEVEMENT12", "ACHIEVEMENT13" }, Social.reported.Keys);
    }

    [Fact]
    public void ScoreThatReachesTheHighScoreBecomesTheSongsAndIsPosted()
    {
        // Song 2 reads slot 1 of the saved high scores; "05" shows that scores under 10 get two
        // digits.
        ScoreManager.songNumber = 2;
        CloudVariables.ImportantValues[1] = 5;
        var round = new Round();
        Assert.Equal("05", round.score.hiScore.text);
        ScoreManager.scoreCount = 3;
        Engine.Run(Engine.Frame);
        Assert.Equal("03", round.score.text.text);
        Assert.Equal("05", round.score.hiScore.text);
        // A score of 3 is below the high score of 5, so nothing is posted.
        Assert.Empty(Social.reported);
        ScoreManager.scoreCount = 800;
        Engine.Run(Engine.Frame);
        Assert.Equal(800, CloudVariables.ImportantValues[1]);
        Assert.Equal("800", round.score.hiScore.text);
        Assert.Equal(new[] { "LEADERBOARD2", "ACHIEVEMENT1", "ACHIEVEMENT2", "ACHIEVEMENT3" }, Social.reported.Keys);
        Assert.Equal(800, Social.reported["LEADERBOARD2"]);
    }

    [Fact]
    public void PowerUpsCountButtonsAndTimedUse()
    {
        // Preset before the round, so Start reads 5. At 5 and at 6 the add button is off; at 4 it
        // is on.
        PlayerPrefs.SetInt("PowerCountSave", 5);
        var powerUps = new Round().powerUps;
        Assert.Equal("5", powerUps.powerText.text);
        Assert.False(powerUps.addPowerUpBTN.interactable);
        powerUps.OnPowerUpClick();
        Engine.Run(4f);
        Assert.Equal(4, PlayerPrefs.GetInt("PowerCountSave"));
        Assert.True(powerUps.addPowerUpBTN.interactable);
        Assert.True(powerUps.timerCol.activeSelf);
        // Four of the 8 s maxTime have passed, so the fill is about one half.
        Assert.InRange(powerUps.timerP.fillAmount, 0.45f, 0.55f);
        Engine.Run(4.5f);
        // Power notes fell every 0.3 s for 5 s only; the timer ran out after maxTime.
        Assert.Equal(17, Round.Copies("powerNote").Length);
        Assert.False(powerUps.timerCol.activeSelf);
        Assert.True(powerUps.powerUpBTN.interactable);

        // powerCount is static, and the buttons follow it on the next frame.
        PowerUps.powerCount = 0;
        Engine.Run(Engine.Frame);
        Assert.False(powerUps.powerUpBTN.interactable);
        PowerUps.powerCount = 6;
        Engine.Run(Engine.Frame);
        Assert.False(powerUps.addPowerUpBTN.interactable);
    }

    [Fact]
    public void ComboTextsAndSoundsShowBetweenTheirOnAndOffTimes()
    {
        var vfx = new Round().vfx;
        var texts = new[] { vfx.dominatingText, vfx.rampageText, vfx.godlikeText, vfx.unstoppableText };
        var sounds = new[] { vfx.dominatingVFX, vfx.rampageVFX, vfx.godLikeVFX, vfx.unstoppableVFX };
        // At 3, 6, 9 and 12 s one combo is on in turn; at 15 s none.
        for (int i = 0; i < 5; i++)
        {
            // Each pass adds 3 s, reaching 3, 6, 9, 12 and 15 s.
            Engine.Run(3f);
            for (int j = 0; j < 4; j++)
            {
                Assert.Equal(i == j, texts[j].activeSelf);
                Assert.Equal(i == j, sounds[j].isPlaying);
            }
        }
    }

    [Fact]
    public void AdsKeepOneManagerAndRewardRoundsHalfToEven()
    {
        new Round();
        var ads = AdMobManager.amInstance;
        // The second manager's Awake finds amInstance set and destroys its own object.
        var copy = new GameObject("AdMobManager").AddComponent<AdMobManager>();
        Assert.Same(ads, AdMobManager.amInstance);
        Assert.DoesNotContain(copy.gameObject, Object.FindObjectsOfType<GameObject>());

        PowerUps.powerCount = 1;
        ads.ShowRewardAD();
        Assert.Equal(1, PowerUps.powerCount);
        RewardBasedVideoAd.Instance.reward.Amount = 2.5;
        ads.ShowRewardAD();
        // 2.5 rounded half to even is 2, so the count goes from 1 to 3.
        Assert.Equal(3, PowerUps.powerCount);
    }

    [Fact]
    public void SavedHighScoresAreReadBackAtTheNextStart()
    {
        CloudVariables.ImportantValues = new[] { 12, 0, 7, 2000 };
        // Clearing Instance lets the new GooglePlay's Awake register it instead of destroying it
        // as a second one.
        GooglePlay.Instance = null;
        // SaveData writes {"ImportantValues":["12","0","7","2000"]} under the key SaveData.
        new GameObject("GooglePlay").AddComponent<GooglePlay>().SaveData();
        CloudVariables.ImportantValues = new int[4];
        // The next start of the game: a new manager signs in and reads the save.
        GooglePlay.Instance = null;
        new GameObject("GooglePlay").AddComponent<GooglePlay>();
        // One frame runs Start, which signs in and reads SaveData back.
        Engine.Run(Engine.Frame);
        Assert.Equal(new[] { 12, 0, 7, 2000 }, CloudVariables.ImportantValues);
        Assert.True(Social.localUser.authenticated);
    }

    [Fact]
    public void JsonStringToArrayParsesEachStringOfTheKeyedArray()
    {
        // Only the array under "v" is read: "3" and "40" parse to 3 and 40, and the array under
        // "a" is ignored.
        Assert.Equal(new[] { 3, 40 }, JsonUtil.JsonStringToArray("{\"a\":[\"1\"],\"v\":[\"3\",\"40\"]}", "v", int.Parse));
    }
}
