/*
 * Drives the game end to end through the Scene base class: each test loads a scene, steps it with
 * Play commands (waits, taps, clicks, keys), then checks scene names, animation clips, HUD texts,
 * saved preferences and the shared counters on GlobalGame. Many tests write straight to fields
 * such as GlobalGame.Score, GlobalGame.limit or Player.currentLife to put the game in a state, and
 * then assert how it reacts. The order matters, because the state is set before the wait that lets
 * the game respond. Some tests redirect standard error to a StringWriter so they can read the
 * game's logged messages.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing the game does, from the splash screen to the inventory.
/// </summary>
public class JobTests : Scene {
	[Fact]
	public void SplashLoadsTheMenuAfterItsTime() {
		Load("Logo");
		// The two waits bracket the switch: the scene is still Logo after 1.9 seconds and is
		// MainMenu by 2.1, so the change falls between those times.
		Play("wait 1.9");
		Assert.Equal("Logo", Application.loadedLevelName);
		Play("wait 0.2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MusicFollowsTheSceneAndTheSavedVolumes() {
		Load("Logo");
		Play("wait 0.02");
		// Last() takes the final SoundManager found, and that same instance is checked across the
		// following level loads, so its music must follow each newly loaded scene.
		SoundManager sm = Object.FindObjectsOfType<SoundManager>().Last();
		Assert.Equal("MenuTheme", sm.Music.clip.name);
		Application.LoadLevel("Battle");
		Assert.Equal("BattleTheme", sm.Music.clip.name);
		// The volumes are saved before the fighter is spawned. Within the 0.1 second wait, the
		// music, the shared effects source and the new fighter's own AudioSource must all report
		// them.
		PlayerPrefs.SetFloat("Music", 0.3f);
		PlayerPrefs.SetFloat("SoundFx", 0.5f);
		GameObject punky = Spawn("Punky", -4);
		AudioSource fx = punky.GetComponent<AudioSource>();
		Play("wait 0.1");
		Assert.Equal(0.3f, sm.Music.volume);
		Assert.Equal(0.5f, sm.FxAudio.volume);
		Assert.Equal(0.5f, fx.volume);
		Assert.False(fx.mute);
		// Moving the fighter out to x 40 must mute its effects within one short wait.
		punky.transform.position = new Vector3(40, -3, -3);
		Play("wait 0.02");
		Assert.True(fx.mute);
		Application.LoadLevel("MainMenu");
		Assert.Equal("MenuTheme", sm.Music.clip.name);
	}

	[Fact]
	public void MenuButtonsSwitchPanelsAndScenes() {
		Load("MainMenu");
		AdManager ads = Singletone<AdManager>.instance;
		// Counts are compared with this starting value. Opening and closing Settings must add two
		// interstitials, and the trip to Battle and back adds one more, three in all.
		int asked = ads.interstitials;
		Assert.Null(Find("Banner"));
		Play("click Settings");
		Assert.Equal("Settings", Analytics.panel);
		// The Play button is absent while the Settings panel is open, and Analytics.panel names
		// the panel now shown.
		Assert.Null(Find("Play"));
		Play("click Back");
		Assert.Equal("Default", Analytics.panel);
		Assert.Equal(asked + 2, ads.interstitials);
		Play("click Play");
		Assert.Equal("Battle", Application.loadedLevelName);
		Play("click Exit");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(asked + 3, ads.interstitials);
	}

	[Fact]
	public void SettingsShowAndSaveTheOptions() {
		Load("MainMenu");
		PlayerPrefs.SetFloat("SoundFx", 0.4f);
		PlayerPrefs.SetInt("Vibration", 0);
		Play("click Settings");
		// This test never sets Music, so 0.8 is the value expected when it is unset, while SoundFx
		// and Vibration show the values just saved.
		Assert.Equal(0.8f, Find("Music").GetComponent<UISlider>().value);
		Assert.Equal(0.4f, Find("SoundFx").GetComponent<UISlider>().value);
		Assert.False(Find("Vibration").GetComponent<UIToggle>().value);
		// A changed control must write through to PlayerPrefs at once, and the toggle's on state
		// is stored as the int 1.
		Play("set Music 0.2", "set Vibration on");
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("Music", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("Vibration", 0));
	}

	[Fact]
	public void FirstTapStartsTheRunWithoutStriking() {
		Load("Battle");
		Play("wait 0.1");
		Assert.NotNull(Find("Tutorial"));
		// The first tap removes the tutorial and starts the run, but it strikes nothing: the
		// player stays in Wait and invulnerable, with 3 lives, 3 bullets, score 0 and an empty
		// combo text.
		Play("left");
		Assert.Null(Find("Tutorial"));
		Assert.Equal("Wait", Clip(Player));
		Assert.True(Player.invulnerable);
		Assert.Equal(3, Player.currentLife);
		Assert.Equal(3, Player.currentBullets);
		Assert.Equal("0", Text("Score"));
		Assert.Equal("", Text("Combo"));
		Assert.True(Find("Life3").GetComponent<UIToggle>().value);
		Play("wait 0.15");
		// The mesh renderer is disabled 0.15 seconds in. After a further second, spawned clones
		// must stand on both sides of x 0.
		Assert.False(Player.GetComponent<MeshRenderer>().enabled);
		Play("wait 1");
		// Spawned objects are recognised by the "(Clone)" suffix that Unity gives to instantiated
		// copies.
		float[] xs = Object.FindObjectsOfType<Transform>().Where(t => t.name.EndsWith("(Clone)")).Select(t => t.position.x).ToArray();
		Assert.Contains(xs, x => x < 0);
		Assert.Contains(xs, x => x > 0);
	}

	[Fact]
	public void TapStrikesTheNearestTargetOrFails() {
		Load("Battle");
		Play("left");
		// Punky is placed 2 units to the left, so the second left tap has a target and plays one
		// of the four strike clips instead of Fail.
		IA punky = Spawn("Punky", -2).GetComponent<IA>();
		Play("left");
		Assert.Contains(Clip(Player), new[] { "Punch1", "Punch2", "Kick1", "Kick2" });
		Assert.Equal(punky.transform, Player.currentEnemy);
		Play("wait 0.5");
		Assert.True(punky.isDead);
		Assert.Equal(1, GlobalGame.Combo);
		// After the kill the player has moved left past x -1. A right tap with nothing on that
		// side fails, resets the combo from 1 to 0 and shows the miss popup.
		Assert.True(Player.transform.position.x < -1);
		Play("right");
		Assert.Equal("Fail", Clip(Player));
		Assert.Equal(0, GlobalGame.Combo);
		Assert.NotNull(Find("MissPopup"));
	}

	[Fact]
	public void FightersWalkUpAndPunchThePlayer() {
		Load("Battle");
		// Standard error is captured so the death message can be checked.
		StringWriter log = new StringWriter();
		System.Console.SetError(log);
		Play("left");
		// A limit of 0 stops the generators from adding fighters, so only this Punky comes at the
		// player, and one life means its first landed punch kills.
		GlobalGame.limit = 0;
		Player.currentLife = 1;
		IA punky = Spawn("Punky", -6, true).GetComponent<IA>();
		Play("wait 0.5");
		// Spawned at x -6, the fighter faces right with a positive x scale and is walking between
		// -5 and -3 after half a second. Four seconds in, it has reached the player.
		Assert.Equal(Enums.Dir.Right, punky.direction);
		Assert.True(punky.transform.localScale.x > 0);
		Assert.InRange(punky.transform.position.x, -5, -3);
		Assert.Equal("Walk", Clip(punky));
		Play("wait 3.5");
		Assert.True(punky.reach);
		Assert.True(Player.isDead);
		Assert.Contains("Player killed by enemy: Punky", log.ToString());
	}

	[Fact]
	public void BossComesAtTheThresholdAndReportsItsDeath() {
		Load("Battle");
		Play("left");
		// A score of 99 brings no boss, while 100 brings one within 0.1 seconds. The boss is found
		// through its BossLabel child, whose x scale must point the way the boss faces.
		GlobalGame.Score = 99;
		Assert.Empty(Object.FindObjectsOfType<BossLabel>());
		GlobalGame.Score = 100;
		Play("wait 0.1");
		IA boss = Object.FindObjectsOfType<BossLabel>()[0].transform.parent.GetComponent<IA>();
		Transform label = boss.GetComponentInChildren<BossLabel>().transform;
		Assert.Equal(boss.direction == Enums.Dir.Right, label.localScale.x > 0);
		// After ReceiveDamage(true), the boss's name without "(Clone)" must appear among the
		// reported achievements, and its label must be hidden.
		boss.ReceiveDamage(true);
		Play("wait 0.02");
		Assert.Contains(boss.name.Replace("(Clone)", ""), Social.achievements);
		Assert.False(label.gameObject.activeSelf);
	}

	[Fact]
	public void ComboCountsHitsAndEvery50thStrikeHitsAll() {
		Load("Battle");
		Play("left");
		GlobalGame.limit = 0;
		Spawn("Punky", -2);
		// One kill makes the combo 1, shown in yellow with a popup.
		Play("left", "wait 0.5");
		ComboCounter counter = Find("HUD").GetComponent<ComboCounter>();
		Assert.Equal("1", Text("Combo"));
		Assert.Equal(counter.Yellow, counter.lab.color);
		Assert.NotNull(Find("ComboPopup"));
		// At 50 the label turns red, and the next strike is Punch6, which shakes the camera and
		// kills the fighters at -6 and 7. Those two kills take the combo from 50 to 52.
		GlobalGame.Combo = 50;
		Assert.Equal(counter.Red, counter.lab.color);
		IA calvo = Spawn("Calvo", -6).GetComponent<IA>(), bitch = Spawn("Bitch", 7).GetComponent<IA>();
		Play("right");
		Assert.Equal("Punch6", Clip(Player));
		Play("wait 0.3");
		Assert.NotEqual(0, Camera.main.transform.localPosition.x);
		Play("wait 0.2");
		Assert.True(calvo.isDead && bitch.isDead);
		Assert.Equal(52, GlobalGame.Combo);
	}

	[Fact]
	public void KillScoresAndTheBestIsKept() {
		Load("Battle");
		Play("left");
		Spawn("Punky", -2);
		Play("left", "wait 0.6");
		// A Punky kill is worth 10 and is shown as both the score and the last gain. Another 0.6
		// seconds clears the ScoreLeft and combo popups.
		Assert.Equal("10", Text("Score"));
		Assert.Equal("10", Text("LastGain"));
		Assert.NotNull(Find("ScoreLeft"));
		Play("wait 0.6");
		Assert.Null(Find("ScoreLeft"));
		Assert.Null(Find("ComboPopup"));
		// Dying with a score of 10 and then reloading Battle must show 10 as the best.
		Player.currentLife = 0;
		Application.LoadLevel("Battle");
		Play("wait 0.02");
		Assert.Equal("10", Text("Best"));
	}

	[Fact]
	public void TrashCanRollsBreaksAndDropsAnItem() {
		Load("Battle");
		Play("left");
		// The can at 15.6 must be gone within 0.2 seconds, while the one at -4 rolls right. The ==
		// null checks use Unity's overloaded equality, which reports destroyed objects as null.
		GameObject atTheEnd = Spawn("TrashCan", 15.6f), can = Spawn("TrashCan", -4, true);
		Play("wait 0.2");
		Assert.True(atTheEnd == null);
		Assert.True(can.transform.position.x > -4);
		Play("left", "wait 0.5");
		// Striking the can plays Hit, counts one garbage and drops exactly one GetItem, and the
		// can is removed half a second later.
		Assert.Equal("Hit", Clip(can.transform));
		Assert.Equal(1, GlobalGame.Garbages);
		Assert.Single(Object.FindObjectsOfType<GetItem>());
		Play("wait 0.5");
		Assert.True(can == null);
	}

	[Fact]
	public void ItemButtonPicksTheItemUp() {
		Load("Battle");
		Play("left");
		Player.currentLife = 1;
		// The item button appears on the heal's side, right of 0. Two clicks still add only one
		// life, from 1 to 2, and the untouched bullet is gone after about five seconds.
		GameObject heal = Spawn("Heal1", 3), bullet = Spawn("Bullet", -3);
		Play("wait 0.1");
		GameObject button = Find("ItemButton");
		Assert.True(button.transform.position.x > 0);
		Play("click ItemButton", "click ItemButton");
		Assert.Equal(2, Player.currentLife);
		Assert.Equal("item_pick", Clip(heal.transform));
		Play("wait 0.5");
		Assert.True(heal == null && button == null);
		Assert.False(bullet == null);
		Play("wait 4.5");
		Assert.True(bullet == null);
	}

	[Fact]
	public void BikerHitsOnContactAndDiesToOneStrike() {
		Load("Battle");
		Play("left");
		GlobalGame.limit = 0;
		int bikers = GlobalGame.MotoCounter;
		GameObject bike = Spawn("Biker", -4.5f, true);
		Play("left");
		// The biker at -4.5 is met with a Shot. The kill scores 20 and bumps MotoCounter, the
		// rider detaches and falls, the rider is gone after 0.6 seconds and the bike two seconds
		// after that.
		Assert.Equal("Shot", Clip(Player));
		Play("wait 0.5");
		Assert.Equal(20, GlobalGame.Score);
		Assert.Equal(bikers + 1, GlobalGame.MotoCounter);
		GameObject rider = Find("Rider");
		Assert.Equal("Fall", Clip(rider.transform));
		Assert.Null(rider.transform.parent);
		Play("wait 0.6");
		Assert.True(rider == null);
		Play("wait 2");
		Assert.True(bike == null);
		Assert.Equal(3, Player.currentLife);
		// A biker that reaches the player on contact takes one life, from 3 to 2.
		Spawn("Biker", -5, true);
		Play("wait 0.6");
		Assert.Equal(2, Player.currentLife);
	}

	[Fact]
	public void DeathEndsTheRunAndShowsGameOver() {
		Load("Battle");
		Play("left");
		GlobalGame.Score = 40;
		Player.currentLife = 2;
		// Writing currentLife triggers the reaction at once: at 2 the player plays Hit and the
		// third life icon is cleared.
		Assert.Equal("Hit", Clip(Player));
		Assert.False(Find("Life3").GetComponent<UIToggle>().value);
		Assert.True(Find("Life2").GetComponent<UIToggle>().value);
		// At 0 the player dies, and the score of 40 is sent to the first leaderboard and kept as
		// the best before any wait. GameOver shows by 0.6 seconds and gives way to the tutorial
		// 1.3 seconds later.
		Player.currentLife = 0;
		Assert.True(Player.isDead);
		Assert.Equal(40, Social.scores[GlobalServices.LeaderboardsIDs[0]]);
		Assert.Equal(40, GlobalGame.Best);
		Play("wait 0.6");
		Assert.Equal("Lie", Clip(Player));
		Assert.NotNull(Find("GameOver"));
		Assert.Null(Find("Tutorial"));
		Play("wait 1.3");
		Assert.Null(Find("GameOver"));
		Assert.NotNull(Find("Tutorial"));
	}

	[Fact]
	public void ReplayResurrectsWithPunch6() {
		Load("Battle");
		Play("left");
		GlobalGame.Score = 30;
		Player.currentLife = 0;
		Play("wait 2");
		IA punky = Spawn("Punky", -2).GetComponent<IA>();
		// A tap after death revives the player: Stand, isResurrecting, 3 lives and a score of 0.
		// The revival's Punch6 then kills the Punky at -2 without adding score or combo, and
		// isResurrecting clears within about 4.3 seconds.
		Play("left");
		Assert.Equal("Stand", Clip(Player));
		Assert.True(GlobalGame.isResurrecting);
		Assert.Equal(3, Player.currentLife);
		Assert.Equal(0, GlobalGame.Score);
		Play("wait 0.5");
		Assert.Equal("Punch6", Clip(Player));
		Play("wait 0.5");
		Assert.True(punky.isDead);
		Assert.Equal(0, GlobalGame.Score);
		Assert.Equal(0, GlobalGame.Combo);
		Assert.Null(Find("ComboPopup"));
		Play("wait 3.3");
		Assert.False(GlobalGame.isResurrecting);
	}

	[Fact]
	public void AchievementsReachTheGameServices() {
		Load("Battle");
		Play("left");
		// One kill lifts the combo from 24 to 25, and that alone must report just the first ID in
		// GlobalServices.AchievementsIDs.
		GlobalGame.Combo = 24;
		Spawn("Punky", -2);
		Play("left", "wait 0.5");
		Assert.Equal(new[] { GlobalServices.AchievementsIDs[0] }, Social.achievements);
	}

	[Fact]
	public void CameraFollowsAndTheStageKeepsUp() {
		Load("Battle");
		Play("wait 0.1");
		// With the player moved to x 30, the camera catches up within 3 seconds and the shadow
		// matches exactly. IsVisible tiles must sit at 0, 20 and 40, and Secret appears at 501 but
		// not at 30.
		Player.transform.position = new Vector3(30, -3, -3);
		Play("wait 3");
		Assert.InRange(Camera.main.transform.position.x, 29, 31);
		Assert.Equal(30, Find("Shadow").transform.position.x);
		float[] tiles = Object.FindObjectsOfType<IsVisible>().Select(t => t.transform.position.x).OrderBy(x => x).ToArray();
		Assert.Equal(new float[] { 0, 20, 40 }, tiles);
		Assert.Null(Find("Secret"));
		Player.transform.position = new Vector3(501, -3, -3);
		Play("wait 0.02");
		Assert.NotNull(Find("Secret"));
	}

	[Fact]
	public void TestKeysPlayTheirAnimations() {
		Load("Battle");
		Play("left", "key E");
		Assert.Equal("Katana2", Clip(Player));
		Assert.True(Player.isAttacking);
		Play("key Q");
		Assert.Equal("Wait", Clip(Player));
		Assert.False(Player.isAttacking);
		Play("key U");
		Assert.Equal("Punch6", Clip(Player));
		Assert.False(Player.isAttacking);
		Play("key I", "wait 0.3", "key I", "wait 1");
		Assert.Equal(Vector3.zero, Camera.main.transform.localPosition);
	}

	[Fact]
	public void InventoryEquipsSwapsAndAttaches() {
		Load("Inventory");
		StringWriter log = new StringWriter();
		System.Console.SetError(log);
		Play("wait 0.02");
		// The load logs the unresolvable item ID 9 yet fills the other slots, and the sword model
		// hangs under WeaponPoint.
		Assert.Contains("Can't resolve the item ID of 9", log.ToString());
		Assert.Contains("Sword", Text("WeaponSlot"));
		Assert.Contains("Helmet", Text("HeadSlot"));
		Assert.Equal("", Text("BodySlot"));
		Assert.Equal(Find("WeaponPoint").transform, Find("SwordModel").transform.parent);
		// Clicking the filled weapon slot unequips it and removes the model, while the helmet
		// stays after its click. The sword then shows in Storage0, and RandomItem must change at
		// least one slot label.
		Play("click WeaponSlot");
		Assert.Equal("", Text("WeaponSlot"));
		Assert.Null(Find("SwordModel"));
		Play("click HeadSlot");
		Assert.Contains("Helmet", Text("HeadSlot"));
		Play("click Storage0");
		Assert.Contains("Sword", Text("Storage0"));
		string[] before = Object.FindObjectsOfType<UIEquipmentSlot>().Select(s => s.label.text).ToArray();
		Play("click RandomItem");
		Assert.NotEqual(before, Object.FindObjectsOfType<UIEquipmentSlot>().Select(s => s.label.text).ToArray());
	}
}
