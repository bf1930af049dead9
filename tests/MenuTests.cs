/*
 * These tests open the menu scene through the Play helpers and check saved settings, language
 * labels and fonts, level locks, the consent dialog and the gates. They read text, material names,
 * PlayerPrefs and log lines. Menu() gives consent before starting, while the consent test calls
 * Start(0) itself. PlayerPrefs stay in memory across Start calls within one test, so a second
 * start sees what the first saved.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void StartUpAppliesSavedMuteLabelsLocksAndOpensGates () {
		PlayerPrefs.SetInt("mute", 1);
		PlayerPrefs.SetInt("levelUnlocked", 2);
		// A saved mute is applied at start: volume 0, an unticked box, and the gate sound logged
		// with its muted suffix.
		Menu();
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("unticked", Material("AudioPlane"));
		Assert.Equal("español", Text("Spanish/name"));
		Assert.Equal("\uFE94\uFEF4\uFE91\uFEAE\uFECC\uFEDF\uFE8D", Text("Arabic/name"));
		Assert.Equal("\uFBFD\uFEB3\uFEAD\uFE8E\uFED3", Text("Farsi/name"));
		Assert.Equal("Play", Text("Play"));
		Assert.Equal("Audio", Text("AudioLabel"));
		// With levelUnlocked at 2, level 2 shows open and level 3 locked.
		Assert.Equal("level", Material("2"));
		Assert.Equal("levelLocked", Material("3"));
		Assert.Equal(1, Count("sound gate (muted)"));
		// After 2.1 s the gates stand open, top at 0 and bottom at -2.
		Do("wait 2.1");
		Assert.Equal(0, Pos("gatetop").y);
		Assert.Equal(-2, Pos("gatebottom").y);
	}

	[Fact]
	public void BubbleRidesFromSpinnerToSpinnerForEver () {
		Menu();
		Do("wait 0.1");
		// The ball passes from one spinner to the other every 7.5 s, back at the first after 15.
		Near(Pos("spinner1/circle/pump/trigger"), Pos("Ball"));
		Do("wait 7.5");
		Near(Pos("spinner2/circle/pump/trigger"), Pos("Ball"));
		Do("wait 7.5");
		Near(Pos("spinner1/circle/pump/trigger"), Pos("Ball"));
	}

	[Fact]
	public void AudioTogglesMuteVolumeAndTick () {
		Menu();
		// Each click flips mute, and the volume and the tick with it.
		Do("click Audio");
		Assert.Equal(1, PlayerPrefs.GetInt("mute"));
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("unticked", Material("AudioPlane"));
		Do("click Audio");
		Assert.Equal(0, PlayerPrefs.GetInt("mute"));
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("ticked", Material("AudioPlane"));
	}

	[Fact]
	public void PlayEasesTheCameraToTheLevelButtons () {
		Menu();
		Do("click Play", "wait 4");
		Near(Pos("CamPos2").y, Pos("Main Camera").y);
	}

	[Fact]
	public void UnlockedLevelClosesGatesAndLoadsTheGameLockedOneDoesNothing () {
		Menu();
		// On empty prefs level 2 is locked: clicking it saves no level and plays no gate sound.
		Do("wait 2", "click 2", "wait 2");
		Assert.False(PlayerPrefs.HasKey("level"));
		Assert.Equal(1, Count("sound gate"));
		Do("click 1");
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.Equal(2, Count("sound gate"));
		// The scene loads between 1.7 and 1.8 s after the click, once the gates have closed.
		Do("wait 1.7");
		Assert.Equal(1, Pos("gatetop").y);
		Assert.Equal(0, Count("scene 1 loaded"));
		Do("wait 0.1");
		Assert.Equal(1, Count("Interstitial is not ready yet."));
		Assert.Equal(1, Count("scene 1 loaded"));
		Assert.NotNull(Obj("Begin"));
	}

	[Fact]
	public void LanguageDialogBlocksOtherButtonsAndPickingChangesLabels () {
		Menu();
		Assert.False(Obj("Languages").activeSelf);
		Do("click LanguageButton");
		Assert.True(Obj("Languages").activeSelf);
		// While the language dialog is up, a click on Audio is ignored.
		Do("click Audio");
		Assert.Equal(0, PlayerPrefs.GetInt("mute"));
		// Picking Thai saves its code, closes the dialog and changes the label's text, font,
		// material, flag and name colour.
		Do("click Thai", "wait 0.1");
		Assert.False(Obj("Languages").activeSelf);
		Assert.False(Obj("Menu").GetComponent<Menu>().dialogShown);
		Assert.Equal("th", PlayerPrefs.GetString("language"));
		Assert.Equal("เล่น", Text("Play"));
		Assert.Equal("thai", Obj("Play").GetComponent<TextMesh>().font.name);
		Assert.Equal("thaiFont", Material("Play"));
		Assert.Equal("flagThai", Material("LanguageButton"));
		Assert.Equal(Color.white, Obj("Thai/name").GetComponent<TextMesh>().color);
	}

	[Fact]
	public void ConsentShowsOnceAndBlocksTheMenuUntilGiven () {
		// At a width of 1080 the dialog fonts are 64 and 45; the Play constructor sets the width
		// back to 720 for the next test.
		Screen.width = 1080;
		Start(0);
		Assert.True(Obj("Consent").activeSelf);
		Assert.Equal(64, Obj("DialogButton2/Text").GetComponent<UnityEngine.UI.Text>().fontSize);
		Assert.Equal(45, Obj("DialogText").GetComponent<UnityEngine.UI.Text>().fontSize);
		// The consent dialog blocks both Audio and the language dialog.
		Do("click Audio", "click LanguageButton");
		Assert.Equal(0, PlayerPrefs.GetInt("mute"));
		Assert.False(Obj("Menu").GetComponent<Menu>().dialogShown);
		// The first button logs an open line for the policy page and leaves the dialog up; the
		// second saves HasConsent and closes it.
		Do("click DialogButton1");
		Assert.Equal(1, Count("open http://www.google.com/intl/en/policies/privacy/partners/"));
		Assert.True(Obj("Consent").activeSelf);
		Do("click DialogButton2");
		Assert.Equal(1, PlayerPrefs.GetInt("HasConsent"));
		Assert.False(Obj("Consent").activeSelf);
		Do("click Audio");
		Assert.Equal(1, PlayerPrefs.GetInt("mute"));
		// Starting again reads HasConsent 1 and skips the dialog.
		Start(0);
		Assert.False(Obj("Consent").activeSelf);
	}

	[Theory]
	[InlineData("hi", "hindi", "hindiFont", "खेलें", 0.045f, 0.025f)]
	[InlineData("en", "other", "otherFont", "Play", 0.045f, 0.025f)]
	[InlineData("et", "other", "otherFont", "Mängi", 0.038f, 0.028f)]
	[InlineData("ja", "normal", "normalFont", "プレイ", 0.045f, 0.022f)]
	[InlineData("ar", "normal", "normalFont", "\uFE90\uFECC\uFEDF\uFE8D", 0.045f, 0.025f)]
	public void SavedLanguagePicksTextFontAndSize (string code, string font, string material, string play, float playSize, float audioSize) {
		// Each language falls into a font group, and a few change the label scales, such as et's
		// smaller Play at 0.038 and larger Audio at 0.028.
		PlayerPrefs.SetString("language", code);
		Menu();
		Assert.Equal(play, Text("Play"));
		Assert.Equal(font, Obj("AudioLabel").GetComponent<TextMesh>().font.name);
		Assert.Equal(material, Material("AudioLabel"));
		Assert.Equal(playSize, Obj("Play").transform.localScale.x);
		Assert.Equal(audioSize, Obj("AudioLabel").transform.localScale.x);
	}

	[Fact]
	public void SystemLanguageIsTakenOnlyWhenSupported () {
		PlayerPrefs.SetInt("HasConsent", 1);
		// An unsupported culture saves no language and keeps English; a supported one is saved,
		// and a saved language wins over a later system culture.
		Start(0, "ga-IE");
		Assert.False(PlayerPrefs.HasKey("language"));
		Assert.Equal("Play", Text("Play"));
		Start(0, "es-ES");
		Assert.Equal("es", PlayerPrefs.GetString("language"));
		Assert.Equal("Jugar", Text("Play"));
		Assert.Equal(0.045f, Obj("Play").transform.localScale.x);
		Start(0, "de-DE");
		Assert.Equal("Jugar", Text("Play"));
	}
}
