// The start: plays the host's part that Unity plays for the game. It builds the scenes "Init"
// and "Main" in code, with the values Unity's inspector would hold, loads "Init", then runs frames
// from typed lines "KEYS FRAMES" and prints what the screen shows after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Set by BuildMain each time Main is built; until then character is null and Step reports
	/// loading.
	/// </summary>
	static GameObject menuScreen, gameScreen, gameOverScreen, character, mainCamera;
	static Text gold, time, milliTime, warning, score, best;
	static LevelList levelList;
	static FloorManager floorManager;

	public static void Main()
	{
		// Must precede LoadScene, which looks up the builder by name and throws on an unknown one.
		Register();
		Engine.LoadScene("Init");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "") continue;
			// FormatException comes from a bad frame count, ArgumentException from an unknown key
			// name and IndexOutOfRangeException from a line with no count. The loop then goes on
			// with the next line.
			try { Console.WriteLine(Step(line)); }
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("a line is KEYS FRAMES: - or key names joined by commas (Space, Return, Z, LeftArrow, RightArrow, M, S), then a frame count");
			}
		}
	}

	public static void Register()
	{
		Engine.AddScene("Init", () => new GameObject("GameInit").AddComponent<GameInit>());
		Engine.AddScene("Main", BuildMain);
	}

	/// <summary>Holds the keys for the frames of one line, then tells what the screen shows.</summary>
	public static string Step(string line)
	{
		string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		KeyCode[] keys = parts[0] == "-" ? new KeyCode[0] : parts[0].Split(',').Select(Enum.Parse<KeyCode>).ToArray();
		// Every frame of a line holds the same keys, so a key reads as just pressed only on the
		// line's first frame, and only if the frame before lacked it: two lines of "Return 1"
		// press once. A count of zero runs no frame.
		for (int frames = int.Parse(parts[1]); frames > 0; frames--)
			Engine.Frame(keys);
		if (character == null)
			return string.Format(CultureInfo.InvariantCulture, "t={0:0.00} loading", Time.time);
		// GameOver outranks Game, which outranks Menu; "-" when none is active.
		string screen = gameOverScreen.activeSelf ? "GameOver" : gameScreen.activeSelf ? "Game" : menuScreen.activeSelf ? "Menu" : "-";
		Vector3 camera = mainCamera.transform.position, player = character.transform.position;
		// floor is the current level's index in levelList.floor, -1 when it is not among them;
		// player is "-" while the character is inactive.
		return string.Format(CultureInfo.InvariantCulture,
			"t={0:0.00} screen={1} gold={2} timer={3}{4} warning={5} score={6} best={7} floor={8} camera=({9:0.0},{10:0.0}) player={11} anim={12} pool=[{13}]",
			Time.time, screen, gold.text, time.text, milliTime.text, warning.text, score.text, best.text,
			Array.IndexOf(levelList.floor, GameManager._currentLevel), camera.x, camera.y,
			character.activeSelf ? string.Format(CultureInfo.InvariantCulture, "({0:0.0},{1:0.0})", player.x, player.y) : "-",
			character.transform.Find("Max").GetComponent<Animator>().state, string.Join(",", floorManager.availableLevels));
	}

	/// <summary>
	/// Coordinates are set after parenting, so they are relative: a holder at (2,0) under Floor3 at
	/// (0,60) lands at (2,60).
	/// </summary>
	static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
	{
		GameObject o = new GameObject(name);
		o.tag = tag;
		if (parent != null)
			o.transform.SetParent(parent.transform);
		o.transform.localPosition = new Vector3(x, y, 0);
		return o;
	}

	static BoxCollider2D Box(GameObject o, float width, float height, bool trigger = false)
	{
		BoxCollider2D box = o.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	static Text Label(string name, GameObject screen) { return Make(name, 0, 0, screen).AddComponent<Text>(); }

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static void BuildMain()
	{
		mainCamera = Make("Main Camera", 0, 0, null, "MainCamera");
		// Set after Make, so SmoothFollow's Awake, run once the whole scene is built, starts from
		// (0,0,-10).
		mainCamera.transform.position = new Vector3(0, 0, -10);
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<SmoothFollow>();
		Make("DeathParticles", 0, 0);
		GameObject respawnPoint = Make("RespawnPoint", 0, 0);
		// SetTrigger("Spawn") on this animator sends RespawnChar to RespawnPoint's behaviours.
		respawnPoint.AddComponent<Animator>().events["Spawn"] = "RespawnChar";
		respawnPoint.AddComponent<Respawn>();
		character = Make("Character", 0, 0, null, "Player");
		// The box's bottom at -0.5 meets the ground's top at -1 + 0.5 = -0.5; touching is not
		// overlapping, so the character starts standing.
		Box(character, 0.6f, 1f);
		character.AddComponent<CharacterController2D>();
		character.AddComponent<PlayerMovement>();
		Make("Max", 0, 0, character).AddComponent<Animator>();

		menuScreen = Make("MenuScreen", 0, 0);
		// At top level, not under a screen, so it stays active whichever screen shows.
		GameObject panel = Make("Panel", 0, 0);
		gameScreen = Make("GameScreen", 0, 0);
		gold = Label("Gold", gameScreen);
		time = Label("Time", gameScreen);
		milliTime = Label("MilliTime", gameScreen);
		warning = Label("WarningText", gameScreen);
		warning.gameObject.AddComponent<WarningText>();
		gameOverScreen = Make("GameOverScreen", 0, 0);
		score = Label("GameOverScore", gameOverScreen);
		best = Label("BestScore", gameOverScreen);

		Level[] floors = new Level[41];
		for (int i = 0; i < floors.Length; i++)
			floors[i] = Floor(i);

		// All manager components share this object, which FloorExit and the tests find through
		// FindWithTag("Manager").
		GameObject manager = Make("Manager", 0, 0, null, "Manager");
		manager.AddComponent<GameManager>().RespawnPoint = respawnPoint;
		UIManager ui = manager.AddComponent<UIManager>();
		ui.MenuScreen = menuScreen;
		ui.GameScreen = gameScreen;
		ui.GameOverScreen = gameOverScreen;
		ui.Panel = panel;
		ScoreManager scoreManager = manager.AddComponent<ScoreManager>();
		scoreManager.goldUI = gold.gameObject;
		scoreManager.timeUI = time.gameObject;
		scoreManager.millitimeUI = milliTime.gameObject;
		scoreManager.GameOverScore = score.gameObject;
		scoreManager.BestScore = best.gameObject;
		levelList = manager.AddComponent<LevelList>();
		levelList.floor = floors;
		floorManager = manager.AddComponent<FloorManager>();
		floorManager.availableLevels = new List<int>();
		AudioManager audio = manager.AddComponent<AudioManager>();
		manager.AddComponent<AudioSource>();
		audio.CoinGet = new[] { Clip("coin1"), Clip("coin2"), Clip("coin3"), Clip("coin4") };
		audio.ClockGet = Clip("clock");
		audio.Dead = Clip("dead");
		audio.DeadGame = Clip("deadgame");
		audio.Jump = Clip("jump");
		audio.Spawn = Clip("spawn");
		manager.AddComponent<SoundToggle>();
	}

	/// <summary>Floor i: ground, two walls, two coins, a clock, the exit in the air and a hazard.</summary>
	static Level Floor(int i)
	{
		GameObject level = Make("Floor" + i, 0, 20 * i);
		// Relative to the floor root: the ground's top is at y -0.5, and the walls' inner faces
		// are at x -10 and 10, rising from -1 to 11.
		Box(Make("Ground", 0, -1, level), 21, 1);
		Box(Make("LeftWall", -10.5f, 5, level), 1, 12);
		Box(Make("RightWall", 10.5f, 5, level), 1, 12);
		Item(level, "Gold", 2, i);
		Item(level, "Gold", 4, i);
		Item(level, "Clock", -3, i);
		// The exit spans y 1.5 to 2.5, above a standing character's top at 0.5, so reaching it
		// takes a jump.
		Box(Make("Exit", 6, 2, level, i == 0 ? "Floor0Exit" : "Untagged"), 1, 1, true).gameObject.AddComponent<FloorExit>();
		Box(Make("Hazard", -6, -0.25f, level), 1, 0.5f, true).gameObject.AddComponent<Hazard>();
		// Returned so floors[i] is this component; its position (0, 20i) is where FloorExit puts
		// the player.
		return level.AddComponent<Level>();
	}

	static void Item(GameObject level, string tag, float x, int floor)
	{
		// The item sits at its holder's origin, (x, 0) in floor terms, and its 0.5 box overlaps a
		// standing character's body.
		GameObject item = Make(tag, 0, 0, Make(tag + "Holder", x, 0, level), tag);
		item.AddComponent<ParticleSystem>();
		item.AddComponent<SpriteRenderer>();
		Box(item, 0.5f, 0.5f, true);
		item.AddComponent<TrailRenderer>();
		item.AddComponent<Animator>();
		item.AddComponent<Obtainables>().isInLevelNo = floor;
	}
}
