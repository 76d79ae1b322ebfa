// Stand-in for Unity's static services: Time, Input, Screen, Random, PlayerPrefs, Debug and Social (the game services).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get { return 0.02f; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	/// <summary>
	/// A press lasts one frame; the start sets it before the frame is played.
	/// </summary>
	public static class Input {
		static bool mouseDown;
		static List<KeyCode> keys = new List<KeyCode>();

		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		public static void SetMouseButtonDown(Vector3 position) {
			mouseDown = true;
			mousePosition = position;
		}

		public static void SetKeyDown(KeyCode key) { keys.Add(key); }

		internal static void Clear() {
			mouseDown = false;
			keys.Clear();
		}
	}

	public static class Random {
		static System.Random r = new System.Random();

		public static void InitState(int seed) { r = new System.Random(seed); }

		/// <summary>
		/// The max is excluded.
		/// </summary>
		public static int Range(int min, int max) { return max <= min ? min : r.Next(min, max); }

		/// <summary>
		/// The max is included.
		/// </summary>
		public static float Range(float min, float max) { return min + value * (max - min); }

		public static float value { get { return r.Next(16777217) / 16777216f; } }
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue) { return prefs.ContainsKey(key) ? (int)prefs[key] : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static float GetFloat(string key, float defaultValue) { return prefs.ContainsKey(key) ? (float)prefs[key] : defaultValue; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	/// <summary>
	/// The platform's game services: the best score of each leaderboard and the achievements reported.
	/// </summary>
	public static class Social {
		public static Dictionary<string, long> scores = new Dictionary<string, long>();
		public static List<string> achievements = new List<string>();

		public static void ReportScore(long score, string board, Action<bool> callback) {
			if(!scores.ContainsKey(board) || scores[board] < score) scores[board] = score;
			Debug.Log("Social: score " + score + " to " + board);
			callback(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			if(progress >= 100 && !achievements.Contains(achievementID)) achievements.Add(achievementID);
			Debug.Log("Social: " + achievementID + " at " + progress + "%");
			callback(true);
		}
	}
}
