using System;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using SmartLocalization;
using UnityEngine;
using Xunit;

// The engine is one world at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene through the example's scenes from empty PlayerPrefs, and plays typed commands
/// as the player would.
/// </summary>
public abstract class Play {
	// Where each contraption of the example's level holds the ball, in the level's order.
	static readonly string[] holders = { "launcher3/pump/trigger", "spinner/circle/pump/trigger", "arm/handle/cube/pump/trigger",
		"arm2/handle/cube/pump/trigger", "lift/pump/trigger", "NextTrigger5", "NextTrigger6", "NextTrigger7", "NextTrigger8", "NextTrigger9" };

	protected Play () {
		PlayerPrefs.UseFile(null);
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Screen.width = 720;
		InterstitialAd.servedForTests = false;
		LanguageManager.Instance.ChangeLanguage("en");
		Engine.log.Clear();
	}

	protected void Start (int scene, string culture = "") {
		CultureInfo.CurrentUICulture = CultureInfo.CurrentCulture = new CultureInfo(culture);
		Host.Load(scene);
		Engine.Frame();
	}

	// The menu after the player has given consent.
	protected void Menu () {
		PlayerPrefs.SetInt("HasConsent", 1);
		Start(0);
	}

	// Level 1, with the GUI shown.
	protected void Level () {
		PlayerPrefs.SetInt("level", 1);
		Start(1);
		Do("wait 1.1");
	}

	protected void Do (params string[] commands) {
		foreach (string c in commands)
			Assert.Null(Host.Run(c));
	}

	protected static GameObject Obj (string path) {
		return Host.Find(path);
	}

	protected static Vector3 Pos (string path) {
		return Obj(path).transform.position;
	}

	protected static Rigidbody Ball {
		get { return Obj("Ball").GetComponent<Rigidbody>(); }
	}

	protected static int Count (string line) {
		return Engine.log.Count(l => l == line);
	}

	protected static string Text (string path) {
		return Obj(path).GetComponent<TextMesh>().text;
	}

	protected static string Material (string path) {
		return Obj(path).GetComponent<Renderer>().material.name;
	}

	protected static string Texture (string path) {
		return Obj(path).GetComponent<GUITexture>().texture.name;
	}

	protected static void Near (float expected, float actual, float within = 0.01f) {
		Assert.InRange(actual, expected - within, expected + within);
	}

	// Within a frame's move of a moving part.
	protected static void Near (Vector3 expected, Vector3 actual) {
		Assert.InRange((actual - expected).magnitude, 0, 0.05f);
	}

	// Takes the ball from the level's start to the contraption of that kind.
	protected void Reach (string kind) {
		int k = Array.FindIndex(Obj("Game").GetComponent<Game>().currentobjects, o => o.name == kind);
		for (int j = 1; j <= k; j++)
			Do("hit " + holders[j]);
		if (k >= 5)
			Do("hit " + kind);
	}

	// Lifts key A and gives the most speed that one frame's shot then adds to the ball.
	protected float Shot () {
		Do("key A up");
		float most = 0;
		for (int i = 0; i < 20; i++) {
			Vector3 before = Ball.velocity;
			Engine.Frame();
			most = Math.Max(most, (Ball.velocity - before + new Vector3(0, 9.81f / 60, 0)).magnitude);
		}
		return most;
	}
}
