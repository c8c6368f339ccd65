// Stand-in for the push service's OneSignal: keeps what Init is given, no network.
using System.Collections.Generic;

public static class OneSignal
{
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	public static string appId;
	public static NotificationReceived handler;

	public static void Init(string appId, string googleProjectNumber, NotificationReceived handler)
	{
		OneSignal.appId = appId;
		OneSignal.handler = handler;
	}
}
