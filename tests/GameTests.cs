/*
 * These tests play level 1 through the Play helpers and check the contraptions, the ball, the
 * camera and the buttons. They look at where objects stand, which textures show, what PlayerPrefs
 * hold and how often a line reaches Engine.log. Each test starts from the empty PlayerPrefs and
 * reset globals that the Play constructor sets, so Level() or Start() must come first. Commands
 * then run in order through Host.Run, and waits advance the frame loop. Count matches whole lines,
 * so a sound logged at another pitch or while muted carries a suffix and is missed.
 */
using System;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class GameTests : Play {
	static float Turned (string path) {
		return Obj(path).transform.localEulerAngles.z;
	}

	/// <summary>
	/// StartsWith rather than Count's exact match, so clinks logged with a pitch suffix still
	/// count.
	/// </summary>
	static int Clinks () {
		return Engine.log.Count(l => l.StartsWith("sound clink"));
	}

	/// <summary>
	/// Reads the sixth AudioSource on Game, so the result depends on the order of those components.
	/// </summary>
	static float ClinkPitch () {
		return Obj("Game").GetComponents<AudioSource>()[5].pitch;
	}

	[Fact]
	public void LevelLoadsAndTheFirstContraptionHoldsTheBall () {
		PlayerPrefs.SetInt("level", 1);
		Start(1);
		Assert.NotNull(Obj("Game"));
		// The GUI is still hidden at 0.9 s and shown by 1.1 s, which is the wait Level() makes
		// before any test touches a button.
		Do("wait 0.9");
		Assert.False(Obj("GUI").activeSelf);
		Do("wait 0.2");
		Assert.True(Obj("GUI").activeSelf);
		Assert.Equal(Pos("launcher3/pump/trigger"), Pos("Ball"));
		Assert.Equal(Pos("CamPos1"), Pos("Main Camera"));
		Do("wait 1");
		// By 2.1 s the top gate is open at y 0; the first hold plays no metal sound, unlike a
		// later one.
		Assert.Equal(0, Pos("gatetop").y);
		Assert.Equal(1, Count("sound gate"));
		Assert.Equal(0, Count("sound metal"));
	}

	[Theory]
	[InlineData("launcher3", 0.045f / 0.36f)]
	[InlineData("launcher", 0.0225f / 0.2f)]
	[InlineData("launcher4", 0.0275f / 0.25f)]
	[InlineData("spinner", 0.0225f / 0.22f)]
	[InlineData("arm", 0.045f / 0.4f)]
	[InlineData("arm2", 0.045f / 0.4f)]
	[InlineData("lift", 0.045f / 0.4f)]
	public void HoldingChargesThePumpAndReleaseFiresInProportion (string kind, float chargePerSecond) {
		Level();
		Reach(kind);
		// Four seconds stays below a full charge for every kind listed; the press plays pump1
		// once.
		Do("key A down", "wait 4");
		Assert.Equal(1, Count("sound pump1"));
		// Shot speed is ten times the charge: launcher3 gains 0.045/0.36 = 0.125 a second, so 4 s
		// gives 0.5 and a speed near 5.
		Near(10 * 4 * chargePerSecond, Shot(), 0.06f);
		Assert.Equal(1, Count("sound pump2"));
		Assert.Equal("buttonDisabled", Texture("Button"));
	}

	[Fact]
	public void Launcher2FiresOnPressAtFullPowerWithTheBallOnItsPump () {
		Level();
		Reach("launcher2");
		Vector3 ballPos = Pos("launcher2/pump/ballPos");
		// Launcher2 takes no charge: the press alone fires it at the full 10, with no pump1 sound.
		Do("touch Button began", "wait 0.02");
		Assert.Equal(ballPos, Pos("Ball"));
		Near(10, Shot(), 0.05f);
		Assert.Equal(0, Count("sound pump1"));
		Assert.Equal(1, Count("sound pump2"));
	}

	[Fact]
	public void HammerSwingsOnPressAndItsHeadKnocksTheBall () {
		Level();
		Reach("hammer");
		Do("key A down", "wait 1", "key A up");
		// A one-second press swings the pivot from the 90 that reset restores to between 17 and 20
		// degrees.
		Assert.InRange(Turned("hammer/Plane/Pivot"), 17, 20);
		Do("hit hammer/Plane/Pivot/head");
		Assert.Equal(1, Count("sound hammer"));
		// 10·√0.5 ≈ 7.07 is the x part of a speed of 10 at 45 degrees.
		Near(10 * (float)Math.Sqrt(0.5), Ball.velocity.x);
		Assert.Equal(0, Count("sound pump1") + Count("sound pump2"));
	}

	[Fact]
	public void GateRaisesItsRampToItsLimitOnPress () {
		Level();
		Reach("gate");
		Do("key A down", "wait 0.5");
		// The ramp rises about 1 a second and stops at its limit of 1 however long A is held,
		// playing its sound once.
		Near(0.5f, Obj("gate/rampblock").transform.localPosition.y, 0.02f);
		Do("wait 1");
		Near(1, Obj("gate/rampblock").transform.localPosition.y, 0.02f);
		Near(35, Turned("gate/cog"), 0.6f);
		Assert.Equal(1, Count("sound gateRamp"));
	}

	[Fact]
	public void SpinnerTurnsArmSwingsOnceAndArm2SwingsToAndFro () {
		Level();
		// The spinner turns 45 degrees a second before the ball reaches it, so the check is taken
		// from its starting angle.
		float spinner = Turned("spinner/circle");
		Do("wait 1");
		Near(spinner + 45, Turned("spinner/circle"), 0.5f);
		Assert.Equal(0, Turned("arm/handle"));
		Reach("arm");
		// Three seconds after the ball arrives the arm has swung to 45 and stopped, its motor
		// quiet again.
		Do("wait 3");
		Near(45, Turned("arm/handle"), 0.6f);
		Assert.False(Obj("arm").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1, Count("sound armMotor"));
		// Arm2 starts at 0, so its return crosses the wrap to 360.
		float most = 0, least = 0;
		// 300 frames make 5 s at the 60 a second that Shot assumes; DeltaAngle from 0 reads 359 as
		// -1.
		for (int i = 0; i < 300; i++) {
			Engine.Frame();
			most = Math.Max(most, Mathf.DeltaAngle(0, Turned("arm2/handle")));
			least = Math.Min(least, Mathf.DeltaAngle(0, Turned("arm2/handle")));
		}
		Assert.InRange(most, 60, 61);
		Assert.InRange(least, -1, 0);
	}

	[Fact]
	public void LiftRisesToItsLimitWithTheBallAndResetPutsItBack () {
		Level();
		Vector3 start = Pos("lift");
		Do("wait 1");
		// The lift waits for the ball: a second with the ball elsewhere leaves it where it
		// started.
		Assert.Equal(start, Pos("lift"));
		Reach("lift");
		Do("wait 1");
		// It rises 1 a second carrying the ball, then stops at start plus 2 and goes quiet.
		Near(start.y + 1, Pos("lift").y, 0.05f);
		Near(Pos("lift/pump/trigger"), Pos("Ball"));
		Assert.True(Obj("lift").GetComponent<AudioSource>().isPlaying);
		Do("wait 2");
		Near(start.y + 2, Pos("lift").y, 0.02f);
		Assert.False(Obj("lift").GetComponent<AudioSource>().isPlaying);
		Do("touch resetButton began", "touch resetButton ended");
		Assert.Equal(start, Pos("lift"));
		// Reset enables the trigger's collider again, so the lift can hold the ball once more.
		Assert.True(Obj("lift/pump/trigger").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void NextContraptionHoldsTheBallWithAClankAndTheCameraFollows () {
		Level();
		Do("touch Button began", "wait 1", "touch Button ended", "wait 0.2");
		Assert.Equal("buttonDisabled", Texture("Button"));
		// The hold plays metal once, re-enables the button and disables that trigger, so it cannot
		// catch the ball twice.
		Do("hit spinner/circle/pump/trigger", "wait 0.5");
		Assert.Equal(1, Count("sound metal"));
		Assert.Equal("buttonOff", Texture("Button"));
		Near(Pos("spinner/circle/pump/trigger"), Pos("Ball"));
		Assert.False(Obj("spinner/circle/pump/trigger").GetComponent<Collider>().enabled);
		Do("hit CameraTrigger", "wait 3");
		// Within 3 s of CameraTrigger the camera is within 0.4 of the ball in x and y.
		Near(Pos("Ball").x, Pos("Main Camera").x, 0.4f);
		Near(Pos("Ball").y, Pos("Main Camera").y, 0.4f);
	}

	[Fact]
	public void ReleasedBallClinksOnBlocksWithPitchFromSpeed () {
		Level();
		// Down then up at once fires with almost no charge; Push then sends the ball at 2, and
		// 0.25 + 2/3 ≈ 0.92 is the pitch expected at that speed.
		Do("key A down", "key A up", "hit Push", "hit block");
		Assert.Equal(1, Clinks());
		Near(0.25f + 2 / 3f, ClinkPitch());
	}

	[Fact]
	public void ClinkNeedsAReleasedBallAndWaitsAndItsPitchStaysWithinLimits () {
		Level();
		Do("hit block");
		Assert.Equal(0, Clinks());
		// Released, but 9 frames after the last report: unreported, and the ball stops there.
		Do("key A down", "key A up", "wait 0.1", "hit block");
		Assert.Equal(0, Clinks());
		// 13 frames after that report, from rest.
		Do("wait 0.05", "hit block");
		Assert.Equal(1, Clinks());
		// From rest the pitch sits at its lower limit of 0.5.
		Assert.Equal(0.5f, ClinkPitch());
		Do("wait 0.2", "hit Push", "hit Push", "hit block");
		Assert.Equal(2, Clinks());
		// Two pushes bring the pitch up to its upper limit of 1.25.
		Assert.Equal(1.25f, ClinkPitch());
	}

	[Fact]
	public void ReleasedBallBelowTheDropMarkerFailsOnce () {
		Level();
		Do("key A down", "wait 0.5", "key A up", "wait 0.5");
		Assert.Equal(0, Count("sound fail"));
		Do("wait 3");
		// The fail sound plays once, not once a frame while the ball stays below the marker.
		Assert.Equal(1, Count("sound fail"));
	}

	[Fact]
	public void ResetPutsTheBallBackAndReArmsTheContraptions () {
		Level();
		Reach("hammer");
		// Reset is tested from a used state: the ball is past the hammer and A is held at
		// NextTrigger9.
		Do("key A down", "wait 1", "key A up", "hit NextTrigger9", "key A down", "wait 1");
		Do("touch resetButton began", "touch resetButton ended", "wait 1");
		Assert.Equal(Pos("launcher3/pump/trigger"), Pos("Ball"));
		Near(90, Turned("hammer/Plane/Pivot"));
		Assert.Equal(0, Obj("gate/rampblock").transform.localPosition.y);
		Assert.Equal(new Vector3(0.2f, -0.2f, 0), Obj("launcher2/pump").transform.localPosition);
		Assert.Equal(0, Turned("arm/handle"));
		foreach (string trigger in new[] { "spinner/circle", "arm/handle/cube", "arm2/handle/cube", "lift" })
			Assert.True(Obj(trigger + "/pump/trigger").GetComponent<Collider>().enabled);
		// Launcher3 fires again; pump2 counts once because the earlier hammer presses play no pump
		// sound.
		Do("key A down", "wait 1", "key A up");
		Assert.Equal(1, Count("sound pump2"));
	}

	[Fact]
	public void ResetLeavesTheBallFreeWhenTheFirstContraptionIsNoLauncher3 () {
		Level();
		// Only launcher3 in the first place gets the ball back; free fall covers about 4.9 in the
		// second that follows.
		Obj("Game").GetComponent<Game>().currentobjects[0] = Obj("launcher");
		Do("touch resetButton began", "touch resetButton ended", "wait 1");
		Assert.True(Pos("Ball").y < Pos("StartPos").y - 1);
	}

	[Fact]
	public void FinishZoneWinsAndLoadsTheNextLevel () {
		Level();
		Do("key A down", "key A up", "hit FinishZone");
		Assert.Equal(Pos("FinishPosition"), Pos("Ball"));
		Assert.Equal(1, Count("sound exit"));
		// The win sound follows 1.1 s after the finish, and the gates then close with the ball
		// still held.
		Do("wait 1.1");
		Assert.Equal(1, Count("sound win"));
		Do("wait 1");
		Assert.Equal(2, Count("sound gate"));
		Assert.Equal(Pos("FinishPosition"), Pos("Ball"));
		Do("wait 1.8");
		// Scene 1 loads a second time about 3.9 s after the finish, with level and levelUnlocked
		// both raised to 2.
		Assert.Equal(2, Count("scene 1 loaded"));
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
		Assert.Equal(2, PlayerPrefs.GetInt("levelUnlocked"));
	}

	[Fact]
	public void WinningLevel24GoesToTheMenuAndUnlockedLevelsNeverDrop () {
		PlayerPrefs.SetInt("levelUnlocked", 10);
		PlayerPrefs.SetInt("level", 3);
		Start(1);
		Do("wait 1.1", "hit FinishZone", "wait 4");
		Assert.Equal(4, PlayerPrefs.GetInt("level"));
		// Winning level 3 leaves levelUnlocked at 10 rather than lowering it to 4.
		Assert.Equal(10, PlayerPrefs.GetInt("levelUnlocked"));
		PlayerPrefs.SetInt("level", 24);
		Start(1);
		Do("wait 1.1", "hit FinishZone", "wait 4");
		Assert.Equal(24, PlayerPrefs.GetInt("level"));
		Assert.NotNull(Obj("Menu"));
	}

	[Fact]
	public void ExitRestoresTimeClosesTheGatesAndGoesToTheMenu () {
		Level();
		Do("wait 1", "touch pauseButton began", "touch pauseButton ended");
		Do("touch exitButton began", "touch exitButton ended");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Obj("GUI").activeSelf);
		// Exit sets timeScale back to 1, so the gates can close and the menu scene can load.
		Do("wait 1.6");
		Assert.Equal(1, Pos("gatetop").y);
		Do("wait 0.2");
		Assert.NotNull(Obj("Menu"));
		Assert.Equal(1, Count("Interstitial is not ready yet."));
	}

	[Fact]
	public void MuteAndPauseButtonsToggleAndPauseFreezesTime () {
		Level();
		Assert.Equal("mute", Texture("muteButton"));
		Do("touch muteButton began", "touch muteButton ended");
		Assert.Equal(1, PlayerPrefs.GetInt("mute"));
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("unmute", Texture("muteButton"));
		// Pausing freezes the ball where it is; unpausing lets it move again within 0.1 s.
		Do("key A down", "wait 0.5", "key A up", "wait 0.2", "touch pauseButton began", "touch pauseButton ended");
		Assert.Equal("play", Texture("pauseButton"));
		Vector3 held = Pos("Ball");
		Do("wait 1");
		Assert.Equal(held, Pos("Ball"));
		Do("touch pauseButton began", "touch pauseButton ended", "wait 0.1");
		Assert.Equal("pause", Texture("pauseButton"));
		Assert.NotEqual(held, Pos("Ball"));
	}

	[Fact]
	public void SceneryMovesAndPushSendsTheBallAlongItsForward () {
		Level();
		string[] parts = { "Ramp/rampblock", "CogSet/cog1", "CogSet/cog2", "CogSet/cog3", "CogSet3", "Ramp2/Pivot", "CogSet2/cog1", "CogSet2/cog2", "Piston/pulley", "Spinner2/Cube", "Spinner3/Cube" };
		Transform[] moving = parts.Select(p => Obj(p).transform).ToArray();
		// Position and Euler angles are summed so one comparison catches a part that moves or
		// turns.
		Vector3[] before = moving.Select(t => t.localPosition + t.localEulerAngles).ToArray();
		Do("wait 0.5");
		for (int i = 0; i < moving.Length; i++)
			Assert.NotEqual(before[i], moving[i].localPosition + moving[i].localEulerAngles);
		// Spinner2 and Spinner3 turn 45 degrees in half a second, about y and z.
		Near(before[9].y + 45, moving[9].localEulerAngles.y, 0.5f);
		Near(before[10].z + 45, moving[10].localEulerAngles.z, 0.5f);
		float top = moving[0].localPosition.y;
		Do("wait 1");
		Assert.True(moving[0].localPosition.y < top);
		Do("hit Push");
		Near(2, Ball.velocity.x);
		// Ramp2 swings out 40 degrees and back past its start at 0 in 4 s, then out again.
		Do("wait 3");
		Near(32, moving[5].localEulerAngles.z, 1);
	}

	[Fact]
	public void InterstitialIsAskedForAtEachSceneAndShownOnAChangeWhenLoaded () {
		Menu();
		Assert.Equal(1, Count("HandleInterstitialFailedToLoad event received with message: No ad could be loaded: there is no ad server here."));
		InterstitialAd.servedForTests = true;
		// The menu's request failed, so entering the level finds no ad ready; the level's own
		// request then loads.
		Do("click 1", "wait 1.8");
		Assert.Equal(1, Count("Interstitial is not ready yet."));
		Assert.Equal(1, Count("HandleInterstitialLoaded event received."));
		// Leaving the level shows the loaded ad, and time and volume are back at 1 after it
		// closes.
		Do("wait 2", "touch exitButton began", "touch exitButton ended", "wait 1.8");
		Assert.Equal(1, Count("HandleInterstitialOpened event received"));
		Assert.Equal(1, Count("HandleInterstitialClosing event received"));
		Assert.Equal(1, Count("HandleInterstitialClosed event received"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void VolumeStaysOffAfterAnAdWhenMuted () {
		PlayerPrefs.SetInt("mute", 1);
		InterstitialAd.servedForTests = true;
		Level();
		Do("wait 1", "touch exitButton began", "touch exitButton ended", "wait 1.8");
		Assert.Equal(1, Count("HandleInterstitialClosed event received"));
		Assert.Equal(1, Time.timeScale);
		// A saved mute keeps the volume at 0 after the ad, while time still returns to 1.
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void FullChargeFiresByItselfAndTheLaterReleaseIsIgnored () {
		Level();
		// At 0.125 a second launcher3 is full after 8 s: nothing fires at 7.9 s, but by 8.2 s it
		// has fired by itself.
		Do("key A down", "wait 7.9");
		Assert.Equal(0, Count("sound pump2"));
		Do("wait 0.3");
		Assert.Equal(1, Count("sound pump2"));
		Near(10 * (float)Math.Sqrt(0.5), Ball.velocity.x, 0.05f);
		// Releasing A afterwards fires nothing more.
		Do("key A up");
		Assert.Equal(1, Count("sound pump2"));
		Assert.Equal("buttonDisabled", Texture("Button"));
	}
}
