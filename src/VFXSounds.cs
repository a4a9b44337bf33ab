/*
 * Plays four timed announcements, each pairing an audio source with a text object. Start hides all
 * four texts and, for each announcement, schedules an on call and an off call at delays set in the
 * Inspector, counted in seconds from Start. Each on call plays the sound and shows the text, and
 * each off call stops the sound and hides the text. Nothing repeats, so each announcement appears
 * once per scene load.
 */
using UnityEngine;


public class VFXSounds : MonoBehaviour
{        
    public AudioSource dominatingVFX;
    public GameObject dominatingText;
    /// <summary>
    /// dOn and dOff, like the other On/Off pairs, are delays in seconds passed to Invoke.
    /// </summary>
    public float dOn;
    public float dOff;

    public AudioSource rampageVFX;
    public GameObject rampageText;
    public float r1On;
    public float r1Off;

    public AudioSource godLikeVFX;
    public GameObject godlikeText;
    public float g2On;
    public float g2Off;

    public AudioSource unstoppableVFX;
    public GameObject unstoppableText;
    public float u2On;
    public float u2Off;



    void Start()
    {   
        // Intializes components on start but not for further singleUse
        dominatingText.SetActive(false);
        unstoppableText.SetActive(false);
        rampageText.SetActive(false);
        godlikeText.SetActive(false);

        //Schedules singleuse VFX and TexT
        Invoke("PhaseOn", dOn);
        // If an off delay is shorter than its on delay, that announcement turns on last and stays
        // visible.
        Invoke("PhaseOff", dOff);
        Invoke("Phase1On", r1On);
        Invoke("Phase1Off", r1Off);
        Invoke("Phase2On", g2On);
        Invoke("Phase2Off", g2Off);
        Invoke("Phase3On", u2On);
        Invoke("Phase3Off", u2Off);
    }

    //--------DOMINATING PHASE------------
    void PhaseOn()
    {   
        dominatingVFX.Play();
        dominatingText.SetActive(true);        
    }
    void PhaseOff()
    {   
        dominatingVFX.Stop();
        dominatingText.SetActive(false);        
    }

    //--------RAMPAGE PHASE---------------
    void Phase1On()
    {   
        rampageText.SetActive(true);
        rampageVFX.Play();
    }
    void Phase1Off()
    {   
        rampageText.SetActive(false);
        rampageVFX.Stop();
    }

    //--------GODLIKE PHASE----------------
    void Phase2On()
    {   
        godlikeText.SetActive(true);
        godLikeVFX.Play();

    }
    void Phase2Off()
    {   
        godlikeText.SetActive(false);
        godLikeVFX.Stop();
    }

    //-----------UNSTOPPABLE PHASE--------------
    void Phase3On()
    {   
        unstoppableText.SetActive(true);
        unstoppableVFX.Play();
    }
    void Phase3Off()
    {   
        unstoppableText.SetActive(false);
        unstoppableVFX.Stop();
    }
}
