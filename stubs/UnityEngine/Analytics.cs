// Stand-in for the Unity engine: UnityEngine.Analytics. No analytics service is reached; each
// event is logged with its parameters.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static partial class Analytics
	{
		static string userId = string.Empty;

		public static AnalyticsResult SetUserId (string tuserId) {
			userId = tuserId;
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult CustomEvent (string customEventName, IDictionary<string, object> eventData) {
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, object> pair in eventData) {
				parts.Add(pair.Key + ": " + string.Format(CultureInfo.InvariantCulture, "{0}", pair.Value));
			}
			Debug.Log("Analytics event: " + customEventName + " {" + string.Join(", ", parts) + "}");
			return AnalyticsResult.Ok;
		}
	}
}
