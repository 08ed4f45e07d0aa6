// The console program that starts the game: it does the engine's part on the stand-in. It builds
// the Menu, Game and Highscore scenes with the values an editor would have set, runs frames in
// real time and turns key presses into input and button presses.
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets._2D;
using UnityStandardAssets.SceneUtils;
using Object = UnityEngine.Object;

public static class Program
{
	// The options sliders, in dB.
	static float s_Music, s_Sfx;

	/// <summary>
	/// Setup only queues the menu load, so the menu is built at the end of the first frame. The
	/// lambda runs before each frame and drains every pending key. Console.KeyAvailable throws when
	/// input is redirected, so that case is checked first; then no keys are read.
	/// </summary>
	public static void Main()
	{
		Setup();
		Engine.Run(() =>
		{
			while (!Console.IsInputRedirected && Console.KeyAvailable)
				Press(Console.ReadKey(true).Key);
		});
	}

	/// <summary>
	/// Registers the scenes, makes the managers that stay across loads and loads the menu.
	/// </summary>
	public static void Setup()
	{
		// Scenes must be registered before any load, because LoadScene with an unknown name only
		// logs. These names must match the strings given to gameSceneName, highScoreSceneName,
		// menuSceneName and SceneLoad below.
		Engine.Scene("Menu", Menu);
		Engine.Scene("Game", Game);
		Engine.Scene("Highscore", Highscore);
		var managers = new GameObject("Managers");
		managers.AddComponent<DontDestroy>();
		managers.AddComponent<EventSystemChecker>();
		managers.AddComponent<FrameRateManager>();
		managers.AddComponent<FPSDisplay>();
		// Both start at 0 dB, the value the mixer gives its exposed parameters when it is made.
		s_Music = s_Sfx = 0;
		SceneManager.LoadScene("Menu");
	}

	/// <summary>
	/// The buttons and input an engine would deliver; each goes to the component found in the
	/// current scene, and does nothing where there is none.
	/// </summary>
	public static void Press(ConsoleKey key)
	{
		// These are looked up on every press rather than cached, because each load destroys the
		// previous scene's objects. Components on hidden objects are not found.
		var menu = Object.FindObjectOfType<MenuManager>();
		var panels = Object.FindObjectOfType<ShowPanels>();
		var levels = Object.FindObjectOfType<SetAudioLevels>();
		var loader = Object.FindObjectOfType<SceneAndURLLoader>();
		switch (key)
		{
			// The key counts as pressed for the next frame only. Input.GetKeyDown reads it there,
			// and the frame clears it at its end.
			case ConsoleKey.Spacebar: Engine.Press(KeyCode.Space); break;
			case ConsoleKey.Escape: Engine.Press(KeyCode.Escape); break;
			// This clicks the screen centre, (640, 360) at 1280 by 720, which the main camera's
			// ScreenPointToRay maps to the camera's own x and y.
			case ConsoleKey.Enter: Engine.Click(new Vector3(Screen.width / 2, Screen.height / 2, 0)); break;
			case ConsoleKey.P: menu?.LoadGame(); break;
			case ConsoleKey.H: menu?.LoadHighscore(); break;
			case ConsoleKey.O: panels?.ShowOptionsPanel(); break;
			case ConsoleKey.C: panels?.HideOptionsPanel(); break;
			case ConsoleKey.M: panels?.ShowMenu(); break;
			case ConsoleKey.N: panels?.HideMenu(); break;
			case ConsoleKey.A: panels?.ShowPausePanel(); break;
			case ConsoleKey.B: panels?.HidePausePanel(); break;
			// The field changes only when a SetAudioLevels exists, because ?. skips evaluating the
			// argument otherwise. Steps are 10 dB between 0 and -80: from 0, Up stays at 0 and
			// Down gives -10; after eight Downs, the value stays at -80.
			case ConsoleKey.UpArrow: levels?.SetMusicLevel(s_Music = Math.Min(s_Music + 10, 0)); break;
			case ConsoleKey.DownArrow: levels?.SetMusicLevel(s_Music = Math.Max(s_Music - 10, -80)); break;
			case ConsoleKey.RightArrow: levels?.SetSfxLevel(s_Sfx = Math.Min(s_Sfx + 10, 0)); break;
			case ConsoleKey.LeftArrow: levels?.SetSfxLevel(s_Sfx = Math.Max(s_Sfx - 10, -80)); break;
			case ConsoleKey.Q: Object.FindObjectOfType<QuitApplication>()?.Quit(); break;
			case ConsoleKey.S: Object.FindObjectOfType<CameraSwitch>()?.NextCamera(); break;
			case ConsoleKey.U: loader?.LoadURL("https://example.com/"); break;
			case ConsoleKey.L: loader?.SceneLoad("Menu"); break;
			case ConsoleKey.R: Object.FindObjectOfType<LevelReset>()?.OnPointerClick(new PointerEventData()); break;
		}
	}

