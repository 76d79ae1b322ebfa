/*
 * Checks the narrower rules that play rests on, mostly as data-driven theories. Each row sets
 * GlobalGame and Player fields, spawns objects at x positions around the player, taps, and checks
 * which clip played and what changed. Besides strike reach and targeting, the tests cover depth
 * clamping, life and heal caps, boss thresholds, exact achievement counts, ad pacing, knockback,
 * spawn limits and the text front end started through Program.Main.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the game's play rests on.
/// </summary>
public class RuleTests : Scene {
	/// <summary>
	/// Row by row: at 3.5 the strike is a Shot; at 4.4 with combo 19 and no bullets it fails; combo
	/// 20 lets 4.4 land as Punch5 or Shot; 11 is out of reach.
	/// </summary>
	[Theory]
	[InlineData(3.5f, 0, 3, "Shot")]
	[InlineData(4.4f, 19, 0, "Fail")]
	[InlineData(4.4f, 20, 3, "Punch5|Shot")]
	[InlineData(11f, 0, 3, "Fail")]
	public void AttackNeedsStrictReachAndTheCombo(float distance, int combo, int bullets, string allowed) {
		Load("Battle");
		Play("left");
		GlobalGame.Combo = combo;
		Player.currentBullets = bullets;
		Spawn("Punky", -distance);
		Play("left");
		Assert.Contains(Clip(Player), allowed.Split('|'));
		// Expectations follow the clip: a Shot spends one bullet, so 3 becomes 2, and a Fail
		// zeroes the combo, so 19 becomes 0.
		Assert.Equal(Clip(Player) == "Shot" ? bullets - 1 : bullets, Player.currentBullets);
		Assert.Equal(Clip(Player) == "Fail" ? 0 : combo, GlobalGame.Combo);
	}

	[Fact]
	public void FiftiethStrikeIsPunch6WithNoTarget() {
		Load("Battle");
		Play("left");
		// A combo of 100 is a multiple of 50, so the strike is Punch6 even with nothing on the
		// right, and no enemy is marked.
		GlobalGame.Combo = 100;
		Play("right");
		Assert.Equal("Punch6", Clip(Player));
		Assert.Null(Player.currentEnemy);
	}

	[Theory]
	[InlineData("Punky", -2f, "TrashCan", -2f, "Punky")]
	[InlineData("Punky", -3f, "TrashCan", -2f, "TrashCan")]
	[InlineData("TrashCan", -2f, "Biker", -2f, "TrashCan")]
	[InlineData("Punky", -2f, "Biker", -1.5f, "Biker")]
	[InlineData("Punky", 2f, "Biker", -3f, "Biker")]
	[InlineData("Punky", -2f, "TrashCan", -2f, "Punky", "Biker", -2f)]
	[InlineData("Punky", -3f, "TrashCan", -2f, "TrashCan", "Biker", -2f)]
	[InlineData("Punky", -3f, "TrashCan", -2.5f, "Biker", "Biker", -1.5f)]
	public void NearestTargetOnTheTappedSide(string first, float firstX, string second, float secondX, string struck, string third = null, float thirdX = 0) {
		Load("Battle");
		Play("left");
		Spawn(first, firstX);
		Spawn(second, secondX);
		if(third != null) Spawn(third, thirdX);
		Play("left");
		Assert.Equal(struck + "(Clone)", Player.currentEnemy.name);
	}

	[Fact]
	public void StartShowsTheSceneAfterItsFirstFrame() {
		Load("Battle");
		StringWriter screen = new StringWriter();
		// With empty input Program.Main reads no commands, and its printed status line must show
		// three hash marks for lives and for bullets.
		System.Console.SetIn(new StringReader(""));
		System.Console.SetOut(screen);
		Program.Main(new[] { "Battle" });
		Assert.Contains("lives ### | bullets ### | score ", screen.ToString());
	}

	[Fact]
	public void DepthIsClampedToTheLanes() {
		Load("Battle");
		// Values are clamped to between -3.8 and -2.2: -4 becomes -3.8, -2 becomes -2.2, and -3 is
		// kept.
		Player.hight = -4;
		Assert.Equal(-3.8f, Player.hight);
		Player.hight = -2;
		Assert.Equal(-2.2f, Player.hight);
		Player.hight = -3;
		Assert.Equal(-3f, Player.hight);
	}

	[Fact]
	public void LifeAtZeroUsesTheKitElseKills() {
		Load("Battle");
		Play("left");
		GlobalGame.Combo = 5;
		// Losing a life resets the combo from 5 to 0. With the kit held, a life of -1 spends it,
		// restores 3 lives and sets invulnerability; without the kit, 0 kills and plays Fall.
		Player.currentLife = 2;
		Assert.Equal("Hit", Clip(Player));
		Assert.Equal(0, GlobalGame.Combo);
		Player.firstAidsKits = true;
		Play("wait 0.02");
		Assert.NotNull(Find("FirstAidKit"));
		Player.currentLife = -1;
		Assert.Equal(3, Player.currentLife);
		Assert.False(Player.firstAidsKits);
		Assert.True(Player.invulnerable);
		Assert.False(Player.isDead);
		Play("wait 0.02");
		Assert.Null(Find("FirstAidKit"));
		Player.currentLife = 0;
		Assert.True(Player.isDead);
		Assert.Equal("Fall", Clip(Player));
	}

	[Theory]
	[InlineData("Heal1", 1, 2)]
	[InlineData("Heal1", 3, 3)]
	[InlineData("Heal2", 1, 3)]
	[InlineData("Heal2", 2, 3)]
	[InlineData("Heal2", 3, 3)]
	public void HealsNeverPassThree(string item, int lives, int after) {
		Load("Battle");
		Play("left");
		Player.currentLife = lives;
		Spawn(item, 3);
		Play("wait 0.02", "click ItemButton");
		Assert.Equal(after, Player.currentLife);
	}

	[Fact]
	public void BulletRefillsKitArmsAndTheDeadPickNothing() {
		Load("Battle");
		Play("left");
		// A Bullet pickup refills bullets from 0 to 3 and Heal3 arms the kit. A dead player's
		// click then takes nothing: life stays 0 and the heal keeps its Wait clip.
		Player.currentBullets = 0;
		Spawn("Bullet", 3);
		Play("wait 0.02", "click ItemButton", "wait 0.5");
		Assert.Equal(3, Player.currentBullets);
		Spawn("Heal3", -3);
		Play("wait 0.02", "click ItemButton", "wait 0.5");
		Assert.True(Player.firstAidsKits);
		Player.firstAidsKits = false;
		Player.currentLife = 0;
		GameObject heal = Spawn("Heal1", 3);
		Play("wait 0.02", "click ItemButton");
		Assert.Equal(0, Player.currentLife);
		Assert.Equal("Wait", Clip(heal.transform));
	}

	[Fact]
	public void BossThresholdGrows() {
		Load("Battle");
		Play("left");
		GeneratorIA[] gens = Object.FindObjectsOfType<GeneratorIA>();
		GlobalGame.Score = 100;
		// After a score of 100 the two generators read 200 and 300. After 250 the first reads 800,
		// with three bosses counted and three labels present.
		Assert.Equal(new[] { 200, 300 }, gens.Select(g => g.scoreToSpawnBoss));
		GlobalGame.Score = 250;
		Assert.Equal(new[] { 800, 300 }, gens.Select(g => g.scoreToSpawnBoss));
		Assert.Equal(3, GlobalGame.BossCount);
		Assert.Equal(3, Object.FindObjectsOfType<BossLabel>().Length);
	}

	[Fact]
	public void AchievementsNeedTheExactCount() {
		Load("Battle");
		// Counts beside or past a threshold unlock nothing. Only the exact values 50, 30 and 500
		// report, in the order they were reached.
		GlobalGame.Combo = 24;
		GlobalGame.Combo = 26;
		GlobalGame.Garbages = 31;
		GlobalGame.MotoCounter = 501;
		Assert.Empty(Social.achievements);
		GlobalGame.Combo = 50;
		GlobalGame.Garbages = 30;
		GlobalGame.MotoCounter = 500;
		Assert.Equal(new[] { "Combo50", "Garbages30", "Bikers500" }, Social.achievements);
	}

	[Fact]
	public void PendingAdShowsAVideoAtTheNextGameOver() {
		Load("Battle");
		AdManager ads = Singletone<AdManager>.instance;
		int videos = ads.videos;
		// Each loop plays 1.5 seconds, dies and waits out game over. No video is counted before
		// the third death, and exactly one is counted after it.
		for(int death = 1; death <= 3; death++) {
			Assert.Equal(videos, ads.videos);
			Play("left", "wait 1.5");
			Player.currentLife = 0;
			Play("wait 2");
		}
		Assert.Equal(videos + 1, ads.videos);
	}

	[Fact]
	public void FighterHitButAliveIsKnockedBack() {
		Load("Battle");
		Play("left");
		// A quick strike lands while the boss winds up its punch, which the hit cancels.
		Player.GetComponent<SkeletonAnimation>().clipLength = 0.25f;
		// Spawned at -1.5, the boss takes one strike, drops to 2 lives, plays Hit and is pushed
		// past x -4.
		IA boss = Spawn("BossCalvo", -1.5f).GetComponent<IA>();
		Play("wait 0.1", "left", "wait 0.6");
		Assert.Equal("Hit", Clip(boss));
		Assert.Equal(2, boss.lifes);
		Assert.False(boss.isDead);
		Assert.True(boss.transform.position.x < -4);
	}

	[Fact]
	public void ReplayKeepsOneSpawnLoopASide() {
		Load("Battle");
		Play("left", "wait 1.1");
		Player.currentLife = 0;
		Play("wait 1.6", "left", "wait 1.3");
		// The last run's trash can and one spawn a side; the revive's Punch6 felled the last run's fighter.
		Assert.Equal(3, GlobalGame.currentEnemies.Count + GlobalGame.currentPickups.Count + GlobalGame.currentMotos.Count);
	}

	[Fact]
	public void SpawnsKeepTheLimitAndOneMarioOrMrT() {
		Load("Battle");
		Play("left");
		// With a limit of 3 and 0.1 second timers, the enemy count stops at 3. Raising the limit
		// to 40 gives more than ten enemies, and exactly one of them has either checked name
		// prefix.
		GlobalGame.limit = 3;
		foreach(GeneratorIA gen in Object.FindObjectsOfType<GeneratorIA>()) gen.time = 0.1f;
		Play("wait 1.5");
		Assert.Equal(3, GlobalGame.currentEnemies.Count);
		GlobalGame.limit = 40;
		Play("wait 1.5");
		Assert.True(GlobalGame.currentEnemies.Count > 10);
		Assert.Single(GlobalGame.currentEnemies, ia => ia.name.StartsWith("Mario") || ia.name.StartsWith("MrT"));
	}
}
