/*
 * Tracks a stored count of power-ups and lets the player spend one to run a short burst of
 * powerNotes spawning with a draining timer bar. The count is read from PlayerPrefs at start and
 * written back every frame, and Update sets both buttons' interactable state from it. Spending one
 * starts repeated spawns, schedules their stop five seconds later, and runs a coroutine that
 * empties the timer image over maxTime seconds.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class PowerUps : MonoBehaviour
{
    public TextMeshProUGUI powerText;
    public static int powerCount;
    public Button addPowerUpBTN;
    public Button powerUpBTN;
    public GameObject timerCol;
    public Image timerP;
    public float maxTime;

    public GameObject powerNotes;
    public float startTime;
    public float repeatTime;
    public float minX;
    public float maxX;

    void Start()
    {
        powerCount = PlayerPrefs.GetInt("PowerCountSave");
        timerCol.SetActive(false);
        
    }

    
    void Update()
    {
        PlayerPrefs.SetInt("PowerCountSave", powerCount);
        powerText.text = powerCount.ToString();
        if (powerCount <= 0)
        {
            powerUpBTN.interactable = false;
        }
        else
        {
            powerUpBTN.interactable = true;

        }

        // Adding stays enabled below 5 and is disabled at 5 or more.
        if (powerCount == 5)
        {
            addPowerUpBTN.interactable = false;
        }
        else
        {
            addPowerUpBTN.interactable = true;
        }

        if (powerCount > 5)
        {
            addPowerUpBTN.interactable = false;
        }

    }

    void SpawnPowerNote()
    {
            float randomX = Random.Range(minX, maxX);
            Vector3 pos = new Vector3(randomX, transform.position.y, transform.position.z);
            Instantiate(powerNotes, pos, Quaternion.identity);
    }
    void StopPowerSpawner()
    {
        CancelInvoke("SpawnPowerNote");
    }

    public void OnPowerUpClick()
    {
        powerCount -= 1;
        InvokeRepeating("SpawnPowerNote", startTime, repeatTime);
        Invoke("StopPowerSpawner", 5f);
        powerUpBTN.interactable = false;
        timerCol.SetActive(true);
        TimerOut(maxTime);
    }

    void TimerOut(float maxTime)
    {
        this.maxTime = maxTime;
        StartCoroutine(StartTimer());
    }

    IEnumerator StartTimer()
    {
        yield return new WaitForSeconds(0f);
        timerP.color = new Color(0.5f,0,0,0.8f);
        float i = 1f;
        // The fill drops linearly from 1 to 0. With maxTime 4 the rate is 0.25 per second, so
        // after 2 seconds the bar is half full.
        float rate = 1f / maxTime;
        while (i > 0f)
        {
            i -= rate * Time.deltaTime;
            timerP.fillAmount = Mathf.Lerp(0f, 1f, i);
            if (i > 0.01f){
                yield return 0;
            }
            // Once i reaches 0.01 the coroutine stops yielding, and StopTimer re-enables the
            // button and hides the timer.
            if (i <= 0.01f){
                StopTimer();
            }
        }
    }
    void StopTimer(){
            powerUpBTN.interactable = true;
            timerCol.SetActive(false);
    }
}
