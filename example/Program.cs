using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Does the engine's host part: loads scene 0, then plays the player's typed commands, one a line,
/// and prints what the engine logs. The first argument is the PlayerPrefs file.
/// </summary>
public static class Host {
	public static void Main (string[] args) {
		PlayerPrefs.UseFile(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "ball-puzzle-prefs.txt"));
		Load(0);
		int printed = 0;
		string line = "";
		while (line != null) {
			string answer = line.Trim() == "" ? null : Run(line.Trim());
			for (; printed < Engine.log.Count; printed++)
				Console.WriteLine(Engine.log[printed]);
			if (answer != null)
				Console.WriteLine(answer);
			line = Console.ReadLine();
		}
	}

	public static void Load (int scene) {
		Scenes.Register();
		Engine.LoadScene(scene);
	}

	// An object's name, or a path from an object ("spinner/circle/pump/trigger"); active ones first.
	public static GameObject Find (string path) {
		string[] parts = path.Split(new[] { '/' }, 2);
		GameObject g = GameObject.Find(parts[0]) ?? Engine.objects.Find(o => o.name == parts[0]);
		if (g == null || parts.Length == 1)
			return g;
		Transform t = g.transform.FindChild(parts[1]);
		return t == null ? null : t.gameObject;
	}

	// Plays one command; gives what it has to say, if anything.
	public static string Run (string command) {
		string verb = command.Split(' ')[0];
		string name = command.Substring(verb.Length).Trim();
		string phase = "";
		if (verb == "touch" || verb == "key") {
			phase = name.Substring(name.LastIndexOf(' ') + 1);
			name = name.Substring(0, name.LastIndexOf(' '));
		}
		if (verb == "wait") {
			for (int i = (int)Math.Round(float.Parse(name, CultureInfo.InvariantCulture) * 60); i > 0; i--)
				Engine.Frame();
			return null;
		}
		if (verb == "key") {
			(phase == "down" ? Input.keysDown : Input.keysUp).Add((KeyCode)Enum.Parse(typeof(KeyCode), name));
			Engine.Frame();
			return null;
		}
		GameObject g = Find(name);
		if (g == null || verb != "show" && !g.activeInHierarchy)
			return "no active object " + name;
		switch (verb) {
		case "show":
			return Show(g);
		case "click":
			UnityEngine.UI.Button button = g.GetComponent<UnityEngine.UI.Button>();
			if (button) {
				// What the consent dialog's buttons call on click in the scene.
				GameObject.Find("Consent").GetComponent<Consent>().ButtonPressed(button);
				return null;
			}
			g.SendMessage("OnMouseDown");
			Engine.Frame();
			g.SendMessage("OnMouseUp");
			return null;
		case "touch":
			Rect r = g.GetComponent<GUITexture>().GetScreenRect();
			Touch touch = new Touch { phase = phase == "began" ? TouchPhase.Began : TouchPhase.Ended };
			touch.position = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
			Input.touches = new[] { touch };
			Engine.Frame();
			return null;
		case "hit":
			Hit(g);
			Engine.Frame();
			return null;
		}
		return "unknown command " + command;
	}

	// The ball meets g at g's position: a trigger feels it enter; a solid and the ball collide, and
	// the ball rests there until a force moves it.
	static void Hit (GameObject g) {
		GameObject ball = GameObject.Find("Ball");
		ball.transform.position = g.transform.position;
		Collider ballCollider = ball.GetComponent<Collider>();
		Collider c = g.GetComponent<Collider>();
		if (c && c.isTrigger) {
			if (c.enabled)
				g.SendMessage("OnTriggerEnter", ballCollider);
			return;
		}
		if (c) {
			g.SendMessage("OnCollisionEnter", new Collision { collider = ballCollider });
			ball.SendMessage("OnCollisionEnter", new Collision { collider = c });
		}
		ball.GetComponent<Rigidbody>().Sleep();
	}

	static string Show (GameObject g) {
		string s = g.name + (g.activeInHierarchy ? " active" : " inactive") + " at " + g.transform.position;
		s += " turned " + g.transform.localEulerAngles + " scale " + g.transform.localScale;
		TextMesh text = g.GetComponent<TextMesh>();
		if (text)
			s += " text \"" + text.text + "\" font " + (text.font ? text.font.name : "none") + " colour " + text.color;
		Renderer renderer = g.GetComponent<Renderer>();
		if (renderer && renderer.material)
			s += " material " + renderer.material.name;
		GUITexture texture = g.GetComponent<GUITexture>();
		if (texture)
			s += " texture " + (texture.texture ? texture.texture.name : "none") + " colour " + texture.color;
		RectTransform rect = g.transform as RectTransform;
		if (rect)
			s += " size " + rect.sizeDelta + " placed " + rect.anchoredPosition;
		UnityEngine.UI.Text label = g.GetComponent<UnityEngine.UI.Text>();
		if (label)
			s += " font size " + label.fontSize;
		return s;
	}
}
