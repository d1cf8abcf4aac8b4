// Stand-in for Stan's Assets Google Analytics (SA.Analytics.Google): the event-hit client. There is
// no analytics service here; a hit is only written to the log.
using UnityEngine;

namespace SA.Analytics.Google
{
	public static class Manager
	{
		public static GoogleAnalyticsClient Client { get; } = new GoogleAnalyticsClient();
	}

	public class GoogleAnalyticsClient
	{
		public void SendEventHit(string category, string action, string label = null, int value = -1, bool interactionHit = true)
		{
			Debug.Log("Analytics event: " + category + "/" + action);
		}
	}
}
