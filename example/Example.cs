// The start: does the Unity host's part. It builds in code the game scene that the editor would load
// (scenes are not shipped), then runs frames of the stand-in's loop from commands typed one a line.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Example {

	/// <summary>Loads the game scene, wired as the editor would, and returns its manager.</summary>
	public static GamePlayManager LoadGameScene () {
		// LoadLevel destroys every GameObject not kept by DontDestroyOnLoad, so it runs before
		// anything is built; called later, it would wipe the new scene.
		Application.LoadLevel ("Game");
		// On a second load, the GameManager and SoundManager kept from the first are still the
		// instance, so these new ones destroy themselves in Awake and one of each remains.
		new GameObject ("GameManager").AddComponent<GameManager> ();
		var sound = new GameObject ("SoundManager");
		// PlaySingle fetches the AudioSource from its own GameObject, so both components must
		// share one object.
		sound.AddComponent<AudioSource> ();
		sound.AddComponent<SoundManager> ();
		var manager = new GameObject ("GamePlayManager").AddComponent<GamePlayManager> ();
		manager.pencil = Pencil ("pencil", true);
		manager.pineapple = Target ("pineapple", true);
		// Prefabs stay inactive, so Frame, Target and FindObjectsOfType skip them; Instantiate's
		// copies come out active, with Awake called.
		manager.pencilPrefab = Pencil ("pencil", false);
		manager.pineapplePrefab = Target ("pineapple", false);
		manager.applePrefab = Target ("apple", false);
		// Miss and fall find this trigger through its TriggerReset component and send
		// OnTriggerEnter2D to it.
		new GameObject ("triggerReset").AddComponent<TriggerReset> ().gameObject.AddComponent<BoxCollider2D> ().isTrigger = true;
		manager.txtPoint = Label ("txtPoint", "");
		manager.txtGameOver = Label ("txtGameOver", "Game Over");
		manager.txtHighScore = Label ("txtHighScore", "New High Score!");
		manager.butReload = Button ("butReload");
		manager.butCup = Button ("butCup");
		manager.butMainMenu = Button ("butMainMenu");
		manager.butSound = Button ("butSound");
		manager.soundOnSpr = new Sprite { name = "soundOn" };
		manager.soundOffSpr = new Sprite { name = "soundOff" };
		// The tests expect one tap to add the force (0, speed), here (0, 300), to the pencil.
		manager.speed = 300;
		return manager;
	}

	static GameObject Pencil (string name, bool active) {
		var pencil = new GameObject (name) { tag = "pencil" };
		pencil.transform.position = new Vector3 (0, -3, 0);
		pencil.AddComponent<Rigidbody2D> ().isKinematic = true;
		pencil.AddComponent<BoxCollider2D> ().isTrigger = true;
		pencil.SetActive (active);
		return pencil;
	}

	static GameObject Target (string name, bool active) {
		var target = new GameObject (name);
		target.transform.position = new Vector3 (0, 2, 0);
		target.AddComponent<PineApple> ().sound = new AudioClip { name = "hit" };
		target.AddComponent<Animator> ();
		target.AddComponent<BoxCollider2D> ().isTrigger = true;
		target.AddComponent<Rigidbody2D> ().isKinematic = true;
		target.SetActive (active);
		return target;
	}

	static Text Label (string name, string text) {
		var label = new GameObject (name).AddComponent<Text> ();
		label.text = text;
		label.gameObject.SetActive (false);
		return label;
	}

	static Button Button (string name) {
		var button = new GameObject (name).AddComponent<Button> ();
		// Button.image is a GetComponent lookup for this Image; without it, Screen's
		// butSound.image.sprite would throw.
		button.gameObject.AddComponent<Image> ();
		button.gameObject.SetActive (false);
		return button;
	}

	/// <summary>The target in play: the newest one in the scene, if any.</summary>
	public static GameObject Target () {
		// FindObjectsOfType walks active objects in creation order, so the last match is the
		// newest target, or null once none is active.
		return Object.FindObjectsOfType<PineApple> ().LastOrDefault ()?.gameObject;
	}

	static GameObject ResetTrigger () {
		return Object.FindObjectsOfType<TriggerReset> ()[0].gameObject;
	}

	public static void Run (GamePlayManager manager, string command) {
		// Main trims the line, but a double space inside it still yields an empty word, so "wait
		// 1" falls to the usage line.
		var words = command.Split (' ');
		var target = Target ();
		float seconds = 0;
		switch (words[0]) {
		case "tap":
			// The button is down for this frame only, since Frame clears it after the scripts'
			// Update.
			Player.Frame (true);
			break;
		case "hit":
			// Stands in for a physics overlap by calling OnTriggerEnter2D on each target component
			// with the pencil's collider; does nothing when no target is active.
			target?.SendMessage ("OnTriggerEnter2D", manager.pencil.GetComponent<BoxCollider2D> ());
			break;
		case "miss":
			ResetTrigger ().SendMessage ("OnTriggerEnter2D", manager.pencil.GetComponent<BoxCollider2D> ());
			break;
		case "fall":
			if (target != null)
				ResetTrigger ().SendMessage ("OnTriggerEnter2D", target.GetComponent<BoxCollider2D> ());
			break;
		// The number is parsed in the invariant culture, so "1.5" reads the same in any locale;
		// frames of 1/60 s then run until the clock passes the end, about 90 frames for "wait
		// 1.5".
		case "wait" when words.Length == 2 && float.TryParse (words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
			for (var end = Time.time + seconds; Time.time < end;)
				Player.Frame (false);
			break;
		case "reload":
			manager.ReloadClicked ();
			break;
		case "cup":
			manager.CupClicked ();
			break;
		case "menu":
			manager.MainMenuClicked ();
			break;
		case "sound":
			manager.SoundClicked ();
			break;
		default:
			System.Console.WriteLine ("commands: tap, hit, miss, fall, wait S, reload, cup, menu, sound");
			break;
		}
	}

	/// <summary>What the screen shows: the level, the target and pencil in play, the active texts and buttons.</summary>
	public static string Screen (GamePlayManager manager) {
		var shown = new System.Collections.Generic.List<string> ();
		var target = Target ();
		if (target != null)
			shown.Add (target.name);
		if (manager.pencil != null && manager.pencil.activeSelf)
			shown.Add (manager.pencil.name);
		// The order is fixed: a Text shows its quoted text, butSound its sprite name and the other
		// buttons their names, e.g. "Game: pineapple, pencil, "+1"".
		foreach (var b in new Behaviour[] { manager.txtPoint, manager.txtGameOver, manager.txtHighScore, manager.butReload, manager.butCup, manager.butMainMenu, manager.butSound })
			if (b != null && b.gameObject.activeSelf)
				shown.Add (b is Text text ? "\"" + text.text + "\"" : b == manager.butSound ? b.name + " (" + manager.butSound.image.sprite?.name + ")" : b.name);
		return Application.loadedLevelName + ": " + string.Join (", ", shown);
	}

	public static void Main () {
		var manager = LoadGameScene ();
		Player.Frame (false);
		System.Console.WriteLine (Screen (manager));
		string line;
		// The menu command loads another level, which destroys the manager, and a destroyed object
		// equals null, so the loop ends there or at the end of input.
		while (manager != null && (line = System.Console.ReadLine ()) != null) {
			Run (manager, line.Trim ());
			System.Console.WriteLine (Screen (manager));
		}
	}
}
