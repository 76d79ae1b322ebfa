// Stand-in for the analytics service: each report is logged as one line; the panel shown is kept.
using UnityEngine;

public static class Analytics {
	public static string panel;

	public static void ReportEvent(string category, string action) {
		Debug.Log("Analytics: " + category + " | " + action);
	}

	public static void ChangePanel(string name) {
		panel = name;
		Debug.Log("Analytics: panel " + name);
	}
}
