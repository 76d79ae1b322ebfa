/*
 * Holds the game's shared state in static members and acts as its event hub. Setters raise the
 * matching events: isStarted raises OnInit, isGameOver raises OnGameOver, Score raises
 * OnChangeScore and Combo raises OnChangeCombo. Combo, Garbages and MotoCounter also report
 * achievements at set values. Best and MotoCounter persist in PlayerPrefs, while the other statics
 * stay in memory across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GlobalGame {
	/// <summary>
	/// Lane band for spawned fighters and the player's depth; y is also written to z so lower lanes draw in front.
	/// </summary>
	public const float MinHight = -3.8f;
	public const float MaxHight = -2.2f;
	
	/// <summary>
	/// Set by ControlController.Awake; spawners and enemies read it without a null check, so it must be
	/// assigned before isStarted turns true.
	/// </summary>
	public static ControlController Player;

	/// <summary>
	/// Counts bosses spawned; GeneratorIA multiplies the next boss threshold by this count plus
	/// two.
	/// </summary>
	public static int BossCount = 0;
	public delegate void EventHandler();
	public delegate void EventHandlerD(Enums.Dir D);
	public delegate void EventHandlerDI(Enums.Dir D, int I);
	public delegate void EventHandlerI(int I);
	public static event EventHandler OnInit;
	public static event EventHandler OnGameOver;
	public static event EventHandler OnStartResurrection;
	public static event EventHandler OnEndResusrrection;

	public static event EventHandler OnChangeScore;
	public static event EventHandler OnChangeCombo;
	public static event EventHandler OnChangeLife;
	public static event EventHandler OnChangeBullet;

	public static event EventHandlerD OnCombo;
	public static event EventHandlerD OnFail;

	public static event EventHandlerDI OnScore;
	public static event EventHandlerI OnGetScore;

	static bool isGameOverR = false;
	public static bool isGameOver {
		get{ return isGameOverR;}
		set {
			isGameOverR = value; 
			// Each assignment of true raises OnGameOver again, even if the flag was already true;
			// assigning false only clears it.
			if(isGameOverR) {
				CastGameOver();
			}
		}
	}

	static bool isStartedR = false;
	/// <summary>
	/// Setting true raises OnInit, which starts enemy spawning anew for the run.
	/// </summary>
	public static bool isStarted {
		get{ return isStartedR;}
		set {
			isStartedR = value; 
			if(isStartedR) {
				CastInit();
			}
		}
	}

	/// <summary>
	/// While true, combo changes are dropped, and enemy or biker kills add no score and show no
	/// labels.
	/// </summary>
	public static bool isResurrecting = false;
	/// <summary>
	/// Once this many enemies are registered, GeneratorIA waits before spawning more.
	/// </summary>
	public static int limit = 6;
	/// <summary>
	/// IA adds itself on enable and removes itself on disable and on death; Moto does the same with
	/// currentMotos.
	/// </summary>
	public static List<IA> currentEnemies = new List<IA>();
	public static List<Pickups> currentPickups = new List<Pickups>();
	public static List<Moto> currentMotos = new List<Moto>();

	static int ScoreR = 0;
	public static int Score {
		get {return ScoreR;}
		// Every assignment raises OnChangeScore, even when the value is unchanged, and GeneratorIA
		// checks its boss threshold there.
		set {ScoreR = value; CastChangeScore();}
	}

	static int ComboR = 0;
	public static int Combo {
		get {return ComboR;}
		set {
			// During resurrection the assignment is dropped entirely, so the combo neither changes
			// nor raises events.
			if(!isResurrecting) {
				ComboR = value; 
				CastChangeCombo();
				// Achievements fire only on exact values: reaching 25 reports the first ID, but a
				// jump from 24 straight to 26 reports nothing.
				switch(ComboR) {
				case 25:
					GlobalServices.CastReportAchievement(GlobalServices.AchievementsIDs[0]);
					break;
				case 50:
					GlobalServices.CastReportAchievement(GlobalServices.AchievementsIDs[1]);
					break;
				case 100:
					GlobalServices.CastReportAchievement(GlobalServices.AchievementsIDs[2]);
					break;
				case 500:
					GlobalServices.CastReportAchievement(GlobalServices.AchievementsIDs[3]);
					break;
				}
			}
		}
	}

	public static int Best {
		// Read and written straight through PlayerPrefs under the key "Best", defaulting to 0.
		get {return PlayerPrefs.GetInt("Best", 0);}
		set {PlayerPrefs.SetInt("Best", value);}
	}
	
	/// <summary>
	/// Every Cast method invokes its event only when it has at least one subscriber, because
	/// invoking a null event would throw.
	/// </summary>
	public static void CastInit () {
		if(OnInit != null) {
			OnInit();
		}
	}

	public static void CastGameOver () {
		if(OnGameOver != null) {
			OnGameOver();
		}
	}

	public static void CastStartResurrection () {
		if(OnStartResurrection != null) {
			OnStartResurrection();
		}
	}

	public static void CastEndResurrection () {
		if(OnEndResusrrection != null) {
			OnEndResusrrection();
		}
	}

	public static void CastCombo (Enums.Dir D) {
		if(OnCombo != null) {
			OnCombo(D);
		}
	}

	public static void CastFail (Enums.Dir D) {
		if(OnFail != null) {
			OnFail(D);
		}
	}

	public static void CastScore (Enums.Dir D, int I) {
		if(OnScore != null) {
			OnScore(D, I);
		}
	}

	public static void CastChangeScore () {
		if(OnChangeScore != null) {
			OnChangeScore();
		}
	}

	public static void CastChangeLife () {
		if(OnChangeLife != null) {
			OnChangeLife();
		}
	}

	public static void CastChangeCombo () {
		if(OnChangeCombo != null) {
			OnChangeCombo();
		}
	}

	public static void CastChangeBullet () {
		if(OnChangeBullet != null) {
			OnChangeBullet();
		}
	}

	public static void CastGetScore (int I) {
		if(OnGetScore != null) {
			OnGetScore(I);
		}
	}

	static int GarbagesR = 0;
	public static int Garbages {
		get {return GarbagesR;}
		set {
			GarbagesR = value;
			// Only the exact value 30 reports the achievement.
			if(GarbagesR == 30) {
				GlobalServices.CastReportAchievement(GlobalServices.AchievementsIDs[4]);
			}
		}
	}

	/// <summary>
	/// MotoCounter++ reads the stored value and writes it back plus one; the achievement fires when
	/// the stored total becomes exactly 500.
	/// </summary>
	public static int MotoCounter {
		get {return PlayerPrefs.GetInt("MotoCounter", 0);}
		set {
			PlayerPrefs.SetInt("MotoCounter", value);
			if(value == 500) {
				GlobalServices.CastReportAchievement(GlobalServices.AchievementsIDs[5]);
			}
		}
	}

	static int DeadsCountR = 0;
	public static int DeadsCount {
		get {return DeadsCountR;}
		set {
			DeadsCountR = value;
			// Every second death resets the count and sets PendingAd: going from 0 to 1 does
			// nothing, and going from 1 to 2 stores 0 and sets the flag.
			if(DeadsCountR >= 2) {
				DeadsCountR = 0;
				PendingAd = true;
			}
		}
	}

	public static List<Attack> Attacks = new List<Attack>() {
		new Attack("Punch1", 0, 3f),
		new Attack("Punch2", 0, 3.5f),
		new Attack("Punch3", 10, 3.5f),
		new Attack("Punch4", 10, 3.5f),
		new Attack("Punch5", 20, 4.5f),
		new Attack("Kick1", 0, 3f),
		new Attack("Kick2", 0, 3.5f),
		new Attack("Kick3", 10, 3f),
		new Attack("Kick4", 10, 3.5f),
		new Attack("Kick5", 20, 4f),
		new Attack("Katana1", 5, 3f),
		new Attack("Katana2", 5, 3f),
        new Attack("Shot", 0, 10f)
	};

	public static bool PendingAd = false;
}