	static void Menu()
	{
		// MenuUI is hidden, so it and every panel under it are inactive. None of their behaviours
		// wake, and Press finds none of them until MenuUI is shown or cloned, since a clone is
		// made active.
		var ui = Prefab(new GameObject("MenuUI"));
		var panels = ui.AddComponent<ShowPanels>();
		panels.menuPanel = Make("MenuPanel", 0, 0, parent: ui);
		panels.optionsPanel = Hidden(Make("OptionsPanel", 0, 0, parent: ui));
		panels.optionsTint = Hidden(Make("OptionsTint", 0, 0, parent: ui));
		panels.pausePanel = Hidden(Make("PausePanel", 0, 0, parent: ui));
		var menu = ui.AddComponent<MenuManager>();
		menu.gameSceneName = "Game";
		menu.highScoreSceneName = "Highscore";
		// SetFloat accepts only these two names; any other name returns false and prints nothing.
		ui.AddComponent<SetAudioLevels>().mainMixer = new AudioMixer("musicVol", "sfxVol");
		ui.AddComponent<QuitApplication>();
		ui.AddComponent<SceneAndURLLoader>();
		ui.AddComponent<PauseMenu>();
		new GameObject("MenuSceneLoader").AddComponent<MenuSceneLoader>().menuUI = ui;

		// Only the first camera starts active, and CameraSwitch gets the cameras in this order.
		var cameras = new[] { new GameObject("FreeLookCam"), Hidden(new GameObject("SideCam")), Hidden(new GameObject("TopCam")) };
		var cameraSwitch = new GameObject("CameraSwitch").AddComponent<CameraSwitch>();
		cameraSwitch.objects = cameras;
		cameraSwitch.text = Label("CameraName");

		// The tag lets Camera.main find it. From z -10, its rays run along +z and enter the Floor
		// box's near face at z -0.5, 9.5 units away, when x and y are within 10 of the origin.
		var camera = Make("Main Camera", 0, 0);
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		Make("Floor", 0, 0, 20, 20).AddComponent<Collider>();
		Make("Target", 0, 0).AddComponent<PlaceTargetWithMouse>();
		var background = Make("Background", 0, 0, 20, 10);
		background.AddComponent<Renderer>();
		background.AddComponent<scroll>().speed = 0.1f;
	}

