// Stand-in for the analytics SDK: sessions are opened under an application key and events with
// their parameters are kept in memory, in the order they came, instead of being sent.
using System.Collections.Generic;

namespace Analytics {
	public class AnalyticsEvent {
		public readonly string ApplicationKey;
		public readonly string Name;
		public readonly IDictionary<string, string> Parameters;

		public AnalyticsEvent(string applicationKey, string name, IDictionary<string, string> parameters) {
			ApplicationKey = applicationKey;
			Name = name;
			Parameters = parameters;
		}
	}

	public static class AnalyticsAgent {
		/// <summary>The key of the open session, null while none is open.</summary>
		public static string SessionKey { get; private set; }
		public static readonly List<AnalyticsEvent> Events = new List<AnalyticsEvent>();

		public static void StartSession(string applicationKey) {
			SessionKey = applicationKey;
		}

		public static void EndSession() {
			SessionKey = null;
		}

		/// <summary>The event is kept with the key of the open session.</summary>
		public static void LogEvent(string eventName, IDictionary<string, string> parameters) {
			Events.Add(new AnalyticsEvent(SessionKey, eventName, parameters));
		}
	}
}
