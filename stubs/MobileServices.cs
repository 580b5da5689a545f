// Stand-ins for Ultimate Mobile (game services, ads, sharing), OneSignal and Google Analytics. No
// service is reached: each call is logged, and the leaderboard keeps the latest score it was sent.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class SA_Singleton<T> where T : new() {
	public static readonly T instance = new T();
}

public class UM_GameServiceManager {
	readonly Dictionary<string, long> scores = new();
	public void Connect() { Debug.Log("Game services connected"); }
	public void SubmitScore(string leaderboardId, long score) { scores[leaderboardId] = score; Debug.Log("SubmitScore " + leaderboardId + " " + score); }
	public void ShowLeaderBoardUI(string leaderboardId) { Debug.Log("Leaderboard " + leaderboardId + ": " + scores.GetValueOrDefault(leaderboardId)); }
}

public class UM_AdManager {
	public void Init() { Debug.Log("Ads initialised"); }
	public void StartInterstitialAd() { Debug.Log("Interstitial ad shown"); }
}

public static class UM_ShareUtility {
	// Like a share sheet, it opens the file, which must be there.
	public static void ShareMedia(string caption, string media) { File.OpenRead(media).Dispose(); Debug.Log("Share " + caption + " " + media); }
}

public static class GoogleAnalytics {
	public static void StartTracking() { Debug.Log("Analytics tracking"); }
}

public static class OneSignal {
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);
	public static void Init(string appId, string googleProjectNumber, NotificationReceived handler) { Debug.Log("OneSignal " + appId); }
}
