/*
 * Runs the main menu. On load it plays menu music, starts analytics, connects game services and
 * sets up ads, then reads the saved coins and total distance, shows them and submits the distance
 * to the leaderboard. UI buttons call the public methods to switch panels, set quality, open the
 * leaderboard, rate or share. Play and quit show an interstitial ad unless remove_ads was bought.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {

	public GameObject shopPanel,mainPanel;
	public Text coinsText,distanceText;

	/// <summary>
	/// Held as obscured types from the anti-cheat library rather than plain int and float.
	/// </summary>
	public ObscuredInt totalCoins;
	public ObscuredFloat totalDistance;

	public AudioSource menuMusic;
	
	string leaderBoard_Id = "leaderboard_extreme_drivers";
	public static string screenshot = "screenshot-xtreme.png";

	void Awake () {
		// Start plays this clip, so the AudioSource must be fetched here, before Start runs.
		menuMusic = GetComponent <AudioSource>();
		GoogleAnalytics.StartTracking ();
		SA_Singleton<UM_GameServiceManager>.instance.Connect();
		SA_Singleton<UM_AdManager>.instance.Init ();
	}

	
	
	
	void Start () {
		menuMusic.Play();

		OneSignal.Init("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER",HandleNotification);

		totalCoins = SIS.DBManager.GetFunds("coins");
		totalDistance=PlayerPrefs.GetFloat("Total Distance");

		// Metres are shown as kilometres rounded to two places, e.g. 12345.6 m shows "12.35 km".
		distanceText.text = (totalDistance/1000).ToString("F2") +" km";

		coinsText.text = totalCoins.ToString();
		// The leaderboard takes whole numbers, so the distance is truncated, e.g. 12345.6 m posts
		// 12345.
		SA_Singleton<UM_GameServiceManager>.instance.SubmitScore(leaderBoard_Id, (int)totalDistance);

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	#region Button Functions
	
	public void PlayBtn()
	{	
		 // Buyers of remove_ads skip the ad; in both cases the music stops and scene 1 loads.
		 if(SIS.DBManager.isPurchased("remove_ads")) 
		{
			
		}
		else
		{
			SA_Singleton<UM_AdManager>.instance.StartInterstitialAd ();
		}
		menuMusic.Stop();
		Application.LoadLevel(1);
	}
	
	
	public void ShopButton()
	{
		shopPanel.SetActive (true);
	}
	
	public void BackBtn()
	{
		mainPanel.SetActive (true);
	}
	public void HighQuality()
	{
		// Indexes the project's quality level list, with 0 used for low and 2 for high.
		QualitySettings.SetQualityLevel(2);
	}
	public void MediumQuality()
	{
		QualitySettings.SetQualityLevel(1);
	}
	public void LowQuality()
	{
		QualitySettings.SetQualityLevel(0);
	}
	
	
	public void RankBtn()
	{
		SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardUI(leaderBoard_Id);
	}
	
	public void AchivBtn()
	{
		
	}
	
	public void QuestBtn()
	{
		
	}
	public void RateBtn()
	{
		Application.OpenURL ("market://details?id=com.midevan.racingcity");
	}
	public void ShareBtn()
	{
		Application.CaptureScreenshot(screenshot);

		// Uses the same file name as the capture, so the share looks for the file in
		// persistentDataPath.
		string imagePath = Application.persistentDataPath + "/" + screenshot; 
		StartCoroutine(Share());
		// The capture is written at the end of the frame, so the share waits for the next one.
		IEnumerator Share()
		{
			yield return null;
			UM_ShareUtility.ShareMedia("Unlock GT Cars driving now in this city with Xtreme Urban Driving simulator game",imagePath);
		}
	}
	public void QuitBtn()
	{
		// Only the ad is shown here; the app is closed by BtnYes.
		if(SIS.DBManager.isPurchased("remove_ads")) 
		{
			
		}
		else
		{
			SA_Singleton<UM_AdManager>.instance.StartInterstitialAd ();
		}
	}	
	#endregion
	
	#region Quit Panel
	public void BtnYes()
	{		
		Application.Quit();
	}
	public void BtnNo()
	{		
	}
	#endregion

	// Called when your app receives a notification
	private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) {
	}
}
