// Stand-in for Unity Ads (UnityEngine.Advertisements): always ready; no ad service is reached. Show with
// options reports the result to its callback (finished, unless a test sets another); plain Show logs the
// interstitial.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static ShowResult result = ShowResult.Finished;

		public static bool IsReady(string placementId = null) {
			return true;
		}

		public static void Show() {
			Debug.Log("ad: interstitial shown");
		}

		public static void Show(string placementId, ShowOptions options) {
			Debug.Log("ad: " + placementId + " shown, " + result);
			options.resultCallback(result);
		}
	}
}
