// The start. It does the engine's part for the mission scene and no more: it builds the scene in code,
// loads it for the level given, runs frames and reads typed commands from standard input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Invector.CharacterController;
using Invector.ItemManager;
using TacticalAI;

public static class MissionScene {

	public const int buildIndex = 2;
	public const double frameSeconds = 0.02;

	// The handler's objects that start off: dialogs, cutscenes, triggers, the player and the HUD that
	// ButtonActivations turns on. Every other one starts on.
	static readonly string[] startOff = {
		"objective_dailoug", "loadingScreenObject", "pause_dailoug", "level_fail", "level_complete", "rate_us_dialoug",
		"PlantBombDialogue", "StoreDialog", "GenericCutscene", "BombCutSceneTrigger", "BombCutSceneTrigger10",
		"SecretDocument", "MapZoomed", "Tutorial", "PickupCounter", "ShooterThirdPerson",
		"CF2Canvas", "ThirdPersonCamera", "AimCanvas", "CrossHAirCanvas", "ThirdPersonUI", "EnemiesCounter", "Map", "MapButton"
	};

	static void Main (string[] args)
	{
		Start (int.Parse (args [0]));
		Console.WriteLine (State ());
		string line;
		while ((line = Console.ReadLine ()) != null) {
			line = line.Trim ();
			if (line.Length == 0 || line.StartsWith ("#")) {
				continue;
			}
			try {
				Run (line);
			} catch (Exception e) {
				Console.WriteLine ("Error: " + (e.InnerException ?? e).Message);
			}
			Console.WriteLine (State ());
		}
	}

	/// <summary>
	/// Makes the sound manager first, so that it wakes before the handler, then loads the mission scene
	/// for the level. The level menu offers only unlocked levels, so the level counts as reached.
	/// </summary>
	public static void Start (int level)
	{
		if (SoundManager_Script._instance == null) {
			var sound = new GameObject ("SoundManager");
			sound.AddComponent<AudioListener> ();
			var manager = sound.AddComponent<SoundManager_Script> ();
			manager.gpSound = new AudioClip { name = "gpSound" };
			manager.levelFail = new AudioClip { name = "levelFail" };
			manager.levelComplete = new AudioClip { name = "levelComplete" };
			manager.click = new AudioClip { name = "click" };
		}
		SceneManager.builders [buildIndex] = Build;
		PlayerPrefs.SetInt (MyGameConstants.currentLevelPref, level);
		PlayerPrefs.SetInt (MyGameConstants.unlockedLevelPref, Math.Max (level, PlayerPrefs.GetInt (MyGameConstants.unlockedLevelPref, 1)));
		SceneManager.LoadScene (buildIndex);
	}

	static void Build ()
	{
		var handler = new GameObject ("Gameplay_Script_Handler").AddComponent<Gameplay_Script_Handler> ();
		foreach (var field in ObjectFields ()) {
			field.SetValue (handler, new GameObject (field.Name));
		}
		handler.objectives = Child (handler.objective_dailoug, "objectives").AddComponent<Text> ();
		Child (Child (handler.EnemiesCounter, "counter"), "count").AddComponent<Text> ();
		for (int i = 0; i < 3; i++) {
			Child (handler.ShootButtons, "shoot " + i);
		}
		Child (handler.GenericCutscene, "outro");

		handler.EnemiesLevelWise = new GameObject[11];
		for (int i = 0; i <= 10; i++) {
			var level = Child (handler.totalLevels_Parent, "level " + i);
			var view = level.AddComponent<LevelViewModel_Handler> ();
			view.objectiveText = "Level " + i + " objective";
			view.secObjective = new[] { "Level " + i + " secondary objective 0", "Level " + i + " secondary objective 1" };
			Child (level, "spawn").transform.position = new Vector3 (10 * i, 0, 5);
			level.SetActive (false);
			handler.EnemiesLevelWise [i] = new GameObject ("enemies " + i);
		}
		var intro = handler.totalLevels_Parent.transform.GetChild (1).gameObject;
		intro.GetComponent<LevelViewModel_Handler> ().containsCutScene = true;
		var heli = Child (intro, "helicopter");
		heli.AddComponent<CuTsceneHeli> ();
		heli.SetActive (false);

		var player = handler.ShooterThirdPerson;
		player.AddComponent<vThirdPersonController> ();
		player.AddComponent<TargetScript> ().enabled = false;
		player.AddComponent<vItemManager> ().enabled = false;
		Child (player, "equipPoint").AddComponent<vShooterWeapon> ();
		foreach (var name in startOff) {
			((GameObject)typeof (Gameplay_Script_Handler).GetField (name).GetValue (handler)).SetActive (false);
		}

		// The map camera sees 30 by 20 units; its four boundaries lie out of view at the start.
		var camera = new GameObject ("camera");
		var lens = camera.AddComponent<Camera> ();
		lens.orthographicSize = 10;
		lens.aspect = 1.5f;
		camera.AddComponent<CamControlOwn> ();
		Boundary ("right", 75, 0);
		Boundary ("left", -75, 0);
		Boundary ("up", 0, 75);
		Boundary ("down", 0, -75);
	}

