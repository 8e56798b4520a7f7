// Stand-in for the video ad service (UnityEngine.Advertisements). It plays nothing and reports each
// video as watched to the end, at once.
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
		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Ad shown: " + placementId);
			options.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
