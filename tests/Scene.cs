using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the start's own scenes and plays them with its commands; the game's state is static, so each test starts afresh.
/// </summary>
public abstract class Scene {
	protected static void Load(string scene) {
		Program.Register();
		Random.InitState(7);
		PlayerPrefs.DeleteAll();
		Social.scores.Clear();
		Social.achievements.Clear();
		GlobalGame.BossCount = 0;
		GlobalGame.isResurrecting = false;
		GlobalGame.DeadsCount = 0;
		GlobalGame.PendingAd = false;
		GlobalGame.Garbages = 0;
		GlobalGame.limit = 6;
		Application.LoadLevel(scene);
	}

	protected static void Play(params string[] commands) {
		foreach(string command in commands) Assert.Null(Program.Run(command));
	}

	protected static GameObject Find(string name) {
		Transform found = Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == name || t.name == name + "(Clone)");
		return found != null ? found.gameObject : null;
	}

	protected static string Text(string name) {
		return Find(name).GetComponent<UILabel>().text;
	}

	protected static ControlController Player { get { return GlobalGame.Player; } }

	protected static string Clip(Component c) {
		return c.GetComponentInChildren<SkeletonAnimation>().AnimationName;
	}

	/// <summary>
	/// A copy of one of the Battle scene's prefabs at x on the player's lane; standing still unless moving.
	/// </summary>
	protected static GameObject Spawn(string prefab, float x, bool moving = false) {
		GeneratorIA gen = Object.FindObjectsOfType<GeneratorIA>()[0];
		GameObject can = gen.EnemiesPrefabs.First(p => p.name == "TrashCan");
		GameObject go = Object.Instantiate(gen.EnemiesPrefabs.Concat(gen.BossPrefabs).Concat(can.GetComponent<Pickups>().items).First(p => p.name == prefab));
		go.transform.position = new Vector3(x, -3, -3);
		if(!moving && go.GetComponent<IA>() != null) go.GetComponent<IA>().speed = 0;
		if(!moving && go.GetComponent<Pickups>() != null) go.GetComponent<Pickups>().speed = 0;
		if(!moving && go.GetComponent<Moto>() != null) go.GetComponent<Moto>().speed = 0;
		return go;
	}
}
