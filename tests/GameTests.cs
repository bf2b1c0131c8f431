/*
 * Drives the scene that Example builds through Example.Run, then checks what Example.Screen
 * prints, the components, PlayerPrefs and the console log. Each test calls Load, whose LoadLevel
 * clears the last test's objects; Load also resets the record and the sound choice, which outlive
 * a scene. Engine state is static, so the tests rely on running one at a time.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the stand-in's engine state is shared.
public class GameTests {

	readonly StringWriter log = new StringWriter ();

	public GameTests () {
		// Console output goes into log. xUnit builds a new instance for each test, so log holds
		// only that test's lines, such as "Sound: hit" and score reports.
		Console.SetOut (log);
	}

	static GamePlayManager Load (int highScore = 0) {
		PlayerPrefs.SetInt ("HighScore", highScore);
		var manager = Example.LoadGameScene ();
		// GameManager survives LoadLevel, so a sound-off choice from an earlier test would
		// otherwise carry over.
		GameManager.instance.soundOn = true;
		// One frame runs each script's Start before the test acts.
		Player.Frame (false);
		return manager;
	}

	[Fact]
	public void TapThrowsThePencilOnce () {
		var manager = Load ();
		var body = manager.pencil.GetComponent<Rigidbody2D> ();
		Example.Run (manager, "tap");
		// The second tap must not add force again, so the total stays (0, speed).
		Example.Run (manager, "tap");
		Assert.False (body.isKinematic);
		Assert.True (manager.fire);
		Assert.Equal (new Vector2 (0, manager.speed), body.force);
	}

	[Fact]
	public void HitScoresThenANewTargetAndPencilStand () {
		var manager = Load ();
		// A hit before any tap is expected to score nothing.
		Example.Run (manager, "hit");
		Assert.Equal (0, manager.point);
		var target = Example.Target ();
		var pencil = manager.pencil;
		Example.Run (manager, "tap");
		Example.Run (manager, "hit");
		Assert.Equal (1, manager.point);
		Assert.Equal ("Game: pineapple, pencil, \"+1\", \"New High Score!\"", Example.Screen (manager));
		// The pencil sits under the target, so destroying the target destroys the pencil too.
		Assert.Same (target.transform, pencil.transform.parent);
		Assert.Contains ("Sound: hit", log.ToString ());
		Example.Run (manager, "wait 1.5");
		Assert.True (target == null && pencil == null);
		Assert.Equal (manager.pineapplePosition, Example.Target ().transform.position);
		Assert.False (manager.pencil == null);
		Assert.Equal (manager.pencilPosition, manager.pencil.transform.position);
		Example.Run (manager, "tap");
		Assert.False (manager.pencil.GetComponent<Rigidbody2D> ().isKinematic);
	}

	[Fact]
	public void NewHighScoreShowsOnTheHitThatPassesIt () {
		// With a record of 1, the first point only ties it and shows no banner; the second point
		// makes 2, and the banner shows until about a second later.
		var manager = Load (1);
		Example.Run (manager, "tap");
		Example.Run (manager, "hit");
		Assert.False (manager.txtHighScore.gameObject.activeSelf);
		Example.Run (manager, "wait 1.5");
		Example.Run (manager, "tap");
		Example.Run (manager, "hit");
		Assert.True (manager.txtHighScore.gameObject.activeSelf);
		Example.Run (manager, "wait 1");
		Assert.False (manager.txtHighScore.gameObject.activeSelf);
	}

	[Fact]
	public void MissEndsTheRoundAndKeepsOnlyARecord () {
		var manager = Load ();
		Example.Run (manager, "tap");
		Example.Run (manager, "hit");
		Example.Run (manager, "wait 1.5");
		Example.Run (manager, "tap");
		Example.Run (manager, "miss");
		// The suffix matches a copy of either target prefab, apple or pineapple.
		Assert.EndsWith ("apple(Clone), \"+1\", \"Game Over\", butReload, butCup, butMainMenu, butSound (soundOn)", Example.Screen (manager));
		Assert.Equal (manager.pencilPosition, manager.pencil.transform.position);
		Assert.Equal (1, PlayerPrefs.GetInt ("HighScore"));
		Assert.Contains ("Score 1 reported", log.ToString ());
		// The log is cleared so the check below sees only the second round, whose score of 0 must
		// not be reported or lower the record.
		log.GetStringBuilder ().Clear ();
		Example.Run (manager, "reload");
		Example.Run (manager, "tap");
		Example.Run (manager, "miss");
		Assert.Equal (1, PlayerPrefs.GetInt ("HighScore"));
		Assert.DoesNotContain ("reported", log.ToString ());
	}

	[Fact]
	public void ReloadOpensANewRound () {
		var manager = Load ();
		Example.Run (manager, "tap");
		Example.Run (manager, "miss");
		// The click on the button is a tap too.
		Example.Run (manager, "tap");
		Example.Run (manager, "reload");
		Assert.Equal ("Game: pineapple, pencil", Example.Screen (manager));
		Assert.True (manager.pencil.GetComponent<Rigidbody2D> ().isKinematic);
		Assert.Equal (0, manager.point);
		Example.Run (manager, "tap");
		Assert.False (manager.pencil.GetComponent<Rigidbody2D> ().isKinematic);
	}

	[Fact]
	public void SoundOffSilencesHitsAndMenuHandsItOn () {
		var manager = Load ();
		Example.Run (manager, "sound");
		Assert.Same (manager.soundOffSpr, manager.butSound.image.sprite);
		Example.Run (manager, "tap");
		Example.Run (manager, "hit");
		Assert.DoesNotContain ("Sound:", log.ToString ());
		Example.Run (manager, "menu");
		Assert.False (GameManager.instance == null || GameManager.instance.soundOn);
		Assert.Equal ("Main", Application.loadedLevelName);
		// Both compare equal to null once LoadLevel has destroyed the manager.
		Assert.True (manager == null && GamePlayManager.instance == null);
	}

	[Fact]
	public void CupShowsTheReportedScore () {
		var manager = Load ();
		for (int i = 0; i < 2; i++) {
			Example.Run (manager, "tap");
			Example.Run (manager, "hit");
			Example.Run (manager, "wait 1.5");
		}
		Example.Run (manager, "miss");
		log.GetStringBuilder ().Clear ();
		Example.Run (manager, "cup");
		Assert.Contains ("YOUR_LEADERBOARD_ID: 2", log.ToString ());
	}

	[Fact]
	public void ResetTriggerDestroysAFallingTarget () {
		var manager = Load ();
		Example.Run (manager, "tap");
		Example.Run (manager, "hit");
		var target = Example.Target ();
		var pencil = manager.pencil;
		Example.Run (manager, "fall");
		// A fall clears the target and the pencil but is not expected to end the round.
		Assert.True (target == null && pencil == null);
		Assert.False (manager.txtGameOver.gameObject.activeSelf);
	}

	[Fact]
	public void ASecondManagerDestroysItself () {
		var manager = Load ();
		// Each duplicate is expected to destroy itself in Awake, which AddComponent calls, so the
		// returned component already equals null.
		Assert.True (new GameObject ("second").AddComponent<GamePlayManager> () == null);
		Assert.True (new GameObject ("second").AddComponent<GameManager> () == null);
		Assert.True (new GameObject ("second").AddComponent<SoundManager> () == null);
		Assert.Same (manager, GamePlayManager.instance);
	}
}