	static FieldInfo[] ObjectFields ()
	{
		return typeof (Gameplay_Script_Handler).GetFields ().Where (f => f.FieldType == typeof (GameObject)).ToArray ();
	}

	static GameObject Child (GameObject parent, string name)
	{
		var child = new GameObject (name);
		child.transform.SetParent (parent.transform);
		return child;
	}

	static IEnumerable<GameObject> Children (GameObject parent)
	{
		return Enumerable.Range (0, parent.transform.childCount).Select (i => parent.transform.GetChild (i).gameObject);
	}

	static void Boundary (string tag, float x, float y)
	{
		var boundary = new GameObject (tag);
		boundary.tag = tag;
		boundary.transform.position = new Vector3 (x, y, 0);
		boundary.AddComponent<Renderer> ();
	}

	/// <summary>
	/// The mission scene's handler, or null in another scene.
	/// </summary>
	public static Gameplay_Script_Handler Handler ()
	{
		return GameObject.Find ("Gameplay_Script_Handler")?.GetComponent<Gameplay_Script_Handler> ();
	}

	/// <summary>
	/// wait S, touch DX DY [DX DY ...], key NAME, click METHOD [ARG ...] or set FIELD VALUE.
	/// </summary>
	public static void Run (string command)
	{
		var words = command.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words [0]) {
		case "wait":
			for (long i = (long)Math.Round (double.Parse (words [1], CultureInfo.InvariantCulture) / frameSeconds); i > 0; i--) {
				PlayerLoop.Frame (frameSeconds);
			}
			break;
		case "touch":
			var touches = new Touch[(words.Length - 1) / 2];
			for (int i = 0; i < touches.Length; i++) {
				touches [i] = new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2 (float.Parse (words [2 * i + 1], CultureInfo.InvariantCulture), float.Parse (words [2 * i + 2], CultureInfo.InvariantCulture)) };
			}
			PlayerLoop.Frame (frameSeconds, touches);
			break;
		case "key":
			PlayerLoop.Frame (frameSeconds, null, Enum.Parse<KeyCode> (words [1]));
			break;
		case "click":
			// As a UI button or another level script calls the handler.
			var handler = Handler ();
			var method = typeof (Gameplay_Script_Handler).GetMethod (words [1]);
			var arguments = method.GetParameters ().Select ((p, i) => Convert.ChangeType (words [i + 2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray ();
			if (method.Invoke (handler, arguments) is IEnumerator routine) {
				handler.StartCoroutine (routine);
			}
			break;
		case "set":
			// As the inspector or a pickup script sets a field of the handler.
			var field = typeof (Gameplay_Script_Handler).GetField (words [1]);
			field.SetValue (Handler (), Convert.ChangeType (words [2], field.FieldType, CultureInfo.InvariantCulture));
			break;
		default:
			throw new ArgumentException ("unknown command " + words [0]);
		}
	}

	/// <summary>
	/// One line: time, scene, the handler's active objects, the level's, its enemies, texts, camera, player, prefs and music.
	/// </summary>
	public static string State ()
	{
		var line = string.Format (CultureInfo.InvariantCulture, "scale={0} time={1:0.00} scene={2}", Time.timeScale, Time.time, SceneManager.GetActiveScene ().buildIndex);
		var handler = Handler ();
		if (handler != null) {
			var on = ObjectFields ().Where (f => ((GameObject)f.GetValue (handler)).activeSelf).Select (f => f.Name);
			var levels = Children (handler.totalLevels_Parent).Where (g => g.activeSelf).Select (g => g.name + " [" + string.Join (" ", Children (g).Where (c => c.activeSelf).Select (c => c.name)) + "]");
			var counter = handler.EnemiesCounter.transform.GetChild (0).GetChild (0).GetComponent<Text> ();
			var camera = GameObject.Find ("camera").transform.position;
			var player = handler.ShooterThirdPerson.GetComponent<vThirdPersonController> ();
			var weapon = handler.ShooterThirdPerson.transform.GetChild (0).GetComponent<vShooterWeapon> ();
			line += string.Format (CultureInfo.InvariantCulture, " | on: {0} | {9} enemies {10} | objective=\"{1}\" counter=\"{2}\" | camera=({3},{4},{5}) | health={6}/{7} ammo={8}",
				string.Join (" ", on), handler.objectives.text, counter.text, camera.x, camera.y, camera.z, player.currentHealth, player.maxHealth, weapon.ammoCount, string.Join (" ", levels),
				handler.EnemiesLevelWise [handler.selectedLevel_Prefs].activeSelf ? "on" : "off");
		}
		var music = SoundManager_Script._instance.musicSource;
		return line + " unlocked=" + PlayerPrefs.GetInt (MyGameConstants.unlockedLevelPref, 1) + " | music=" + music.clip?.name + (music.isPlaying ? " playing" : " paused");
	}
}
