using System.Collections.Generic;
using Analytics;

/// <summary>
/// Hands sessions and events to the analytics SDK under the key Game picks for the build.
/// </summary>
public static class Tracker {
	public static void StartSession() {
		AnalyticsAgent.StartSession(Game.FLURRY_KEY);
	}

	public static void EndSession() {
		AnalyticsAgent.EndSession();
	}

	public static void LogEvent(string eventName) {
		AnalyticsAgent.LogEvent(eventName, new Dictionary<string, string>());
	}

	public static void LogEvent(string eventName, string parameterName, string parameterValue) {
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters[parameterName] = parameterValue;
		AnalyticsAgent.LogEvent(eventName, parameters);
	}

	public static void Click(string buttonName) {
		LogEvent("Click", "name", buttonName);
	}
}
