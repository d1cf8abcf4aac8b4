// Stand-in for the OneSignal push SDK: only the log-level enum and the notification delegate that
// the vendored OneSignalPlatform interface (src/OneSignalPlatform.cs) names. There is no push service here.
public static class OneSignal
{
	public enum LOG_LEVEL { }

	public delegate void NotificationReceived(string notificationJson);
}
