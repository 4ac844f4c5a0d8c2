// Stand-in for the GameAnalytics SDK (a service that is not here): each event is only
// printed with Debug.Log, nothing is sent.
namespace GA
{
	public static class API
	{
		public static class Business
		{
			public static void NewEvent(string eventName, string currency, int amount)
			{
				UnityEngine.Debug.Log("GA Business: " + eventName + " " + amount + " " + currency);
			}
		}

		public static class Design
		{
			public static void NewEvent(string eventName)
			{
				UnityEngine.Debug.Log("GA Design: " + eventName);
			}
		}

		public static class Error
		{
			public static void NewEvent(GA_Error.SeverityType severity, string message)
			{
				UnityEngine.Debug.Log("GA Error: " + severity + ": " + message);
			}
		}
	}

	public class GA_Error
	{
		public enum SeverityType { critical, error, warning, info, debug }
	}
}
