using UnityEngine;

public static class GlobalServices {
	/// <summary>
	/// Index 0 is the best score board.
	/// </summary>
	public static string[] LeaderboardsIDs = new string[] {
		"BestScore"
	};

	/// <summary>
	/// 0-3 combo 25, 50, 100 and 500; 4 thirty trash cans in a run; 5 five hundred bikers; 6-11 the bosses.
	/// </summary>
	public static string[] AchievementsIDs = new string[] {
		"Combo25",
		"Combo50",
		"Combo100",
		"Combo500",
		"Garbages30",
		"Bikers500",
		"BossBitch",
		"BossPunky",
		"BossCalvo",
		"BossMrT",
		"BossGorilla",
		"BossMario"
	};

	public static void CastSubmitScore (string id, int score) {
		Social.ReportScore(score, id, (bool success) => {
			Debug.Log("Score " + score + " to " + id + ": " + success);
		});
	}

	public static void CastReportAchievement (string id) {
		Social.ReportProgress(id, 100, (bool success) => {
			Debug.Log("Achievement " + id + ": " + success);
		});
	}
}
