// The start: does Unity's part. It builds the game's scenes from the project's components and plays them, one command a line from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Register appends to lists in Application that have no duplicate check, so this flag makes
	/// repeated calls add each scene only once.
	/// </summary>
	static bool registered;

	public static void Main(string[] args) {
		// Scenes must be registered before LoadLevel, since loading looks the name up in the
		// registered list and logs an error if it isn't there.
		Register();
		Application.LoadLevel(args.Length > 0 ? args[0] : "Logo");
		// One frame runs before the first printout so that every object has had Start before Show
		// reads it; Start only happens inside a frame.
		Application.RunFrame();
		Console.WriteLine(Show());
		string line;
		// Reading stops at end of input, and blank lines are skipped without running a frame.
		while((line = Console.ReadLine()) != null) {
			if(line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			// Run returns text only on a bad command, and then no frame has run; otherwise the
			// screen is printed after its frames.
			Console.WriteLine(Run(line) ?? Show());
		}
	}

	/// <summary>
	/// The scenes in build order.
	/// </summary>
	public static void Register() {
		if(registered) return;
		registered = true;
		// The order of these calls sets each scene's index, which loading passes to
		// OnLevelWasLoaded: Logo 0, MainMenu 1, Battle 2, Inventory 3.
		Application.AddScene("Logo", Logo);
		Application.AddScene("MainMenu", MainMenu);
		Application.AddScene("Battle", Battle);
		Application.AddScene("Inventory", Inventory);
	}

	/// <summary>
	/// Plays one command: left, right, click NAME, key K, set NAME VALUE or wait SECONDS. Gives back what was wrong, or null.
	/// </summary>
	public static string Run(string line) {
		// Splitting on single spaces means doubled spaces give empty words: "click  Play" has an
		// empty arg and finds nothing.
		string[] words = line.Trim().Split(' ');
		string arg = words.Length > 1 ? words[1] : "";
		int frames = 1;
		float number = 0;
		// The lookup runs for every command, even ones that never use a target; for "wait 2" it
		// searches for an object named "2" and ignores the result.
		GameObject target = Find(arg);
		switch(words[0]) {
		case "left":
		case "right":
			// A click at a quarter or three quarters of the screen width at mid height; with an
			// 800 by 600 screen, "left" presses at (200, 300) and "right" at (600, 300).
			Input.SetMouseButtonDown(new Vector3(UnityEngine.Screen.width * (words[0] == "left" ? 0.25f : 0.75f), UnityEngine.Screen.height / 2f, 0));
			break;
		case "click":
			if(target == null) return "Nothing called " + arg;
			// The message reaches every enabled component on the found object; if none has
			// OnClick, nothing happens and no error is returned.
			target.SendMessage("OnClick");
			break;
		case "key":
			KeyCode key;
			// Matching ignores case, and TryParse also accepts a plain number, so "key 5" gives
			// the KeyCode whose value is 5 even where no key has that name.
			if(!Enum.TryParse(arg, true, out key)) return "No key " + arg;
			Input.SetKeyDown(key);
			break;
		case "set":
			UISlider slider = target != null ? target.GetComponent<UISlider>() : null;
			UIToggle toggle = target != null ? target.GetComponent<UIToggle>() : null;
			string value = words.Length > 2 ? words[2] : "";
			// The slider is tried first; on an object with both a slider and a toggle, "on" fails
			// to parse as a number and falls through to the toggle.
			if(slider != null && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) slider.value = number;
			else if(toggle != null && (value == "on" || value == "off")) toggle.value = value == "on";
			else return "Can't set " + arg + " to " + value;
			break;
		case "wait":
			if(!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return "Wait how long? " + arg;
			// Seconds become whole frames: with Time.deltaTime at 0.02, "wait 1" runs 50 frames
			// and "wait 0.01" rounds to 0 or 1. A zero or negative result runs no frame at all.
			frames = (int)Math.Round(number / Time.deltaTime);
			break;
		default:
			return "Unknown command: " + line.Trim();
		}
		// Every other command runs exactly one frame, so the input set above is seen by Update and
		// then cleared at the end of that frame.
		for(int i = 0; i < frames; i++) Application.RunFrame();
		return null;
	}

	/// <summary>
	/// The first active object of that name, or of that name cloned.
	/// </summary>
	static GameObject Find(string name) {
		// Only objects whose whole hierarchy is active are searched, in creation order, so a
		// hidden panel or anything under the inactive Prefabs holder is never found. The "(Clone)"
		// match finds copies made by Instantiate.
		foreach(Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			if(t.name == name || t.name == name + "(Clone)") return t.gameObject;
		return null;
	}

	static string F(float f) {
		// Up to two decimals with trailing zeros dropped: 0.5 gives "0.5", 1/3 gives "0.33" and 2
		// gives "2". Adding 0f turns negative zero into positive zero.
		return (f + 0f).ToString("0.##", CultureInfo.InvariantCulture);
	}

	static string Marks(UIToggle[] toggles) {
		string s = "";
		// One mark per toggle in array order; on, on, off gives "##-".
		foreach(UIToggle t in toggles) s += t.value ? "#" : "-";
		return s;
	}

	/// <summary>
	/// What the screen shows, read from the widgets and objects themselves.
	/// </summary>
	public static string Show() {
		List<string> lines = new List<string>();
		// The header shows the loaded scene name, then any sound settings and the banner on the
		// same line.
		string head = "[" + Application.loadedLevelName + "]";
		foreach(SoundManager sm in UnityEngine.Object.FindObjectsOfType<SoundManager>())
			head += " music " + sm.Music.clip.name + " " + F(sm.Music.volume) + ", effects " + F(sm.FxAudio.volume);
		if(Find("Banner") != null) head += " | banner";
		lines.Add(head);
		foreach(GuiManager gm in UnityEngine.Object.FindObjectsOfType<GuiManager>())
			if(gm.name == "GuiManager") lines.Add("panel " + (Find("MainPanel") != null ? "Main: Play Settings Exit" : "Settings: Back"));
		foreach(OptionManager om in UnityEngine.Object.FindObjectsOfType<OptionManager>())
			lines.Add("Music " + F(om.Music.value) + " | SoundFx " + F(om.FxSound.value) + " | Vibration " + (om.Vibration.value ? "on" : "off"));
		foreach(LifeCounter lc in UnityEngine.Object.FindObjectsOfType<LifeCounter>()) {
			// ComboCounter, ShowTuto and GetScore are read from the same object as the
			// LifeCounter, which in Battle is HUD; all four must be there.
			ComboCounter cc = lc.GetComponent<ComboCounter>();
			ShowTuto st = lc.GetComponent<ShowTuto>();
			lines.Add("lives " + Marks(lc.lifeToggles) + " | bullets " + Marks(lc.bulletToggles) + " | score " + lc.scoreLab.text + " | best " + lc.bestLab.text
				+ " | combo " + cc.lab.text + (cc.lab.text.Length > 0 ? (cc.lab.color.Equals(cc.Red) ? " red" : " yellow") : "")
				+ " | gain " + lc.GetComponent<GetScore>().scoreLab.text + (lc.firstAidskits.activeSelf ? " | first-aid kit" : "")
				+ (st.tuto.activeSelf ? " | TAP LEFT OR RIGHT" : "") + (st.gameOver.activeSelf ? " | GAME OVER" : "") + (Find("Secret") != null ? " | SECRET" : ""));
		}
		List<string> popups = new List<string>();
		// Each active LabelManager is listed by its object's name, so a spawned popup shows as,
		// for example, "ScoreRight(Clone)".
		foreach(LabelManager lm in UnityEngine.Object.FindObjectsOfType<LabelManager>()) popups.Add(lm.name);
		if(popups.Count > 0) lines.Add("popups " + string.Join(" ", popups));
		foreach(SkeletonAnimation ske in UnityEngine.Object.FindObjectsOfType<SkeletonAnimation>())
			lines.Add(ske.name + " x " + F(ske.transform.position.x) + " " + ske.AnimationName);
		foreach(Moto moto in UnityEngine.Object.FindObjectsOfType<Moto>())
			lines.Add(moto.name + " x " + F(moto.transform.position.x));
		foreach(UIItemSlot slot in UnityEngine.Object.FindObjectsOfType<UIItemSlot>())
			lines.Add(slot.name + ": " + slot.label.text);
		foreach(InvAttachmentPoint point in UnityEngine.Object.FindObjectsOfType<InvAttachmentPoint>()) {
			Transform[] held = point.GetComponentsInChildren<Transform>();
			// The list begins with the point's own Transform, so index 1 is its first active
			// child, which is shown as what it holds.
			lines.Add(point.name + " holds " + (held.Length > 1 ? held[1].name : "nothing"));
		}
		if(UIItemSlot.held != null) lines.Add("held: " + UIItemSlot.held.name);
		return string.Join("\n", lines);
	}

	/// <summary>
	/// During scene building, new objects are only queued and have no Awake or OnEnable until the
	/// builder returns; then all are woken together.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		// The parent is set before the local position, so a zero local position puts the child
		// exactly at its parent's position.
		if(parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		// Deactivating after creation means an object made inactive never gets Awake until
		// something activates it.
		go.SetActive(active);
		return go;
	}

	static SkeletonAnimation Skeleton(GameObject go, string clip) {
		SkeletonAnimation ske = go.AddComponent<SkeletonAnimation>();
		ske.animationName = clip;
		return ske;
	}

	static UILabel Label(string name, GameObject parent) {
		return Make(name, parent).AddComponent<UILabel>();
	}

	static UIToggle[] Toggles(string name, GameObject parent) {
		UIToggle[] toggles = new UIToggle[3];
		// The toggles are named with a 1-based suffix, such as Life1 to Life3.
		for(int i = 0; i < 3; i++) toggles[i] = Make(name + (i + 1), parent).AddComponent<UIToggle>();
		return toggles;
	}

	static void Button(string name, GameObject parent, MonoBehaviour target, string method, params object[] args) {
		// Adds a UIButton whose onClick list holds one EventDelegate for the given target, method
		// and arguments.
		Make(name, parent).AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method, args));
	}

	static void Logo() {
		PreLoad preLoad = Make("PreLoad").AddComponent<PreLoad>();
		preLoad.time = 2;
		preLoad.Scene = "MainMenu";
		GameObject sound = Make("SoundManager");
		SoundManager sm = sound.AddComponent<SoundManager>();
		sm.Music = sound.AddComponent<AudioSource>();
		sm.FxAudio = sound.AddComponent<AudioSource>();
		// The clips are listed with MenuTheme first and BattleTheme second.
		sm.clip = new AudioClip[] { new AudioClip("MenuTheme"), new AudioClip("BattleTheme") };
	}

	static void MainMenu() {
		GuiManager gm = Make("GuiManager").AddComponent<GuiManager>();
		// The settings panel is built inactive, so at first only the main panel's buttons can be
		// found by a click command.
		GameObject main = Make("MainPanel"), settings = Make("SettingsPanel", null, false);
		Button("Play", main, gm, "Play");
		// Settings and Back both call OnOff with the two panels in opposite order.
		Button("Settings", main, gm, "OnOff", settings, main);
		Button("Exit", main, gm, "Exit");
		Button("Back", settings, gm, "OnOff", main, settings);
		// OptionManager is on the inactive settings panel, so it stays unawakened until that panel
		// is first shown.
		OptionManager om = settings.AddComponent<OptionManager>();
		om.UseVibration = true;
		om.Music = Make("Music", settings).AddComponent<UISlider>();
		om.FxSound = Make("SoundFx", settings).AddComponent<UISlider>();
		om.Vibration = Make("Vibration", settings).AddComponent<UIToggle>();
		GameObject hide = Make("HideBannerPls");
		// The banner is a child of HideBannerPls, and Show reports it whenever it is active.
		hide.AddComponent<HideBannerPls>().GO = Make("Banner", hide);
	}

	static GameObject Fighter(string name, GameObject parent, int lifes, int score) {
		GameObject go = Make(name, parent);
		Skeleton(go, "Walk");
		// The renderer size is what the camera visibility test uses; the collider is a smaller 2
		// by 2 box used for touching.
		go.AddComponent<MeshRenderer>().size = new Vector3(2, 3, 0);
		AudioSource punch = go.AddComponent<AudioSource>();
		go.AddComponent<Collider>().size = new Vector3(2, 2, 0);
		IA ia = go.AddComponent<IA>();
		// Regular enemies get 1 life and 10 points, while bosses built below get 3 lives and 50
		// points.
		ia.lifesR = lifes;
		ia.speed = 2;
		ia.time = 1;
		ia.score = score;
		go.AddComponent<AnimationIA>();
		go.AddComponent<ChangeVolumenFx>().audioFx = new AudioSource[] { punch };
		return go;
	}

	static GameObject Popup(string name, GameObject parent) {
		GameObject go = Make(name, parent);
		go.AddComponent<UILabel>();
		go.AddComponent<LabelManager>();
		// The Delete event is set at 0.6 s, the same as the clip length, so it comes at the clip's
		// end.
		AnimationEvent end = new AnimationEvent { functionName = "Delete", time = 0.6f };
		go.AddComponent<Animation>().clip = new AnimationClip { name = "Rise", length = 0.6f, events = new AnimationEvent[] { end } };
		return go;
	}

	static void Battle() {
		// Templates go under an inactive holder, so they never run or collide. Cloning copies each
		// object's own active flag, and a clone has no parent, so the copies come out active.
		GameObject prefabs = Make("Prefabs", null, false), hud = Make("HUD");

		GameObject player = Make("Player");
		player.tag = "Character";
		// The player starts at y -3, the same value given to hightR below.
		player.transform.position = new Vector3(0, -3, -3);
		Skeleton(player, "Wait");
		player.AddComponent<MeshRenderer>().size = new Vector3(2, 3, 0);
		player.AddComponent<AudioSource>();
		player.AddComponent<Collider>().size = new Vector3(2, 2, 0);
		ControlController cc = player.AddComponent<ControlController>();
		cc.speed = 2;
		cc.hightR = -3;
		AnimationController ac = player.AddComponent<AnimationController>();
		ac.audioClips = new AudioClip[8];
		string[] sounds = { "Whoosh", "Shot", "Slash1", "Slash2", "Hit1", "Hit2", "Hit3", "HitStrong" };
		for(int i = 0; i < 8; i++) ac.audioClips[i] = new AudioClip(sounds[i]);
		player.AddComponent<CharacterInput>();
		// The secret message starts hidden under HUD; Show prints SECRET once it is active.
		player.AddComponent<ShowSecret>().msg = Make("Secret", hud, false);
		Make("Shadow").AddComponent<CopyBone>().ToCopy = player.transform;

		GameObject rig = Make("CameraRig");
		// The camera is a child at the rig's own position, so it follows whatever moves the rig.
		rig.transform.position = new Vector3(0, 1, -10);
		rig.AddComponent<CamFollow>().target = player.transform;
		GameObject cam = Make("Main Camera", rig);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		ShakeGO shake = cam.AddComponent<ShakeGO>();
		shake.duration = 0.5f;
		shake.magnitude = 0.3f;

		GameObject button = Make("ItemButton", prefabs);
		button.AddComponent<UIButton>();
		GameObject[] items = new GameObject[4];
		for(int i = 0; i < 4; i++) {
			// Indexes 0 to 3 map to Bullet, Heal1, Heal2 and Heal3, so each item template is named
			// after its kind.
			items[i] = Make(((Enums.Items)i).ToString(), prefabs);
			Skeleton(items[i], "Wait");
			items[i].AddComponent<AudioSource>();
			GetItem gi = items[i].AddComponent<GetItem>();
			gi.itemType = (Enums.Items)i;
			gi.UIroot = hud.transform;
			gi.itemButtonPrefab = button;
			gi.RR = new Rect { width = 64, height = 64 };
			items[i].AddComponent<AnimationItem>();
		}
		GameObject can = Make("TrashCan", prefabs);
		Skeleton(can, "Walk");
		can.AddComponent<MeshRenderer>().size = new Vector3(1.5f, 1.5f, 0);
		can.AddComponent<Collider>().size = new Vector3(1.5f, 1.5f, 0);
		Pickups pickups = can.AddComponent<Pickups>();
		pickups.speed = 1.5f;
		pickups.items = items;
		can.AddComponent<AnimationPickups>();
		GameObject bike = Make("Biker", prefabs);
		bike.AddComponent<MeshRenderer>().size = new Vector3(2, 2, 0);
		bike.AddComponent<Collider>().size = new Vector3(2, 1.5f, 0);
		Moto moto = bike.AddComponent<Moto>();
		moto.speed = 4;
		moto.score = 20;
		GameObject rider = Make("Rider", bike);
		Skeleton(rider, "Walk");
		rider.AddComponent<AnimationBiker>();
		// Eight spawn choices: six fighters, with the trash can at index 3 and the biker at index
		// 6.
		GameObject[] enemies = {
			Fighter("Punky", prefabs, 1, 10), Fighter("Mario", prefabs, 1, 10), Fighter("Calvo", prefabs, 1, 10), can,
			Fighter("Bitch", prefabs, 1, 10), Fighter("MrT", prefabs, 1, 10), bike, Fighter("Gorilla", prefabs, 1, 10)
		};
		string[] bossNames = { "BossBitch", "BossPunky", "BossCalvo", "BossMrT", "BossGorilla", "BossMario" };
		GameObject[] bosses = new GameObject[6];
		for(int i = 0; i < 6; i++) {
			bosses[i] = Fighter(bossNames[i], prefabs, 3, 50);
			GameObject label = Make("BossLabel", bosses[i]);
			label.AddComponent<BossLabel>();
			// Substring(4) drops the "Boss" prefix, so "BossMrT" is labelled "MrT".
			label.AddComponent<UILabel>().text = bossNames[i].Substring(4);
		}
		// The loop runs for side -1 and then side 1, making a left and a right set. As children of
		// the rig they move with the camera: generators at x -12 and 12, end stages at x -16 and
		// 16 and y -4.
		for(int side = -1; side <= 1; side += 2) {
			GeneratorIA gen = Make(side < 0 ? "GeneratorLeft" : "GeneratorRight", rig).AddComponent<GeneratorIA>();
			gen.transform.localPosition = new Vector3(side * 12, 0, 0);
			gen.delay = 1;
			gen.time = 3;
			gen.scoreToSpawnBoss = 100;
			gen.EnemiesPrefabs = enemies;
			gen.BossPrefabs = bosses;
			GameObject end = Make(side < 0 ? "EndStageLeft" : "EndStageRight", rig);
			end.tag = "EndStage";
			end.transform.localPosition = new Vector3(side * 16, -4, 0);
			// Each end stage is a thin, tall box, 1 wide and 10 high, tagged EndStage.
			end.AddComponent<Collider>().size = new Vector3(1, 10, 0);
		}

		BackgroundManager bm = Make("Background").AddComponent<BackgroundManager>();
		bm.separation = 20;
		bm.backgrounds = new IsVisible[3];
		for(int i = 0; i < 3; i++) {
			GameObject tile = Make("Tile" + (i + 1), bm.gameObject);
			// The tiles sit at x -20, 0 and 20 with a width of 20, so they meet edge to edge,
			// matching the separation of 20.
			tile.transform.localPosition = new Vector3((i - 1) * 20, 1, 0);
			tile.AddComponent<MeshRenderer>().size = new Vector3(20, 10, 0);
			bm.backgrounds[i] = tile.AddComponent<IsVisible>();
		}

		LifeCounter lc = hud.AddComponent<LifeCounter>();
		lc.lifeToggles = Toggles("Life", hud);
		lc.bulletToggles = Toggles("Bullet", hud);
		lc.scoreLab = Label("Score", hud);
		lc.bestLab = Label("Best", hud);
		lc.firstAidskits = Make("FirstAidKit", hud);
		ComboCounter combo = hud.AddComponent<ComboCounter>();
		combo.lab = Label("Combo", hud);
		combo.toChangeColors = new UILabel[] { combo.lab };
		combo.toHide = new GameObject[] { Make("ComboFrame", hud) };
		combo.anim = combo.lab.gameObject.AddComponent<Animation>();
		combo.anim.clip = new AnimationClip { name = "Pulse", length = 0.3f };
		// The pulse clip lasts 0.3 s and plays only when something starts it.
		combo.anim.playAutomatically = false;
		combo.Red = new Color(1, 0, 0, 1);
		// Red is the colour Show compares against to print "red"; any other colour prints as
		// yellow.
		combo.Yellow = new Color(1, 0.92f, 0.016f, 1);
		GenCombo gc = hud.AddComponent<GenCombo>();
		gc.uiRoot = hud.transform;
		// Score popups are listed right first and left second.
		gc.scorePrefab = new GameObject[] { Popup("ScoreRight", prefabs), Popup("ScoreLeft", prefabs) };
		gc.comboPrefab = Popup("ComboPopup", prefabs);
		gc.missPrefab = Popup("MissPopup", prefabs);
		hud.AddComponent<GetScore>().scoreLab = Label("LastGain", hud);
		ShowTuto tuto = hud.AddComponent<ShowTuto>();
		tuto.tuto = Make("Tutorial", hud);
		tuto.gameOver = Make("GameOver", hud, false);
		tuto.hud = hud;
		// The HUD's GuiManager exists only for the Exit button; Show skips it because its object
		// is named HUD.
		Button("Exit", hud, hud.AddComponent<GuiManager>(), "Exit");
	}

	static void Inventory() {
		GameObject prefabs = Make("Prefabs", null, false);
		InvDatabase db = Make("ItemDatabase").AddComponent<InvDatabase>();
		string[] names = { "Sword", "Shield", "Helmet", "Armor" };
		InvBaseItem.Slot[] slots = { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Head, InvBaseItem.Slot.Body };
		// Ids run from 0 to 3; minimum levels are 1, 6, 11 and 16 and maximum levels 10, 20, 30
		// and 40, and each item has an inactive model template.
		for(int i = 0; i < 4; i++)
			db.items.Add(new InvBaseItem { id = i, name = names[i], slot = slots[i], minItemLevel = 1 + i * 5, maxItemLevel = 10 + i * 10, attachment = Make(names[i] + "Model", prefabs) });
		GameObject hero = Make("Character");
		InvEquipment equipment = hero.AddComponent<InvEquipment>();
		// Ids 0 and 2 are the Sword and the Helmet in the database above.
		hero.AddComponent<EquipItems>().itemIDs = new int[] { 0, 2, 9 };
		foreach(InvBaseItem.Slot slot in slots) {
			// Names come from the slot enum, such as WeaponPoint and WeaponSlot; the points hang
			// under the character, while the UI slots are root objects.
			Make(slot + "Point", hero).AddComponent<InvAttachmentPoint>().slot = slot;
			UIEquipmentSlot es = Make(slot + "Slot").AddComponent<UIEquipmentSlot>();
			es.equipment = equipment;
			es.slot = slot;
			es.label = es.gameObject.AddComponent<UILabel>();
		}
		Make("RandomItem").AddComponent<EquipRandomItem>().equipment = equipment;
		UIItemStorage storage = Make("Storage").AddComponent<UIItemStorage>();
		// Four storage slots are made, numbered 0 to 3, to match maxItemCount.
		storage.maxItemCount = 4;
		for(int i = 0; i < 4; i++) {
			UIStorageSlot ss = Make("Storage" + i, storage.gameObject).AddComponent<UIStorageSlot>();
			ss.storage = storage;
			ss.slot = i;
			ss.label = ss.gameObject.AddComponent<UILabel>();
		}
	}
}
