// Drives the game's scripts in the example's scenes on the engine stand-in, through the example's commands.
// The engine's state is static, so every test is in this one class and they run one after another.
using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class GameTests {
	/// <summary>
	/// Runs once for the whole class. Registering again would append every scene a second time,
	/// because Host.scenes is static and never cleared.
	/// </summary>
	static GameTests () {
		Scenes.Register();
	}

	// Runs the commands and returns what they printed.
	static string Play (params string[] commands) {
		// Output is captured by swapping Console.Out, and finally puts it back even when a command
		// throws. Unlike Main, Play catches no exception, so a throw fails the test.
		var console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try {
			foreach (var command in commands) {
				Program.Run(command);
			}
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	static GameObject Find (string name) {
		// Searches only the loaded scene's objects; First throws when no object has the name.
		return Host.objects.First(o => o.name == name);
	}

	static int Count (string name) {
		return Host.objects.Count(o => o.name == name);
	}

	static int Times (string text, string line) {
		// Compares whole trimmed lines. Trimming drops the \r of a Windows line end, and
		// whole-line matching keeps "HZInterstitialAd shown." from counting as "InterstitialAd
		// shown.".
		return text.Split('\n').Count(l => l.Trim() == line);
	}

	static bool Drawn (string draw) {
		// Sees only what the last frame drew, since Frame clears draws before calling OnGUI.
		return Host.draws.Any(d => d.StartsWith(draw));
	}

	static void Level (int currentLevel, int completed, string scene = "GamePlay1") {
		// The save is set before loading so the scene's scripts read it. Then run 0.1 gives three
		// frames, so Awake, Start and Update have all run.
		Play("set currentLevel " + currentLevel, "set campaign1Completed " + completed, "load " + scene, "run 0.1");
	}

	// Screen points of the buttons at 1024x600.
	const string Pause = "click 40 110", Left = "click 400 280", Right = "click 600 280", Home = "click 510 360";

	[Fact]
	public void MenuRestoresTimeShowsBannerAndFollowsVolume () {
		// Setting zero beforehand shows that the menu itself puts the time scale back to 1.
		Time.timeScale = 0;
		var output = Play("load Menu", "run 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("BannerView shown.", output);
		Assert.Equal(1, Times(Play("load Menu", "run 0.1"), "BannerView destroyed."));
		Assert.True(Find("sound").activeSelf);
		Play("set MenuScript.vol false", "run 0.1");
		Assert.False(Find("sound").activeSelf);
		// Statics outlive scene loads, so the volume is restored for the tests that follow.
		MenuScript.vol = true;
	}

	[Fact]
	public void Campaign2UnlocksTheCompletedMissions () {
		Play("set campaign2Completed 3", "load Campaign2", "run 0.1");
		Assert.True(Find("unlocked3").activeSelf);
		Assert.False(Find("locked3").activeSelf);
		Assert.False(Find("unlocked4").activeSelf);
		Assert.True(Find("locked4").activeSelf);
	}

	[Fact]
	public void Campaign2FreshSaveUnlocksTheFirstAndMoreThanTenUnlocksAll () {
		Play("set campaign2Completed 0", "load Campaign2", "run 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("campaign2Completed"));
		Assert.True(Find("unlocked1").activeSelf);
		Assert.False(Find("unlocked2").activeSelf);
		Play("set campaign2Completed 12", "load Campaign2", "run 0.1");
		Assert.True(Find("unlocked10").activeSelf);
		Assert.False(Find("locked10").activeSelf);
	}

	[Fact]
	public void LevelStartSpawnsEnemiesAndPlacesThePlayer () {
		Level(1, 1);
		Assert.Equal(5, GameController.enemiesShouldDie);
		Assert.Equal(5, Host.objects.Count(o => o.tag == "Enemy"));
		Assert.Equal("(10, 0, 0)", Find("player").transform.position.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.Equal(1, PlayerPrefs.GetInt("soundfx"));
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		// Counting frames: 3 from Level and 144 here leave startPoint1 in place, and 6 more (153
		// in all) see it removed.
		Play("run 4.8");
		Assert.Equal(1, Count("startPoint1"));
		Play("run 0.2");
		Assert.Equal(0, Count("startPoint1"));
	}

	[Fact]
	public void LevelAboveElevenReusesStartPointsFromIndexOne () {
		Level(12, 12);
		// Level 12 puts the player on startPoint2, at (20, 0, 0).
		Assert.Equal("(20, 0, 0)", Find("player").transform.position.ToString());
	}

	[Fact]
	public void WavesSpawnUpToTheTargetFromThePackOfTheLevelsParity () {
		Level(3, 3);
		Assert.Equal(6, Host.objects.Count(o => o.tag == "Enemy"));
		// Six enemies stand after the start. The forced wave adds four more, all clones of pack01
		// entries, and there is one radar blip per enemy.
		Play("set GameController.waveIndexCounter 13", "run 0.1");
		Assert.Equal(0, GameController.waveIndexCounter);
		Assert.Equal(10, Host.objects.Count(o => o.tag == "Enemy"));
		Assert.Equal(2, Count("enemy01_4(Clone)"));
		Assert.Equal(1, Count("enemy01_5(Clone)"));
		Assert.Equal(10, Count("blip(Clone)"));
		// At ten enemies a second wave adds none, and the blip count also stays at ten.
		Play("set GameController.waveIndexCounter 13", "run 0.1");
		Assert.Equal(10, Host.objects.Count(o => o.tag == "Enemy"));
		Assert.Equal(10, Count("blip(Clone)"));
		// An even level takes its enemies from pack02 only.
		Level(2, 2);
		Assert.Equal(4, Host.objects.Count(o => o.name.StartsWith("enemy02_")));
		Assert.Equal(0, Host.objects.Count(o => o.name.StartsWith("enemy01_")));
	}

	[Fact]
	public void HudShowsKillsAmmoAndHealthScaledToTheScreen () {
		Level(1, 1);
		Play("set GUI_Controller.KilledAnimals 2", "set GUI_Controller.magzenebullets 12", "set GUI_Controller.totalbullets 60", "set GUI_Controller.health 80", "run 0.1");
		Assert.Contains("label bulletstyle \"2 / 5\" (176, 92.25, 160, 52.5)", Host.draws);
		Assert.Contains("label bulletstyle \"12 / 60\" (96, 172.5, 80, 37.5)", Host.draws);
		Assert.Contains("label bulletstyle \"80 / 100\" (96, 217.5, 80, 63)", Host.draws);
	}

	[Fact]
	public void PauseMenuResumesRetriesAndGoesHome () {
		Level(1, 1);
		// The point (40, 110) hits the pause button during the one frame the click command runs.
		var output = Play(Pause);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("HZInterstitialAd shown.", output);
		Assert.True(Drawn("texture pausebgtext"));
		Assert.False(Find("joystick").activeSelf);
		// While paused, Time.timeScale is 0, so run 1 moves no scaled time. The Left point is then
		// the resume button.
		Play("run 1", Left, "run 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.True(GUI_Controller.resume);
		Assert.False(Drawn("texture pausebgtext"));
		var controller = Find("GameController");
		Play(Pause, Right, "run 0.1");
		Assert.Equal("GamePlay1", Application.loadedLevelName);
		// A different GameController object shows that retry reloaded the scene.
		Assert.NotSame(controller, Find("GameController"));
		Assert.Equal(1, Time.timeScale);
		Play(Pause, Home);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void SuccessWaitsASecondRaisesProgressOnceAndGoesToTheNextLevel () {
		Level(1, 1);
		// Five kills on level 1: after 0.8 s the one-second wait has not ended, and after 1.2 s it
		// has.
		var output = Play("set GUI_Controller.KilledAnimals 5", "run 0.8");
		Assert.False(GUI_Controller.missionSuccess);
		output += Play("run 0.4", "run 1");
		Assert.True(Drawn("texture completebgtext"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(2, PlayerPrefs.GetInt("campaign1Completed"));
		Assert.Equal(1, Times(output, "InterstitialAd shown."));
		Play(Left, "run 0.1");
		Assert.Equal(2, PlayerPrefs.GetInt("currentLevel"));
		Assert.Contains("label bulletstyle \"0 / 8\" (176, 92.25, 160, 52.5)", Host.draws);
	}

	[Fact]
	public void ProgressRisesOnlyForTheHighestUnlockedLevelOfTheScenesCampaign () {
		Play("set campaign2Completed 3");
		Level(3, 3, "GamePlay2");
		Play("set GUI_Controller.KilledAnimals 10", "run 1.2");
		Assert.Equal(4, PlayerPrefs.GetInt("campaign2Completed"));
		Assert.Equal(3, PlayerPrefs.GetInt("campaign1Completed"));
		Level(2, 3);
		Play("set GUI_Controller.KilledAnimals 8", "run 1.2");
		Assert.True(GUI_Controller.missionSuccess);
		Assert.Equal(3, PlayerPrefs.GetInt("campaign1Completed"));
	}

	[Fact]
	public void NextCapsCurrentLevelAtEleven () {
		Level(11, 11);
		Play("set GUI_Controller.KilledAnimals 30", "run 1.2", Left);
		Assert.Equal(11, PlayerPrefs.GetInt("currentLevel"));
	}

	[Fact]
	public void SuccessWaitRunsOnScaledTimeAndStartsWhenKillsOvershoot () {
		Level(1, 1);
		// Paused time does not count. The 0.2 s before the pause and the 0.7 s after it stay under
		// one second of scaled time, and 0.2 s more passes it.
		Play("set GUI_Controller.KilledAnimals 7", "run 0.2", Pause, "run 2");
		Assert.False(GUI_Controller.missionSuccess);
		Play(Left, "run 0.7");
		Assert.False(GUI_Controller.missionSuccess);
		Play("run 0.2");
		Assert.True(GUI_Controller.missionSuccess);
	}

	[Fact]
	public void MissionFailedFreezesShowsOneAdAndOffersRetryAndHome () {
		Level(1, 1);
		Play("set GUI_Controller.missionfailed true", "run 0.1");
		Assert.False(Drawn("button pausebtnstyle"));
		var output = Play("set GUI_Controller.resume false", "run 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Times(output, "InterstitialAd shown."));
		Assert.True(Drawn("texture failedbgtext"));
		Play(Left, "run 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(GUI_Controller.missionfailed);
		Play("set GUI_Controller.missionfailed true", "set GUI_Controller.resume false", "run 0.1", Right);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void InterstitialIsRequestedOnLoadAndShownOnlyWhenLoaded () {
		var output = Play("load GamePlay1", "run 0.1");
		Assert.Contains("HandleInterstitialLoaded event received.", output);
		Assert.Contains("InterstitialAd destroyed.", output);
		// LoadAd is never called on this new ad, so its IsLoaded is false and the failed screen
		// finds no interstitial ready.
		GoogleMobileAdsDemoScript.interstitial = new InterstitialAd("not loaded");
		output = Play("set GUI_Controller.missionfailed true", "set GUI_Controller.resume false", "run 0.1");
		Assert.Contains("Interstitial is not ready yet.", output);
		Assert.DoesNotContain("InterstitialAd shown.", output);
	}
}
