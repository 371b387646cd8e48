// Stand-in for the Ultimate Mobile plug-in (UM_*): store, game services, share and pop-ups. No store,
// sign-in or share service is reached; each call prints what it does. The store answers every purchase
// unpaid: only a test's own call sets paid. Game services keep what is submitted while the program runs.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UM_PurchaseResult
{
	public bool isSuccess;
}

public class UM_InAppPurchaseManager
{
	public static UM_InAppPurchaseManager Client = new UM_InAppPurchaseManager();
	public bool IsConnected;
	public bool paid;
	public event Action<UM_PurchaseResult> OnPurchaseFinished;

	public void Connect() {
		IsConnected = true;
		Debug.Log("store: connected");
	}

	public void Purchase(string productId) {
		Debug.Log("store: purchase " + productId + (paid ? ", paid" : ", unpaid"));
		// The result event fires right away, inside Purchase and before it returns; the real store
		// can only report a purchase later, once the platform's purchase dialog has finished.
		OnPurchaseFinished?.Invoke(new UM_PurchaseResult { isSuccess = paid });
	}

	public void Consume(string productId) {
		Debug.Log("store: consumed " + productId);
	}

	public void FinishTransaction(string productId) {
		Debug.Log("store: transaction finished " + productId);
	}
}

public enum UM_ConnectionState { DISCONNECTED, CONNECTED }

public class UM_GameServiceManager
{
	public static UM_GameServiceManager Instance = new UM_GameServiceManager();
	public UM_ConnectionState ConnectionSate;
	public Dictionary<string, int> scores = new Dictionary<string, int>();
	public List<string> achievements = new List<string>();

	public void Connect() {
		ConnectionSate = UM_ConnectionState.CONNECTED;
		Debug.Log("game services: signed in");
	}

	public void SubmitScore(string leaderboardId, int score) {
		scores[leaderboardId] = score;
		Debug.Log("game services: score " + score + " submitted to " + leaderboardId);
	}

	public void UnlockAchievement(string achievementId) {
		if (!achievements.Contains(achievementId)) {
			achievements.Add(achievementId);
			Debug.Log("game services: achievement " + achievementId + " unlocked");
		}
	}

	public void ShowAchievementsUI() {
		Debug.Log("game services: achievements [" + string.Join(", ", achievements) + "]");
	}

	public void ShowLeaderBoardUI(string leaderboardId) {
		Debug.Log("game services: leaderboard " + leaderboardId + " [" + (scores.ContainsKey(leaderboardId) ? scores[leaderboardId] : 0) + "]");
	}
}

public class UM_NotificationController
{
	public static UM_NotificationController Instance = new UM_NotificationController();

	public void ShowNotificationPoup(string title, string message) {
		Debug.Log("pop-up: " + title + " / " + message);
	}
}

public static class UM_ShareUtility
{
	public static void ShareMedia(string caption, string message, Texture2D media) {
		Debug.Log("share: " + caption + " / " + message + " / picture " + media.width + "x" + media.height);
	}
}
