// The host's part of the game, in place of the Unity scene and the player's fingers: builds the scene's objects with their
// inspector values, runs frames, and turns typed commands into taps and physics contacts.
using System;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// The song menu sets the song number before the round starts.
ScoreManager.songNumber = args.Length > 0 ? int.Parse(args[0]) : 1;
// The first round's constructor already runs one frame, so every script has started before the
// first command is read.
var round = new Round();
string line;
while ((line = Console.ReadLine()) != null)
{
    // Appending an empty word makes word[1] exist even for a one-word line: "left" gives ["left",
    // ""], and an empty line gives [""], which falls to the usage text.
    var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
    switch (word[0])
    {
        // A press only sets the player body's velocity; the player moves only while a later wait
        // runs frames, at the 5 units per second that playerSpeed sets.
        case "left": round.player.MoveLeft(); break;
        case "right": round.player.MoveRight(); break;
        // A wait runs seconds/Frame frames, rounded, so "wait 1.5" runs 90. The invariant culture
        // keeps the point as the decimal sign, and a number that does not parse falls to the usage
        // text.
        case "wait" when float.TryParse(word[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds): Engine.Run(seconds); break;
        // Touch and bump take the second word as the tag; with none given, the tag is the empty
        // string.
        case "touch": round.Touch(word[1]); break;
        case "bump": round.Bump(word[1]); break;
        // A tap on a button that is not interactable does nothing.
        case "power": if (round.powerUps.powerUpBTN.interactable) round.powerUps.OnPowerUpClick(); break;
        // The reward ad goes through the AdMobManager that the first round made, which restarts
        // reuse.
        case "add": if (round.powerUps.addPowerUpBTN.interactable) AdMobManager.amInstance.ShowRewardAD(); break;
        // Clear destroys every object not marked to be kept. The new Round then builds the scene
        // again but makes no second AdMobManager while amInstance is set.
        case "restart": Engine.Clear(); round = new Round(); break;
        // continue skips the state line, so a bad command prints only the usage.
        default: Console.WriteLine("usage: left | right | wait S | touch note1|note2|note3|kill | bump endMR|endII|endIF|endWM | power | add | restart"); continue;
    }
    // One state line follows each command that ran.
    Console.WriteLine(round.State());
}

/// <summary>
/// One round's scene, with the objects of the first scene that live across rounds.
/// </summary>
public class Round
{
    /// <summary>
    /// The scripts that commands and State reach; each Round makes new ones.
    /// </summary>
    public PlayerController player;
    public ScoreManager score;
    public PowerUps powerUps;
    public Spawner spawner;
    public VFXSounds vfx;

    /// <summary>
    /// Each component gets its own GameObject, named as in the scene, and AddComponent runs the
    /// script's Awake at once.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();
    /// <summary>
    /// An object with only its transform and the given tag, for fields that need an object rather
    /// than a script.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged") => new GameObject(name) { tag = tag };

    public Round()
    {
        // Only the first round makes the ads manager and GooglePlay; a later round reuses the
        // registered ones.
        if (AdMobManager.amInstance == null)
        {
            var ads = Add<AdMobManager>("AdMobManager");
            ads.appID = "app-id";
            ads.FullScreenAdID = "full-screen-ad-id";
            ads.RewardAdID = "reward-ad-id";
            // GooglePlay's Awake registers it as Instance and marks its object to be kept, so
            // restarts leave it in place.
            Add<GooglePlay>("GooglePlay");
        }

        spawner = Add<Spawner>("NoteSpawner");
        spawner.transform.position = new Vector3(0f, 6f, 0f);
        // Notes are copied from this object, so each copy is named note(Clone), which is what
        // Copies("note") counts, and tagged note1.
        spawner.notes = Make("note", "note1");
        // With a start of 1 s and a repeat of 0.5 s, the tests count four notes after 2.9 s.
        spawner.startTime = 1f;
        spawner.repeatTime = 0.5f;
        spawner.minX = -2.5f;
        spawner.maxX = 2.5f;

        powerUps = Add<PowerUps>("PowerUpSet");
        powerUps.transform.position = new Vector3(0f, 6f, 0f);
        powerUps.powerText = Add<TextMeshProUGUI>("PowerText");
        powerUps.addPowerUpBTN = Add<Button>("AddPowerUpButton");
        powerUps.powerUpBTN = Add<Button>("PowerUpButton");
        powerUps.timerP = Add<Image>("Timer");
        powerUps.timerCol = powerUps.timerP.gameObject;
        powerUps.maxTime = 8f;
        // Power notes are copied from this object as powerNote(Clone), tagged note3.
        powerUps.powerNotes = Make("powerNote", "note3");
        powerUps.startTime = 0f;
        powerUps.repeatTime = 0.3f;
        powerUps.minX = -2.5f;
        powerUps.maxX = 2.5f;

        vfx = Add<VFXSounds>("VFXTexts");
        vfx.dominatingText = Make("dominating");
        vfx.dominatingVFX = Add<AudioSource>("DominatingSound");
        // Each combo shows between its on and off second: 2-4, 5-7, 8-10 and 11-13. So at 3, 6, 9
        // and 12 s exactly one is on, and at 15 s none is.
        vfx.dOn = 2f;
        vfx.dOff = 4f;
        vfx.rampageText = Make("rampage");
        vfx.rampageVFX = Add<AudioSource>("RampageSound");
        vfx.r1On = 5f;
        vfx.r1Off = 7f;
        vfx.godlikeText = Make("godlike");
        vfx.godLikeVFX = Add<AudioSource>("GodlikeSound");
        vfx.g2On = 8f;
        vfx.g2Off = 10f;
        vfx.unstoppableText = Make("unstoppable");
        vfx.unstoppableVFX = Add<AudioSource>("UnstoppableSound");
        vfx.u2On = 11f;
        vfx.u2Off = 13f;

        score = Add<ScoreManager>("ScoreManager");
        score.text = Add<TextMeshProUGUI>("InGameScore");
        score.hiScore = Add<TextMeshProUGUI>("HiScore");

        // The player is built last, so the objects its fields point to already exist.
        player = Add<PlayerController>("Player");
        player.transform.position = new Vector3(0f, -4f, 0f);
        // This body on the player's own object is what Engine.Run moves by its velocity each
        // frame.
        player.player = player.gameObject.AddComponent<Rigidbody2D>();
        player.playerSpeed = 5f;
        player.camAnim = Add<Animator>("Camera");
        player.warningText = Make("WarningText");
        player.vfx = Make("VFX");
        player.countDown = Make("CountDown");
        // These fields hold the GameObjects of scripts built above, not the scripts themselves.
        player.collectSpawn = spawner.gameObject;
        player.overScore = Make("OverScore");
        player.inGameScore = score.text.gameObject;
        player.hiScore = score.hiScore.gameObject;
        player.vfxTexts = vfx.gameObject;
        player.powerUpSet = powerUps.gameObject;
        player.gameOverPanel = Make("GameOverPanel");
        player.gameOverBG = Make("GameOverBG");
        player.overParticles = Make("OverParticles");
        player.pauseBTN = Make("PauseButton");
        player.levelMusic = Add<AudioSource>("LevelMusic");
        player.overMusic = Add<AudioSource>("OverMusic");
        player.burst = Add<AudioSource>("Burst");
        player.greenParticles = Make("greenParticles");
        player.yellowParticles = Make("yellowParticles");
        player.redParticles = Make("redParticles");

        // One frame runs each new script's Start before the round is used, so for instance the
        // saved high score already shows.
        Engine.Run(Engine.Frame);
    }

    public void Touch(string tag)
    {
        // The touched object is new, tagged as given and carries a Collider2D; every script on the
        // player object receives it, and it stays in the scene.
        player.gameObject.SendMessage("OnTriggerEnter2D", Make(tag, tag).AddComponent<Collider2D>());
    }

    public void Bump(string tag)
    {
        // A contact carries only the other object, tagged as given.
        player.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Make(tag, tag) });
    }

    // The copies that Instantiate made of the original of that name.
    public static GameObject[] Copies(string name) => UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.name == name + "(Clone)").ToArray();

    public string State()
    {
        string On(bool on) => on ? "on" : "off";
        // Lists the combo texts now active by their object names, for example combo=rampage.
        var combos = new[] { vfx.dominatingText, vfx.rampageText, vfx.godlikeText, vfx.unstoppableText }.Where(t => t.activeSelf);
        // The timer shows fillAmount with two decimals only while its object is active, otherwise
        // "off".
        return $"x={player.transform.position.x:0.00} score={score.text.text} hi={score.hiScore.text} power={powerUps.powerText.text}"
            + $" use={On(powerUps.powerUpBTN.interactable)} add={On(powerUps.addPowerUpBTN.interactable)}"
            + $" timer={(powerUps.timerCol.activeSelf ? powerUps.timerP.fillAmount.ToString("0.00") : "off")}"
            + $" notes={Copies("note").Length} powerNotes={Copies("powerNote").Length} combo={string.Join(",", combos.Select(t => t.name))}"
            + $" over={On(player.gameOverPanel.activeSelf)} ads={InterstitialAd.shown}"
            + $" gp={string.Join(",", Social.reported.Select(r => r.Key + "=" + r.Value))}";
    }
}
