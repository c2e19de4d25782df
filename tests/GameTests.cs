/*
 * Each test types commands into Host.Play with the console captured, then checks the printed lines
 * for the shows, sounds, prefs and scene loads a player would notice. Play turns the output into
 * lines and InOrder checks that the expected ones come in sequence. Every Play call starts again
 * at Splash, so each command string begins with the waits and clicks that reach the scene under
 * test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the game through the host as a player types it. The game's static state lives on from test to
/// test as in one run of the game, so the tests of this one class run one at a time and set what they rely on.
/// </summary>
public class GameTests {

	/// <summary>
	/// Passes Splash (3 / 0.02 = 150 frames), opens CarSelection, picks car 1 and starts Level1.
	/// </summary>
	const string ToLevel1 = "wait 3\nclick PlayBtn\ncar 1\nclick Level1\n";

	/// <summary>
	/// Console output is swapped for a buffer and restored in finally, so a failing run cannot
	/// leave later tests writing into a dead buffer.
	/// </summary>
	static string[] Play(string commands) {
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try {
			Host.Play(new StringReader(commands));
		} finally {
			Console.SetOut(console);
		}
		// Blank lines are dropped and a trailing carriage return is cut, so lines compare equally
		// whatever newline the platform writes.
		return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToArray();
	}

	/// <summary>Asserts that the lines hold these, in this order, with any lines between them.</summary>
	static void InOrder(string[] lines, params string[] expected) {
		// Each search starts at the index of the previous match, so the expected lines must appear
		// in the given order; any line may sit between them.
		var at = 0;
		foreach (var line in expected) {
			at = Array.IndexOf(lines, line, at);
			Assert.True(at >= 0, "missing, or out of order: " + line + "\n" + string.Join("\n", lines));
		}
	}

	[Fact]
	public void SplashSwitchesTheSoundOnAndOpensTheMainMenuAfterThreeSeconds() {
		// Sounds starts at 0 so the check below shows that Splash itself switched it on.
		GameManager.Instance.Sounds = 0;
		// 2.9 seconds is 145 frames, short of the 150 that Splash waits.
		Assert.DoesNotContain("scene MainMenu", Play("wait 2.9"));
		Assert.Equal(1, GameManager.Instance.Sounds);
		InOrder(Play("wait 3"), "scene Splash", "scene MainMenu");
	}

	[Fact]
	public void SoundButtonsMuteAndUnmute() {
		InOrder(Play("wait 3\nclick SoundsOff\nclick SoundsOn"),
			"volume 0", "SoundOffBtn hidden", "SoundOnBtn shown", "volume 1", "SoundOffBtn shown", "SoundOnBtn hidden");
	}

	[Fact]
	public void LinksPlayTheButtonSoundAndOpenTheirAddresses() {
		InOrder(Play("wait 3\nclick RateUs\nclick MoreFun\nclick FaceBookBtn"),
			"ButtonSound played", "url https://play.google.com/store/apps/details?id=com.example.stuntgame",
			"ButtonSound played", "url https://play.google.com/store/apps/developer?id=Example+Studio",
			"ButtonSound played", "url https://www.facebook.com/ExamplePage/");
	}

	[Fact]
	public void ExitAndEscapeOnTheMainMenuQuit() {
		// Quitting ends the command loop, so the PlayBtn click after it is never read and
		// CarSelection never loads.
		foreach (var quit in new[] { "click Exit", "key Escape" }) {
			var lines = Play("wait 3\n" + quit + "\nclick PlayBtn");
			Assert.Contains("quit", lines);
			Assert.DoesNotContain("scene CarSelection", lines);
		}
	}

	[Fact]
	public void PlayOpensCarSelectionWhereACarIsChosen() {
		InOrder(Play("wait 3\nclick PlayBtn\ncar 4"), "ButtonSound played", "scene CarSelection", "scene LevelsScene");
		Assert.Equal(4, GameManager.Instance.Vehicle);
	}

	[Fact]
	public void LevelListOpensTheLevelsUpToOneBeyondTheSavedProgress() {
		// Saved progress 2 opens levels 1 to 3, one beyond it: three Glow tweens and three Lock
		// images change, while Level4 stays locked and its click prints "locked".
		PlayerPrefs.SetInt("opl", 2);
		var lines = Play("wait 3\nclick PlayBtn\ncar 1\nclick Level4\nclick Level3");
		Assert.Equal(3, lines.Count(l => l == "Glow TweenRotation enabled"));
		Assert.Equal(3, lines.Count(l => l == "Lock Image disabled"));
		InOrder(lines, "Level1 interactable True", "Level2 interactable True", "Level3 interactable True",
			"Level4 locked", "ButtonSound played", "Loading shown", "scene Level3");
		Assert.DoesNotContain("Level4 interactable True", lines);
		// Level3 sits at index 3 because Splash comes first in the engine's scene list.
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void LevelListBackShowsAnAdAndEscapeOpensTheMainMenu() {
		InOrder(Play("wait 3\nclick PlayBtn\ncar 1\nclick Back\ncar 1\nkey Escape"),
			"scene LevelsScene", "ad Unity", "scene CarSelection", "scene LevelsScene", "scene MainMenu");
	}

	[Fact]
	public void LevelStartShowsTheChosenCarKeepsTheSoundChoiceAndHoldsTheTimer() {
		// wait 5.02 is 251 frames; the sound was switched off on the menu and must stay off in the
		// level.
		var lines = Play("wait 3\nclick SoundsOff\nclick PlayBtn\ncar 5\nclick Level1\nwait 5.02");
		var level = lines.SkipWhile(l => l != "scene Level1").ToArray();
		Assert.Equal(new[] { "Car5 shown" }, level.Where(l => l.StartsWith("Car") && l.EndsWith("shown")));
		Assert.DoesNotContain("volume 1", level);
		InOrder(level, "Canvas timerscript disabled", "Loading shown", "RCCCamera follows Car5", "RCC_FixedCamera follows Car5",
			"Loading hidden", "Canvas timerscript enabled", "timetext text 00:59");
		// At 3.9 seconds Loading is still shown; at 4.9 it is hidden but the timer is not yet
		// enabled.
		Assert.DoesNotContain("Loading hidden", Play(ToLevel1 + "wait 3.9"));
		var early = Play(ToLevel1 + "wait 4.9");
		Assert.Contains("Loading hidden", early);
		Assert.DoesNotContain("Canvas timerscript enabled", early);
	}

	[Fact]
	public void CheckpointsShowOneTaskAtATimeAndTheArrowsGiveWay() {
		// One trigger on Task1 and then two presses of N are expected to walk Task2 and then
		// FinalTask in turn, with Arrow2 taking over from Arrow1.
		InOrder(Play(ToLevel1 + "trigger Task1\nwait 0.1\nkey N\nkey N"),
			"Task2 hidden", "FinalTask hidden", "Coin played", "Task1 hidden", "Task2 shown",
			"Task2 hidden", "FinalTask shown", "Arrow1 Arrow1 disabled", "Arrow1 hidden", "Arrow2 shown",
			"Arrow2 Arrow2 disabled", "Arrow2 hidden");
	}

	[Fact]
	public void FinishStopsTheCarShowsTheCompletePanelAndSavesProgress() {
		// From Cash 50 the finish is expected to save 150 and raise progress from 0 to 1.
		PlayerPrefs.SetInt("opl", 0);
		PlayerPrefs.SetInt("Cash", 50);
		var lines = Play(ToLevel1 + "wait 5\nkey N\nkey N\ntrigger FinalTask\nwait 6");
		InOrder(lines, "Coin played", "FinalTask destroyed", "Canvas timerscript disabled", "Car1 RCC_CarControllerV3 disabled",
			"Car1 kinematic True", "Complete played", "LevelCompPanel shown", "volume 0", "pref Cash 150", "vibrate", "pref opl 1");
		Assert.Single(lines, "vibrate");
		// A fresh run finds Level2 unlocked from the progress just saved.
		InOrder(Play("wait 3\nclick PlayBtn\ncar 1"), "Level2 interactable True");
	}

	[Fact]
	public void ProgressOnlyRisesAndTheLastLevelSavesNone() {
		// Finishing Level20 with progress 19 leaves it at 19.
		PlayerPrefs.SetInt("opl", 19);
		Play("wait 3\nclick PlayBtn\ncar 1\nclick Level20\nkey N\nkey N\ntrigger FinalTask\nwait 6");
		Assert.Equal(19, PlayerPrefs.GetInt("opl"));
		// Progress 5 is above Level1, so finishing Level1 leaves it at 5.
		PlayerPrefs.SetInt("opl", 5);
		Assert.Contains("LevelCompPanel shown", Play(ToLevel1 + "key N\nkey N\ntrigger FinalTask\nwait 6"));
		Assert.Equal(5, PlayerPrefs.GetInt("opl"));
	}

	[Fact]
	public void TimeOutFailsTheLevelOnce() {
		GameManager.Instance.Sounds = 1;
		// 66 seconds covers the 60-second timer plus the load; the failure must be reported only
		// once.
		var lines = Play(ToLevel1 + "wait 66");
		InOrder(lines, "timetext text 00:01", "timetext text 00:00", "vibrate", "LevelFailPanel shown", "volume 0", "Car1 RCC_CarControllerV3 disabled",
			"Car1 kinematic True");
		Assert.Single(lines, "vibrate");
		Assert.Single(lines, "LevelFailPanel shown");
	}

	[Fact]
	public void HurdlesLowerTheHitsUntilTheLevelFails() {
		// Three hurdle hits take Hits from 3 to 0, and the level fails on the last one.
		var lines = Play(ToLevel1 + "collide Hurdle\ncollide Hurdle\ncollide Hurdle\nwait 1");
		InOrder(lines, "HitText text 2", "HitText text 1", "HitText text 0", "vibrate", "LevelFailPanel shown",
			"Car1 kinematic True");
		Assert.Single(lines, "vibrate");
	}

	[Fact]
	public void PauseFreezesTimeAndResumeUndoesIt() {
		// While timescale is 0 each frame adds no time, so the timer prints nothing between pause
		// and resume.
		var lines = Play(ToLevel1 + "wait 6\nclick PauseBtn\nwait 0.46\nwait 3\nclick ResumeBtn");
		var paused = lines.SkipWhile(l => l != "timescale 0").TakeWhile(l => l != "timescale 1").ToArray();
		InOrder(lines, "ButtonSound played", "timescale 0", "volume 0", "PausePanel shown",
			"ButtonSound played", "timescale 1", "volume 1", "PausePanel hidden");
		Assert.DoesNotContain(paused, l => l.StartsWith("timetext"));
		// With the sound off on the menu, resuming must not turn the volume back to 1.
		var muted = Play("wait 3\nclick SoundsOff\nclick PlayBtn\ncar 1\nclick Level1\nwait 6\nclick PauseBtn\nwait 1\nclick ResumeBtn");
		InOrder(muted, "volume 0", "scene Level1", "PausePanel shown", "PausePanel hidden");
		Assert.DoesNotContain("volume 1", muted);
	}

	[Fact]
	public void NextAndReplayShareOneAdRotationAcrossLevels() {
		// Counter is static and survives scenes and tests, so it is reset to get a known ad order.
		GamePlayButtons.Counter = 0;
		var lines = Play(ToLevel1 + "click ReplayBtn\nclick NextBtn\nclick Level1\nclick ReplayBtn\n"
			+ "click NextBtn\nclick Level1\nclick NextBtn\nclick Level1\nclick ReplayBtn");
		var ads = lines.Where(l => l.StartsWith("ad ") || l.StartsWith("Chartboost")).ToArray();
		Assert.Equal(new[] { "ad Unity", "ad AdMob", "Chartboost interstitial cached", "ad Unity", "ad AdMob", "ad Chartboost" }, ads);
		// Skip(4) passes over Splash, MainMenu, CarSelection and LevelsScene from reaching Level1.
		Assert.Equal(new[] { "Level1", "Level1", "LevelsScene", "Level1", "Level1", "LevelsScene", "Level1", "LevelsScene", "Level1", "Level1" },
			lines.Where(l => l.StartsWith("scene ")).Skip(4).Select(l => l.Substring(6)));
	}

	[Fact]
	public void MainMenuButtonShowsAnAdAndUnfreezesTimeFromThePausePanel() {
		InOrder(Play(ToLevel1 + "click PauseBtn\nwait 1\nclick MainMenuBtn"),
			"timescale 0", "PausePanel shown", "ad Unity", "timescale 1", "scene MainMenu");
	}

	[Fact]
	public void CommandsThatCannotBeDoneSayWhyAndPlayGoesOn() {
		// lines[0] is "scene Splash", so the first two failures come right after it. Car fails
		// because Splash is not CarSelection, the click finds no public method of that name on
		// MainMenu, and no level is loaded for the trigger. PlayBtn still works afterwards.
		var lines = Play("fly\ncar 2\nwait 3\nclick Nothing\ntrigger Task1\nclick PlayBtn");
		Assert.StartsWith("can't fly: ", lines[1]);
		Assert.Equal("can't car 2: cars are chosen on CarSelection", lines[2]);
		InOrder(lines, "can't click Nothing: no button calls Nothing", "can't trigger Task1: no car is shown", "scene CarSelection");
	}
}