	static void Game()
	{
		// At x 6 with orthographic size 5, the view is 10 high and about 17.8 wide, spanning x
		// from about -2.9 to 14.9. So the player at 0 is in view, the spawner at 18 is past the
		// right edge, and the destroyer at -6 is past the left edge.
		var camera = Make("Main Camera", 6, 0);
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(6, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<IngameMenuManager>().menuSceneName = "Menu";
		camera.AddComponent<LevelReset>();
		// The ground goes with the camera; only its texture scrolls.
		var ground = Make("Ground", 6, -2.5f, 40, 1, camera);
		// The ground's top is at -2.5 + 0.5 = -2.
		ground.AddComponent<Collider2D>();
		ground.AddComponent<Renderer>();
		ground.AddComponent<Scroll>().speed = 0.528f;

		// The player's bottom starts at -2, exactly on the ground's top. Boxes overlap only when
		// strictly closer, so gravity first pulls the player in, and the same physics step lands
		// it back on top.
		var player = Make("Player", 0, -1.5f);
		player.AddComponent<Renderer>();
		// Gravity of 4 × 9.81 = 39.24 units/s² pulls it down. The default jump force of 700 adds
		// an upward speed of 14, which rises about 14² / (2 × 39.24) ≈ 2.5 units.
		player.AddComponent<Rigidbody2D>().gravityScale = 4;
		player.AddComponent<Collider2D>();
		var audioSource = player.AddComponent<AudioSource>();
		player.AddComponent<PlatformerCharacter2D>();
		player.AddComponent<Platformer2DUserControl>();
		camera.AddComponent<CameraRunner>().player = player.transform;
		var scoreManager = Score();
		scoreManager.mainCamera = camera;

		// This goes on the player because a trigger overlap sends OnTriggerEnter2D to the
		// behaviours on the player's own object.
		var collisions = player.AddComponent<CollisionDetection>();
		collisions.gameSceneName = "Game";
		collisions.adInterval = 3;
		collisions.audioSource = audioSource;
		collisions.balloonPop = new AudioClip { name = "balloonPop" };
		collisions.explosion = new AudioClip { name = "explosion" };
		collisions.crash = new AudioClip { name = "crash" };
		collisions.balloonCollisionEffect = Effect("BalloonEffect");
		collisions.obstacleCollisionEffect = Effect("ObstacleEffect");
		collisions.playerDeathEffect = Effect("DeathEffect");
		collisions.scoreManager = scoreManager.gameObject;
		collisions.lightning = Make("Lightning", 0, -1.5f, parent: player);
		collisions.lightning.AddComponent<Animation>();
		collisions.countdown = Label("Countdown");
		collisions.countdown.gameObject.AddComponent<Animation>();
		collisions.backgroundlayers = new[] { Layer("Mountains", 0.05f), Layer("Clouds", 0.1f) };
		collisions.scrollingGround = ground;

		// Off screen to the right, at the ground's top.
		var spawner = Make("Spawner", 18, -2, parent: camera).AddComponent<SpawnScript>();
		// Each item is a hidden template whose trigger box makes an overlap send messages instead
		// of landing the player.
		spawner.obj = new[] { Item("HorizontalObstacle", "Obstacle", 1, 1), Item("HorizontalObstacleLong", "Obstacle", 3, 1), Item("FlyingObstacle", "Obstacle", 1, 1), Item("Crate", "Obstacle", 1, 1) };
		spawner.blueBalloon = Item("BlueBalloon", "BlueBalloon", 0.5f, 0.5f);
		spawner.redBalloon = Item("RedBalloon", "RedBalloon", 0.5f, 0.5f);
		spawner.ground = Prefab(Make("GroundPiece", 0, 0, 10, 1));
		spawner.player = player;
		spawner.scoreManager = scoreManager.gameObject;

		// Off screen to the left, above the ground's top.
		var destroyer = Make("Destroyer", -6, 1, 2, 5.8f, camera);
		// As a trigger, it reports what it meets rather than being landed on. Pairs where neither
		// side has a Rigidbody2D are skipped, so it needs one, and gravity 0 keeps it from
		// falling. Its box reaches down to 1 - 2.9 = -1.9, clear of the ground's top at -2.
		destroyer.AddComponent<Collider2D>().isTrigger = true;
		destroyer.AddComponent<Rigidbody2D>().gravityScale = 0;
		destroyer.AddComponent<Destroyer>();
	}

	static void Highscore()
	{
		Score().gameObject.AddComponent<IngameMenuManager>().menuSceneName = "Menu";
	}

	static ScoreManager Score()
	{
		var scoreManager = new GameObject("ScoreManager").AddComponent<ScoreManager>();
		// The score starts at "0", and the best and change labels start empty.
		scoreManager.scoreCanvas = Label("Score", "0");
		scoreManager.highScoreCanvas = Label("Best");
		scoreManager.scoreChangeCanvas = Label("ScoreChange");
		scoreManager.scoreChangeCanvas.gameObject.AddComponent<Animation>();
		scoreManager.highscoreEffect = new GameObject("Firework").AddComponent<ParticleSystem>();
		return scoreManager;
	}

	// An object at (x, y) of size w x h, a child of parent where one is given.
	static GameObject Make(string name, float x, float y, float w = 1, float h = 1, GameObject parent = null)
	{
		// The position is set before the parent, and the parent setter keeps world positions, so x
		// and y are world coordinates even for children.
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(w, h, 1);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	// A template for Instantiate; it takes no part in frames.
	static GameObject Prefab(GameObject go, string tag = "Untagged")
	{
		// The tag is set before hiding, and Instantiate copies it to each clone.
		go.tag = tag;
		return Hidden(go);
	}

	// An obstacle or a balloon: a trigger box.
	static GameObject Item(string name, string tag, float w, float h)
	{
		var go = Prefab(Make(name, 0, 0, w, h), tag);
		go.AddComponent<Collider2D>().isTrigger = true;
		return go;
	}

	static GameObject Effect(string name)
	{
		var go = Prefab(new GameObject(name));
		// With playOnAwake, each clone plays when it wakes; the hidden template never wakes.
		go.AddComponent<ParticleSystem>().playOnAwake = true;
		return go;
	}

	static GameObject Layer(string name, float speed)
	{
		var go = new GameObject(name);
		go.AddComponent<Renderer>();
		go.AddComponent<Scroll>().speed = speed;
		return go;
	}

	static Text Label(string name, string text = "")
	{
		var label = new GameObject(name).AddComponent<Text>();
		label.text = text;
		return label;
	}
}
