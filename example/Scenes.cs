/*
 * Builds the menu scene, the game scene and the level prefab in code, as named objects placed by
 * local position, with their components and field values. Register points Engine.scenes 0 and 1 at
 * BuildMenu and BuildGame, and points every Level prefab at BuildLevel, so all 24 levels share one
 * layout. These builders run inside Engine.Build, which holds Awake back until the whole tree
 * exists, so the fields set here are in place before any script's Awake or Start. Object names are
 * what scripts and the host look things up by, such as Ball, Game, pump and forward.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes and the level prefab, built in code from what the scripts look up. The real 24
/// level prefabs are not in these sources: one layout stands for Level1 to Level24.
/// </summary>
public static class Scenes {
	static readonly string[] languages = ("English Spanish French German Arabic Italian Portuguese Farsi Chinese Japanese " +
		"Korean Vietnamese Turkish Hindi Thai Russian Swahili Romanian Malaysian Greek Indonesian Polish Dutch Belarusian " +
		"Danish Hungarian Latvian Lithuanian Norwegian Slovak Slovenian Ukrainian Swedish Bulgarian Czech Croatian Finnish Estonian").Split(' ');

	// The contraptions in the order Game steps through them, one of each kind.
	static readonly string[] kinds = { "launcher3", "spinner", "arm", "arm2", "lift", "launcher", "launcher4", "launcher2", "hammer", "gate" };

	/// <summary>
	/// Host.Load calls this before every LoadScene; the assignments only replace the same entries,
	/// so calling it again changes nothing.
	/// </summary>
	public static void Register () {
		Engine.scenes[0] = BuildMenu;
		Engine.scenes[1] = BuildGame;
		for (int n = 1; n <= 24; n++)
			Resources.prefabs["Level" + n] = new Prefab { build = BuildLevel };
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are offsets from the parent; with no
	/// parent they are world coordinates.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject UIObject (string name, GameObject parent) {
		// Passing RectTransform as the first type makes it the object's transform, which is where
		// Show reads size and placement from.
		GameObject g = new GameObject(name, typeof(RectTransform));
		if (parent != null)
			g.transform.parent = parent.transform;
		return g;
	}

	static void Sound (GameObject g, string clip) {
		// Each call adds another AudioSource, so an object given several clips carries one source
		// per clip, in call order.
		g.AddComponent<AudioSource>().clip = new AudioClip(clip);
	}

	static GameObject WithCollider (GameObject g, bool trigger) {
		// Returns g so the collider can be added inside a larger expression, as the level and menu
		// builders do.
		g.AddComponent<BoxCollider>().isTrigger = trigger;
		return g;
	}

	static TextMesh Label (GameObject g) {
		g.AddComponent<Renderer>();
		return g.AddComponent<TextMesh>();
	}

	static MenuButton Clickable (GameObject g) {
		WithCollider(g, false);
		return g.AddComponent<MenuButton>();
	}

	static void Turn (GameObject g, float x, float y, float z) {
		g.transform.localEulerAngles = new Vector3(x, y, z);
	}

	static void MainCamera () {
		// The camera sits 10 units back from z 0, the depth most objects here are placed at.
		GameObject cam = Obj("Main Camera", null, 0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<GoogleMobileAdsDemoScript>();
	}

	static void Gates () {
		Obj("gatetop", null, 0, 1, -1);
		Obj("gatebottom", null, 0, -1, -1);
	}

	static void BuildMenu () {
		GameObject menuObject = Obj("Menu");
		Menu menu = menuObject.AddComponent<Menu>();
		menu.levellocked = new Material("levelLocked");
		menu.normal = new Font("normal");
		menu.hindi = new Font("hindi");
		menu.thai = new Font("thai");
		menu.other = new Font("other");
		menu.normalMat = new Material("normalFont");
		menu.hindiMat = new Material("hindiFont");
		menu.thaiMat = new Material("thaiFont");
		menu.otherMat = new Material("otherFont");
		menu.ticked = new Material("ticked");
		menu.unticked = new Material("unticked");
		Sound(menuObject, "gate");
		MainCamera();
		Obj("AudioPlane", null, -1, -2).AddComponent<Renderer>();
		MenuButton audio = Clickable(Obj("Audio", null, -1, -2));
		audio.ticked = menu.ticked;
		audio.unticked = menu.unticked;
		Label(Obj("AudioLabel", null, 0, -2));
		Label(Clickable(Obj("Play", null, 0, -1)).gameObject);
		for (int i = 1; i <= 24; i++)
			Clickable(Obj("" + i, null, (i - 1) % 6 - 2.5f, -8 - (i - 1) / 6)).gameObject.AddComponent<Renderer>().material = new Material("level");
		GameObject languageButton = WithCollider(Obj("LanguageButton", null, 2, -2), false);
		languageButton.AddComponent<LanguageB>();
		languageButton.AddComponent<Renderer>().material = new Material("flag");
		GameObject dialog = Obj("Languages", null, 0, 0, -2);
		for (int k = 0; k < languages.Length; k++) {
			// Two columns at x -1 and 1, with each row 0.4 lower: entry 5 is at (1, 3.2). Each
			// entry's flag material is named flag plus the language.
			GameObject entry = WithCollider(Obj(languages[k], dialog, k % 2 * 2 - 1, 4 - k / 2 * 0.4f), false);
			entry.AddComponent<LanguageButton>();
			Label(Obj("name", entry));
			Obj("flag", entry, -0.5f, 0).AddComponent<Renderer>().material = new Material("flag" + languages[k]);
		}
		for (int s = 1; s <= 2; s++) {
			// spinner1 is placed at x -2 and spinner2 at x 2; the pump and trigger sit under the
			// turned circle, so they turn with it.
			GameObject circle = Obj("circle", Obj("spinner" + s, null, s * 4 - 6, 1));
			Turn(circle, 90, 0, 0);
			Obj("trigger", Obj("pump", circle), 0.5f, 0);
		}
		Obj("CamPos2", null, 0, -9, -10);
		Gates();
		Obj("Ball");
		// The consent dialog is made of UI objects, so each has a RectTransform. The host's click
		// on one of its Buttons calls Consent.ButtonPressed instead of sending mouse messages.
		GameObject consent = UIObject("Consent", null);
		consent.AddComponent<Consent>();
		GameObject box = UIObject("Dialog", consent);
		UIObject("DialogText", box).AddComponent<Text>();
		for (int b = 1; b <= 2; b++) {
			GameObject button = UIObject("DialogButton" + b, box);
			button.AddComponent<UnityEngine.UI.Button>();
			UIObject("Text", button).AddComponent<Text>();
			if (b == 2)
				UIObject("Image", button);
		}
	}

	static void BuildGame () {
		Obj("Begin").AddComponent<Begin>();
		MainCamera();
		GameObject gui = Obj("GUI");
		GameObject pump = Obj("Button", gui, 0.5f, 0.5f);
		GUITexture texture = pump.AddComponent<GUITexture>();
		Button button = pump.AddComponent<Button>();
		button.onTex = new Texture("buttonOn");
		// offTex is the texture the GUITexture starts with, so the pump button first shows as off.
		button.offTex = texture.texture = new Texture("buttonOff");
		button.disabledTex = new Texture("buttonDisabled");
		// Each top button gets all four toggle textures, whichever role its name gives it.
		foreach (string name in new[] { "muteButton", "exitButton", "resetButton", "pauseButton" }) {
			GameObject top = Obj(name, gui, 0.5f, 0.5f);
			top.AddComponent<GUITexture>().texture = new Texture(name);
			TopButton t = top.AddComponent<TopButton>();
			t.muteTex = new Texture("mute");
			t.unmuteTex = new Texture("unmute");
			t.pauseTex = new Texture("pause");
			t.playTex = new Texture("play");
		}
		Gates();
		GameObject ball = Obj("Ball");
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<Collider>();
		ball.AddComponent<Ball>();
	}

	// Each "forward" points up and on along the level, in the plane the ball moves in.
	static void Forward (GameObject parent) {
		// Lift finds this child by name and pushes the ball along its forward axis, which takes in
		// every parent's rotation.
		Turn(Obj("forward", parent), -45, 90, 0);
	}

	static GameObject Pump (GameObject parent, bool trigger) {
		// Created at the parent's origin; Lift treats local x 0 as the pump's rest and draws it
		// back to -0.4.
		GameObject pump = Obj("pump", parent);
		if (trigger)
			WithCollider(Obj("trigger", pump, 0, 0.3f), true).AddComponent<Magnet>();
		return pump;
	}

	static GameObject BuildLevel () {
		GameObject level = Obj("Level");
		GameObject gameObject = Obj("Game", level);
		Game game = gameObject.AddComponent<Game>();
		foreach (string clip in "pump1 pump2 metal win exit clink fail gate".Split(' '))
			Sound(gameObject, clip);
		// Lift reads this in Start and scales it by how far the pump was drawn: a full draw gives
		// 600 and a half draw 300.
		game.maxPower = 600;
		game.positions = kinds.Length;
		game.currentobjects = new GameObject[kinds.Length];
		for (int i = 0; i < kinds.Length; i++) {
			// Contraption i sits at (6i, -2i), and its camera position sits one unit right and two
			// up: for i 3, arm2 is at (18, -6), CamPos4 at (19, -5, -10) and Drop4 at (18, -30).
			Obj("CamPos" + (i + 1), level, 6 * i + 1, 1 - 2 * i, -10);
			// Below the finish too, so that only a ball lost off the level fails.
			Obj("Drop" + (i + 1), level, 6 * i, -24 - 2 * i);
			GameObject c = game.currentobjects[i] = Obj(kinds[i], level, 6 * i, -2 * i);
			Contraption(c);
			// The last five kinds hold the ball on no trigger of their own.
			if (i >= 5)
				WithCollider(Obj("NextTrigger" + i, level, 6 * i - 3, 1 - 2 * i), true).AddComponent<NextTrigger>().position = i;
		}
		// This is the world position of the first contraption's pump trigger: the pump sits at (0,
		// 0) and its trigger 0.3 above it.
		Obj("StartPos", level, 0, 0.3f);
		// The finish takes slot 10, one step past the last contraption, at (6·10, -2·10).
		Obj("FinishPosition", level, 60, -20);
		WithCollider(Obj("FinishZone", level, 60, -20), true).AddComponent<FinishZone>();
		WithCollider(Obj("CameraTrigger", level, 3, 1), true).AddComponent<CameraTrigger>();
		GameObject push = WithCollider(Obj("Push", level, 9, -1), true);
		Turn(push, 0, 90, 0);
		push.AddComponent<Push>();
		WithCollider(Obj("block", level, 15, -3), false);
		WithCollider(Obj("block", level, 27, -7), false);
		Scenery(level);
		return level;
	}

	static void Contraption (GameObject c) {
		switch (c.name) {
		case "launcher3":
			Forward(c);
			Pump(c, true);
			c.AddComponent<Launcher3>();
			break;
		case "spinner":
			// The circle's collider is solid, and forward and pump hang under the circle, so they
			// turn with it.
			GameObject circle = WithCollider(Obj("circle", c), false);
			Forward(circle);
			Pump(circle, true);
			c.AddComponent<Spinner>().spinspeed = 45;
			break;
		case "arm":
		case "arm2":
			GameObject handle = Obj("handle", c);
			// The cube sits 1 unit out along the handle, so the pump rides at the arm's end.
			GameObject cube = Obj("cube", handle, 1, 0);
			Forward(cube);
			Pump(cube, true);
			Sound(c, "armMotor");
			if (c.name == "arm") {
				Arm arm = c.AddComponent<Arm>();
				arm.spinspeed = 30;
				arm.limit2 = 45;
				arm.clockwise = true;
			}
			else {
				Arm2 arm2 = c.AddComponent<Arm2>();
				arm2.spinspeed = 30;
				arm2.limit2 = 60;
				arm2.clockwise = true;
			}
			break;
		case "lift":
			Forward(c);
			Pump(c, true);
			Sound(c, "liftMotor");
			Lift lift = c.AddComponent<Lift>();
			// At 60 frames a second the lift rises 1/60 a frame and stops once it is more than 2
			// above its start, after about two seconds.
			lift.liftspeed = 1;
			lift.limit = 2;
			break;
		case "launcher":
		case "launcher4":
			Forward(c);
			Pump(c, false);
			if (c.name == "launcher")
				c.AddComponent<Launcher>();
			else
				c.AddComponent<Launcher4>();
			break;
		case "launcher2":
			Forward(c);
			// ballPos is a child of the pump, so moving the pump next also moves ballPos.
			Obj("ballPos", Pump(c, false), 0, 0.3f);
			c.transform.FindChild("pump").localPosition = new Vector3(0.2f, -0.2f, 0);
			c.AddComponent<Launcher2>();
			break;
		case "hammer":
			Forward(c);
			// The pivot is turned 90 degrees about z, so the head's local (1, 0) becomes an offset
			// of (0, 1) from the pivot, putting the head at (-1, 2) from the hammer.
			GameObject pivot = Obj("Pivot", Obj("Plane", c), -1, 1);
			Turn(pivot, 0, 0, 90);
			GameObject head = WithCollider(Obj("head", pivot, 1, 0), true);
			Sound(head, "hammer");
			head.AddComponent<HammerHead>().power = 1;
			c.AddComponent<Hammer>();
			break;
		case "gate":
			Obj("rampblock", c);
			Sound(c, "gateRamp");
			Gate gate = c.AddComponent<Gate>();
			gate.speed = 1;
			gate.limit = 1;
			// The gate keeps the cog's transform, placed 1 unit to its right.
			gate.cog = Obj("cog", c, 1, 0).transform;
			break;
		}
	}

	static void Scenery (GameObject level) {
		GameObject rampObject = Obj("Ramp", level, 20, -8);
		Obj("rampblock", rampObject);
		Ramp ramp = rampObject.AddComponent<Ramp>();
		ramp.speed = 0.5f;
		ramp.limit = 1;
		GameObject cogs = Obj("CogSet", level, 21, -8);
		for (int i = 1; i <= 3; i++)
			Obj("cog" + i, cogs, i * 0.5f, 0);
		// CogSet and CogSet3 are both given the same Ramp.
		cogs.AddComponent<CogSet>().ramp = ramp;
		Obj("CogSet3", level, 22, -9).AddComponent<CogSet3>().ramp = ramp;
		GameObject ramp2Object = Obj("Ramp2", level, 33, -12);
		Obj("Pivot", ramp2Object);
		Ramp2 ramp2 = ramp2Object.AddComponent<Ramp2>();
		ramp2.spinspeed = 20;
		ramp2.limit2 = 40;
		ramp2.clockwise = true;
		GameObject cogs2 = Obj("CogSet2", level, 34, -12);
		Obj("cog1", cogs2);
		Obj("cog2", cogs2, 0.5f, 0);
		cogs2.AddComponent<CogSet2>().ramp = ramp2;
		GameObject piston = Obj("Piston", level, 39, -14);
		Obj("pulley", piston);
		Piston p = piston.AddComponent<Piston>();
		p.spinspeed = 90;
		p.startRotation = 30;
		GameObject spinner2 = Obj("Spinner2", level, 45, -16);
		Obj("Cube", spinner2);
		spinner2.AddComponent<Spinner2>().spinspeed = 90;
		GameObject spinner3 = Obj("Spinner3", level, 51, -18);
		Obj("Cube", spinner3);
		spinner3.AddComponent<Spinner3>().spinspeed = 90;
	}
}
