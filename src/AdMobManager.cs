using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class AdMobManager : MonoBehaviour
{
    public static AdMobManager amInstance;
    public string appID;
    public string FullScreenAdID;
    public string RewardAdID;


    InterstitialAd MyFullScreenAd;
    RewardBasedVideoAd MyRewardAd;
    //Awake()
    private void Awake()
    {
        
        // Later copies destroy themselves so only the first instance persists.
        if (amInstance != null)
        {

            Destroy(gameObject);
           
            

        }
        else
        {
            amInstance = this;
            
            DontDestroyOnLoad(gameObject);

        }

    }
    // Start is called before the first frame update
    void Start()
    {
        MobileAds.Initialize(appID);

        MyFullScreenAd = new InterstitialAd(FullScreenAdID);

        MyRewardAd = RewardBasedVideoAd.Instance;

        MyRewardAd.OnAdRewarded += HandleRewardBasedVideoRewarded;

        
    }

    public void LoadFullScreenAd()
    {
        //Make Admob Request object

        AdRequest MyRequest = new AdRequest.Builder().Build();

        // A full-screen ad object is for one use, so each load takes a new one.
        MyFullScreenAd = new InterstitialAd(FullScreenAdID);
        MyFullScreenAd.LoadAd(MyRequest);
    }

    //Function to show our FullScreenAd

    public void ShowFullScreenAd()
    {
        if (MyFullScreenAd.IsLoaded())
        {
            MyFullScreenAd.Show();
        }

        else
        {
            LoadFullScreenAd();
        }
    }

    // Function to load our reward

    public void LoadRewardAd()
    {
        // Skips a new request while a reward ad is already loaded.
        if (!MyRewardAd.IsLoaded()) 
        {
            AdRequest MyRequest = new AdRequest.Builder().Build();

            MyRewardAd.LoadAd(MyRequest, RewardAdID);
        }
        
           
    }

    // Function to show our reward

    public void ShowRewardAD()
    {
        if (MyRewardAd.IsLoaded())
        {
            MyRewardAd.Show();
        }

        else
        {
            // No ad is ready, so this call only requests one and the player sees nothing now.
            LoadRewardAd();
        }
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // Convert.ToInt32 rounds to the nearest integer, with halves going to even, so an amount
        // of 2.5 adds 2 and 3.5 adds 4.
        PowerUps.powerCount += Convert.ToInt32(args.Amount);
        
    }

}
