// The example host: it plays the engine's part for the scripts in src/. It builds the game's three levels,
// turns typed commands into frames, clicks, touches, keys, contacts and animation events, and says what
// changed in the scene after each command.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Host {
	/// <summary>
	/// BuildHouse turns each name into a sprite of that name, in this order, for the player's slot
	/// list; a slot's report line shows that name, so Kunci1 in slot 1 reads "buttonSlot1 sprite:
	/// Kunci1".
	/// </summary>
	static readonly string[] itemNames = { "Kunci1", "Pintu1", "Kunci2", "Pintu2", "Ikan", "Kunci3", "Pintu3", "Bebek", "Kunci4", "Pintu4",
		"Kucing", "Gunting", "Jaket", "KunciLemari", "KunciEmas", "Kunci5", "Pintu5", "Kardus", "PintuKeluar" };
	/// <summary>
	/// Every object Make has built for the current level; each builder clears it, and destroyed
	/// entries stay but compare equal to null, so Find and Snapshot skip them.
	/// </summary>
	readonly List<GameObject> objects = new List<GameObject>();
	readonly List<string> output = new List<string>();
	/// <summary>
	/// The last snapshot taken; Compare diffs against it and replaces it, and Frame resets it when
	/// a level loads.
	/// </summary>
	Dictionary<string, string> shown = new Dictionary<string, string>();
	/// <summary>
	/// Raised on every Frames call, so each tap or hold presents a finger id that no earlier touch
	/// used.
	/// </summary>
	int fingers;

	/// <summary>
	/// Starts at level 0, prints what the first frame produced, then runs one command per input
	/// line until the input ends.
	/// </summary>
	public static void Main() {
		Host host = new Host(0);
		host.Report().ForEach(Console.WriteLine);
		string line;
		while ((line = Console.ReadLine()) != null) {
			host.Run(line).ForEach(Console.WriteLine);
		}
	}

	/// <summary>
	/// LoadLevel only records the request; the frame run here ends by building that level and
	/// reporting "level N loaded". Application is static, so each new Host registers the same three
	/// builders again.
	/// </summary>
	public Host(int level) {
		Application.RegisterLevel(0, BuildSplash);
		Application.RegisterLevel(1, BuildMenu);
		Application.RegisterLevel(2, BuildHouse);
		Application.LoadLevel(level);
		Frame();
	}

	/// <summary>
	/// A missing word, a bad number or an unknown key name throws inside Do and goes to the error
	/// stream; the report is still returned, and an empty line fails the same way at words[0].
	/// </summary>
	public List<string> Run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			Do(words);
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
			Console.Error.WriteLine("unknown command: " + line);
		}
		return Report();
	}

	/// <summary>
	/// Every command but wait and key names an object in its second word; an unknown name is
	/// reported by Find and skipped without a frame, even when the command word is unknown too.
	/// </summary>
	void Do(string[] words) {
		if (words[0] == "wait") {
			Frames(int.Parse(words[1]), null);
			return;
		}
		if (words[0] == "key") {
			Input.Press(Enum.Parse<KeyCode>(words[1]));
			Frame();
			return;
		}
		GameObject target = Find(words[1]);
		if (target == null) {
			return;
		}
		switch (words[0]) {
		case "click":
			// The press lasts this one frame only, since RunFrame clears the input at its end.
			Input.Click(target.transform.position);
			Frame();
			break;
		case "tap":
			// A tap is two frames: one with the finger on the target and one with it lifted.
			Frames(1, target);
			break;
		case "hold":
			// For example, hold buttonLeft 7 runs eight frames: seven touched and one lifted.
			Frames(int.Parse(words[2]), target);
			break;
		case "enter":
		case "exit":
			// Contact messages go straight to Player's scripts with no frame run; what they change
			// still shows, because Run's Report compares once more. Only entering needs a
			// touchable target, so leaving a since-disabled one still arrives.
			if (words[0] == "exit" || Touchable(target)) {
				Find("Player")?.SendMessage(words[0] == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D", target.GetComponent<Collider2D>());
			}
			break;
		case "hit":
		case "leave":
			if (words[0] == "leave" || Touchable(target)) {
				Find("Player")?.SendMessage(words[0] == "hit" ? "OnCollisionEnter2D" : "OnCollisionExit2D", new Collision2D(target.transform));
			}
			break;
		case "event":
			// Stands in for an animation event: the method named by the third word is called on
			// each script of the target, again without a frame.
			target.SendMessage(words[2], null);
			break;
		case "move":
			// Only x and y change; children of the target move by the same amount through the
			// Transform setter.
			target.transform.position = new Vector3(float.Parse(words[2]), float.Parse(words[3]), target.transform.position.z);
			break;
		default:
			throw new FormatException();
		}
	}

	GameObject Find(string name) {
		// A picked and destroyed item equals null and is no longer found; among duplicate names
		// the earliest made wins.
		GameObject found = objects.FirstOrDefault(gameObject => gameObject != null && gameObject.name == name);
		if (found == null) {
			Console.Error.WriteLine("unknown name: " + name);
		}
		return found;
	}

	// Physics makes no contact with a disabled collider or an inactive object.
	static bool Touchable(GameObject target) {
		// Make gives every object a Collider2D, so GetComponent is not null here.
		return target.activeInHierarchy && target.GetComponent<Collider2D>().enabled;
	}

	// A new finger, when there is a target, rests on it for each frame and is lifted for one more.
	void Frames(int count, GameObject target) {
		fingers++;
		for (int i = 0; i < count; i++) {
			if (target != null) {
				Input.touches = new[] { new Touch { fingerId = fingers, position = target.transform.position } };
			}
			Frame();
		}
		if (target != null) {
			Frame();
		}
	}

	void Frame() {
		// A snapshot of the new level replaces shown, so none of its objects is reported as new
		// and none of the old level's as destroyed.
		if (Application.RunFrame()) {
			output.Add("level " + Application.loadedLevel + " loaded");
			// The screen outlives the level: a change in the frame that loaded it is still said.
			string screen = shown.GetValueOrDefault("screen");
			shown = Snapshot();
			// On the constructor's first load shown is still empty, screen is null and the current
			// size is used, so nothing about the screen is reported then.
			shown["screen"] = screen ?? shown["screen"];
		}
		Compare();
	}

	List<string> Report() {
		Compare();
		List<string> lines = new List<string>(output);
		output.Clear();
		return lines;
	}

	// What changed since the last look goes to the output.
	void Compare() {
		Dictionary<string, string> now = Snapshot();
		foreach (KeyValuePair<string, string> item in now) {
			if (!shown.TryGetValue(item.Key, out string before) || before != item.Value) {
				output.Add(item.Key + ": " + item.Value);
			}
		}
		// Keys with a space are details of an object, so only whole objects are reported
		// destroyed; a detail key that vanishes is not reported.
		foreach (string key in shown.Keys.Where(key => !key.Contains(' ') && !now.ContainsKey(key))) {
			output.Add(key + ": destroyed");
		}
		shown = now;
	}

	Dictionary<string, string> Snapshot() {
		Dictionary<string, string> state = new Dictionary<string, string>();
		state["screen"] = Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full screen" : "");
		foreach (GameObject gameObject in objects.Where(gameObject => gameObject != null)) {
			string name = gameObject.name;
			// activeSelf, not activeInHierarchy: a child of a hidden panel still reads shown.
			state[name] = gameObject.activeSelf ? "shown" : "hidden";
			state[name + " position"] = Format(gameObject.transform.position);
			state[name + " scale"] = Format(gameObject.transform.localScale);
			Collider2D collider = gameObject.GetComponent<Collider2D>();
			state[name + " collider"] = (collider.enabled ? "" : "off, ") + (collider.isTrigger ? "trigger" : "solid");
			TextMesh text = gameObject.GetComponent<TextMesh>();
			if (text != null) {
				state[name + " text"] = text.text;
			}
			SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
			if (renderer != null) {
				state[name + " sprite"] = renderer.sprite == null ? "none" : renderer.sprite.name;
				state[name + " color"] = FormattableString.Invariant($"({renderer.color.r}, {renderer.color.g}, {renderer.color.b})");
			}
			Animator animator = gameObject.GetComponent<Animator>();
			if (animator != null) {
				foreach (KeyValuePair<string, bool> item in animator.bools) {
					state[name + " " + item.Key] = item.Value.ToString();
				}
				for (int i = 0; i < animator.triggers.Count; i++) {
					// Numbered from 1 in the order the animator holds them, as in "Locker trigger
					// 1: buka"; forces below are numbered the same way.
					state[name + " trigger " + (i + 1)] = animator.triggers[i];
				}
			}
			Rigidbody2D body = gameObject.GetComponent<Rigidbody2D>();
			if (body != null) {
				state[name + " velocity"] = Format(body.velocity);
				state[name + " kinematic"] = body.isKinematic.ToString();
				for (int i = 0; i < body.forces.Count; i++) {
					state[name + " force " + (i + 1)] = Format(body.forces[i]);
				}
			}
			AudioSource audio = gameObject.GetComponent<AudioSource>();
			if (audio != null) {
				state[name + " sound"] = audio.isPlaying ? "playing" : "stopped";
			}
			Animation animation = gameObject.GetComponent<Animation>();
			if (animation != null) {
				state[name + " animation"] = animation.enabled ? "on" : "off";
			}
		}
		return state;
	}

	static string Format(Vector3 vector) {
		// Only x and y, with at most two decimals and a dot under every culture, as in (-0.5, 0)
		// or (14.6, 105.12).
		return FormattableString.Invariant($"({vector.x:0.##}, {vector.y:0.##})");
	}

	// Each object of a level stands at its own point, and has a collider there.
	GameObject Make(string name, GameObject parent = null, bool active = true) {
		GameObject made = new GameObject(name);
		// Spaced by the count before this object joins, so positions restart at (0, -10) on each
		// level; the position is set before the parent, so parenting does not shift it.
		made.transform.position = new Vector3(2 * objects.Count, -10);
		made.transform.parent = parent?.transform;
		made.AddComponent<Collider2D>();
		made.SetActive(active);
		objects.Add(made);
		return made;
	}

	T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() {
		return Make(name, parent, active).AddComponent<T>();
	}

	GameObject MainCamera() {
		GameObject camera = Make("MainCamera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera;
	}

	/// <summary>
	/// A panel starts hidden, and children made under it stay inactive in hierarchy until it is
	/// shown.
	/// </summary>
	GameObject Panel(string name) {
		GameObject panel = Make(name, null, false);
		panel.AddComponent<Camera>();
		return panel;
	}

	void BuildSplash() {
		objects.Clear();
		// The tests see level 1 loaded on the 150th frame after the splash.
		MainCamera().AddComponent<Splash>().counter = 150;
		Add<ButtonNewGame>("buttonNewGame");
	}

	void BuildMenu() {
		objects.Clear();
		MainMenu menu = MainCamera().AddComponent<MainMenu>();
		menu.buttonNew = Make("buttonNew").transform;
		menu.buttonAbout = Make("buttonAbout").transform;
		menu.buttonSetting = Make("buttonSetting").transform;
		GameObject about = Panel("aboutScreen");
		about.AddComponent<AboutScreen>().buttonClose = Make("aboutClose", about).GetComponent<Collider2D>();
		menu.aboutScreen = about.transform;
		GameObject setting = Panel("settingScreen");
		setting.AddComponent<SettingScreen>().buttonClose = Make("settingClose", setting).GetComponent<Collider2D>();
		menu.settingScreen = setting.transform;
	}

	void BuildHouse() {
		objects.Clear();
		Camera secondCamera = Add<Camera>("secondCamera");
		Make("Kanan", secondCamera.gameObject, false);
		SpriteRenderer[] slots = new SpriteRenderer[4];
		for (int i = 0; i < slots.Length; i++) {
			slots[i] = Add<SpriteRenderer>("buttonSlot" + (i + 1));
		}
		Color grey = new Color(0.5f, 0.5f, 0.5f);
		SpriteRenderer[] missions = new[] { "misijaket", "misibebek", "misimawar" }.Select(name => Add<SpriteRenderer>(name)).ToArray();
		foreach (SpriteRenderer mission in missions) {
			mission.color = grey;
		}
		GameObject pauseScreen = Panel("pauseScreen");
		Pause pause = pauseScreen.AddComponent<Pause>();
		pause.backtomenu = Make("backtomenu", pauseScreen).transform;
		pause.resume = Make("resume", pauseScreen).transform;

		GameObject lockerPanel = Panel("lockerPanel");
		lockerPanel.AddComponent<Animator>();
		Locker locker = lockerPanel.AddComponent<Locker>();
		// The code 1, 2, 3, 4 that the locker test enters by clicking text1 once through text4
		// four times.
		locker.password1 = 1;
		locker.password2 = 2;
		locker.password3 = 3;
		locker.password4 = 4;
		locker.text1 = Add<TextMesh>("text1", lockerPanel);
		locker.text2 = Add<TextMesh>("text2", lockerPanel);
		locker.text3 = Add<TextMesh>("text3", lockerPanel);
		locker.text4 = Add<TextMesh>("text4", lockerPanel);
		locker.closebutton = Make("closebutton", lockerPanel).GetComponent<Collider2D>();

		ConversationHandler conversation = Add<ConversationHandler>("conversation");
		conversation.Locker = lockerPanel.transform;
		conversation.textblue = Bubble("textblue");
		conversation.textblueline1 = Add<TextMesh>("textblueline1", conversation.textblue);
		conversation.textblueline2 = Add<TextMesh>("textblueline2", conversation.textblue);
		conversation.textpink = Bubble("textpink");
		conversation.textpinkline1 = Add<TextMesh>("textpinkline1", conversation.textpink);
		conversation.textpinkline2 = Add<TextMesh>("textpinkline2", conversation.textpink);

		GameObject player = Make("Player");
		player.transform.position = new Vector3(0, 0);
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<AudioSource>();
		PlayerControl control = player.AddComponent<PlayerControl>();
		control.playerSprite = Make("playerSprite", player).transform;
		control.playerSprite.gameObject.AddComponent<Animator>();
		control.speed = 0.5f;
		control.jumpStrength = 300;
		control.maxLeft = -2;
		control.maxRight = 2;
		control.goingUpStrength = 8;
		control.pushStrength = 50;
		control.secondCamera = secondCamera;
		control.slotcontainer = slots;
		control.slotlist = itemNames.Select(name => new Sprite { name = name }).ToArray();
		control.buttonSlot1 = slots[0].transform;
		control.buttonSlot2 = slots[1].transform;
		control.buttonSlot3 = slots[2].transform;
		control.buttonSlot4 = slots[3].transform;
		control.buttonLeft = Make("buttonLeft").transform;
		control.buttonRight = Make("buttonRight").transform;
		control.buttonAction = Make("buttonAction").transform;
		control.buttonPause = Make("buttonPause").transform;
		control.misijaket = missions[0];
		control.misibebek = missions[1];
		control.misimawar = missions[2];
		control.pauseScreen = pauseScreen.transform;
		control.conversationHandler = conversation;
		control.Locker = lockerPanel.transform;
		control.bathroom = Make("bathroom", null, false).transform;
		control.bedroom = Make("bedroom", null, false).transform;
		control.secretroom = Make("secretroom", null, false).transform;

		foreach (string name in ("Kunci1 Pintu1 tv lemaridibuka Saklar LemariKunci lemaridibuka2 Pintu2 Kulkas LemariDapur Kunci3 Pintu3 PintuKamarMandi Curtain"
				+ " Kunci4 Pintu4 PintuKamar Cat KunciLemari LemariJaket PintuSecret PintuSecret2 KunciEmas Kunci5 Pintu5 PintuKeluar Locker Gunting"
				+ " PintuKerja Sofa SofaAtas Cupboard").Split(' ')) {
			Make(name);
		}
		foreach (string name in "tv lemaridibuka Saklar LemariKunci lemaridibuka2 Kulkas LemariDapur Curtain Cat LemariJaket Locker".Split(' ')) {
			Find(name).AddComponent<Animator>();
		}
		foreach (string name in "Pintu1 Pintu2 Pintu5 PintuKerja".Split(' ')) {
			Find(name).AddComponent<Animation>().enabled = false;
		}
		// Kunci2, Ikan, Bebek and Jaket are made as children of these props, so they move with
		// them.
		Make("Kunci2", Find("LemariKunci"));
		Make("Ikan", Find("Kulkas"));
		Make("Bebek", Find("Curtain"));
		Make("Jaket", Find("LemariJaket"));
		Make("isiLocker", Find("Locker"), false);
		locker.orilocker = Find("Locker").transform;
		Make("Mawar").tag = "Bunga";
		GameObject kardus = Make("Kardus");
		kardus.tag = "Pushable";
		kardus.AddComponent<Rigidbody2D>().isKinematic = true;
		kardus.GetComponent<Collider2D>().isTrigger = true;
		kardus.transform.position = new Vector3(3, 0);
		// PushArea is made after Kardus was moved, so that move did not carry it; it is placed on
		// its own.
		Make("PushArea", kardus).transform.position = new Vector3(3, -1.5f);
		for (int i = 1; i <= 4; i++) {
			GameObject floor = Make("Floor" + i);
			floor.tag = "Ground";
			// Floor1 is solid; Floor2 to Floor4 start as triggers, and the stairs test sees Floor2
			// turn solid at the top.
			floor.GetComponent<Collider2D>().isTrigger = i > 1;
		}
		Stairs stairs = Add<Stairs>("stair");
		stairs.buttonUp = Make("buttonUp", null, false).transform;
		stairs.buttonDown = Make("buttonDown", null, false).transform;
		Make("StairSteper", stairs.gameObject);
		Make("StairStoper", stairs.gameObject);
	}

	GameObject Bubble(string name) {
		GameObject bubble = Make(name, null, false);
		bubble.AddComponent<SelfDisable>();
		return bubble;
	}
}
