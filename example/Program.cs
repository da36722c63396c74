// The start: it does the engine's part that scene files would, building the menu (level 0) and the
// game (level 1) in code on the engine stand-in, and plays a game with the pointer:
//   dotnet run --project example -- <seconds to hold the sword>
// Art is a blank placeholder: a plain material on each object.
using UnityEngine;

/// <summary>
/// Plays the game without a screen. Main drives the engine's frame loop by hand, and BuildLevel is
/// handed to Application as the scene builder, so each requested load ends with a rebuilt scene at
/// the end of a frame.
/// </summary>
public static class Program {
	/// <summary>A power of two, so that the game's float timer adds up exactly.</summary>
	public const float Frame = 1f / 64;

	public static void Main (string[] args) {
		// Load runs the frame at whose end the menu is built. Its behaviours get Start and Update
		// only from the next frame on.
		Load(0);
		Run(1);
		Show("menu up");
		Click(Find("start button"));
		// The load is asked for by the button's script and happens at the end of a later frame, so
		// this polls frame by frame instead of waiting a fixed time.
		while (Application.loadedLevel != 1)
			Run(Frame);
		Run(1);
		Show("game started");
		// args[0] must be present and parse as a float in the current culture, or Main throws
		// here.
		Hold(float.Parse(args[0]));
		Show("just before the release");
		Release();
		// In level 1 the restart button is only a prefab, since BuildLevel never puts it. Find
		// sees it only once a running copy has been put up at the results.
		while (Find("restart button") == null)
			Run(Frame);
		Run(2);
		Show("results up");
		// The restart click reloads level 1, as the tests check, so it comes last.
		Click(Find("tweet button"));
		Click(Find("restart button"));
	}

	public static void Load (int level) {
		// Set before asking for the load, because RunFrame calls sceneBuilder once levelToLoad is
		// set and does not check it for null.
		Application.sceneBuilder = BuildLevel;
		Application.LoadLevel(level);
		// The load happens at the end of this frame: RunFrame clears the running objects,
		// coroutines and Start/Update records, then calls BuildLevel.
		Run(Frame);
	}

	public static void Run (float seconds) {
		// Runs ceil(seconds / Frame) frames, so Run(0) runs none. Sums of 1/64 stay exact, so
		// Run(1) takes exactly 64 frames and Run(0.5f) takes 32.
		for (float t = 0; t < seconds; t += Frame)
			Application.RunFrame(Frame);
	}

	/// <summary>Presses at a point of the screen and holds, moving the pointer a little.</summary>
	public static void Hold (float seconds, float frame = Frame) {
		// Set before the first frame so that Input.NextFrame sees the down edge in it. It stays
		// set after Hold returns, until Release.
		Input.mouseHeld = true;
		// i is compared with the float quotient, so the count is ceil(seconds / frame): Hold(2)
		// runs 128 frames, Hold(Frame) runs one, and Hold(3599, 1) runs 3599.
		for (int i = 0; i < seconds / frame; i++) {
			// x sweeps from 240 to 271 pixels and repeats, while y stays at 300. Through Camera
			// that is world x 0 to about 0.39, and y -1.25.
			Input.mousePosition = new Vector3(240 + i % 32, 300, 0);
			Application.RunFrame(frame);
		}
	}

	public static void Release () {
		// The frame run next is what lets Input.NextFrame report the up edge. Clearing the flag
		// alone is not seen until a frame runs.
		Input.mouseHeld = false;
		Run(Frame);
	}

	/// <summary>Presses over the middle of target, in screen pixels.</summary>
	public static void Press (GameObject target) {
		// The inverse of Camera.ScreenToWorldPoint, at 80 pixels per unit around the screen centre
		// (240, 400). The start button at (-1.5, -3.5) is pressed at pixel (120, 120).
		Input.mousePosition = new Vector3(240 + target.transform.position.x * 80, 400 + target.transform.position.y * 80, 0);
		Input.mouseHeld = true;
		// One frame with the button held, so the down edge is seen before Release.
		Run(Frame);
	}

	public static void Click (GameObject target) {
		// Presses and releases over the same point. To release elsewhere, as the tests do, call
		// Press, move Input.mousePosition, then Release.
		Press(target);
		Release();
	}

	public static GameObject Find (string name) {
		// Only running objects count, not prefabs. Copies keep the prefab's name, so when several
		// share a name the first in list order is returned.
		foreach (GameObject obj in Application.runningObjects) {
			if (obj.name == name)
				return obj;
		}
		return null;
	}

	/// <summary>Prints each text in the running scene by its object's name, then the other objects' names.</summary>
	static void Show (string moment) {
		System.Console.WriteLine("== " + moment);
		string others = "";
		foreach (GameObject obj in Application.runningObjects) {
			// GetComponent gives null when there is no TextMesh, so such objects go to the names
			// list instead.
			TextMesh text = (TextMesh)obj.GetComponent(typeof(TextMesh));
			if (text != null)
				System.Console.WriteLine(obj.name + ": " + text.text);
			else
				others += (others == "" ? "" : ", ") + obj.name;
		}
		System.Console.WriteLine("objects: " + others);
	}

	/// <summary>Builds level 0, the menu, or level 1, the game, as the scene files would.</summary>
	public static void BuildLevel (int level) {
		System.Console.WriteLine("-- level " + level + " loaded");
		// Both levels get these twenty item prefabs. They stay prefabs and only run where a script
		// instantiates them.
		GameObject[] items = new GameObject[20];
		for (int i = 0; i < items.Length; i++) {
			// Five to a row: x = i % 5 - 2 runs from -2 to 2, and y = 3 - i / 5 runs from 3 down
			// to 0, so item 7 sits at (0, 2).
			items[i] = Make("item " + i, i % 5 - 2, 3 - i / 5, -10);
			items[i].AddComponent<LerpIn>();
			RandomMovement movement = items[i].AddComponent<RandomMovement>();
			movement.spin = 90;
			movement.speed = 2;
			items[i].AddComponent<Rigidbody2D>();
			items[i].AddComponent<AudioSource>();
			items[i].AddComponent<DestroyByTime>().lifetime = 3;
		}
		// Made before the level check, so both levels have the flash and the tweet button.
		GameObject flashWhite = Make("white flash", 0, 0, -95);
		FlashWhite flash = flashWhite.AddComponent<FlashWhite>();
		flash.whiteOutBox = flashWhite;
		flash.fadeDuration = 0.5f;
		GameObject tweet = Button("tweet button", 1.5f, -3.5f);
		OpenTwitter twitter = tweet.AddComponent<OpenTwitter>();
		// The plain material from Make. Instantiate copies the Renderer shallowly, so a running
		// copy's sharedMaterial is still this same object.
		twitter.b1Material = tweet.renderer.sharedMaterial;
		twitter.b2Material = new Material();
		twitter.buttonName = tweet;

		// Level 0 returns early; any other number builds the game below.
		if (level == 0) {
			// The start button, title and crown are prefabs handed to the menu's fields, not put
			// in the running scene here.
			GameObject start = Button("start button", -1.5f, -3.5f);
			ButtonPressWithFlash startPress = start.AddComponent<ButtonPressWithFlash>();
			startPress.b1Material = start.renderer.sharedMaterial;
			startPress.b2Material = new Material();
			startPress.buttonName = start;
			startPress.levelNumber = 1;
			startPress.flashWhite = flashWhite;
			// Put comes first and AddComponent second, so the behaviour sits on the running copy
			// and the fields set next reach the object that runs.
			MakeMenu menu = Put(new GameObject("menu")).AddComponent<MakeMenu>();
			menu.titleText = Text("title", "Title", 0, 3);
			menu.bigCrown = Make("crown", 0, 1, -10);
			menu.restartButton = start;
			menu.tweetButton = tweet;
			StarSpawner spawner = Put(new GameObject("star spawner")).AddComponent<StarSpawner>();
			spawner.star = new GameObject[9];
			// Copies references to the first nine item prefabs.
			System.Array.Copy(items, spawner.star, 9);
			spawner.starWait = 1;
			return;
		}

		GameController game = Put(new GameObject("game controller")).AddComponent<GameController>();
		game.timerText = Put(Text("timer text", "", 0, 4));
		game.nextItemText = Put(Text("next item text", "", 0, 3.3f));
		game.itemGetText = Put(Text("item get text", "", 0, 0.5f));
		game.scoreTimerText = Put(Text("score timer text", "", 0, 1));
		game.lastItemText = Put(Text("last item text", "", 0, 0.2f));
		game.bestTimeText = Put(Text("best time text", "", 0, -0.6f));
		game.totalTimeText = Put(Text("total time text", "", 0, -1.4f));
		// Added to the running copy of the item get text, and itemGetBox points at that same copy.
		game.fadeText = game.itemGetText.AddComponent<FadeBox>();
		game.fadeText.itemGetBox = game.itemGetText;
		game.fadeText.fadeDuration = 1;
		game.fadeText.waitTime = 1;
		// Put before FadeBox is added, so itemGetBox is the running box rather than its prefab.
		GameObject box = Put(Make("item get box", 0, 0.5f, -20));
		game.fadebox = box.AddComponent<FadeBox>();
		game.fadebox.itemGetBox = box;
		game.fadebox.fadeDuration = 1;
		game.fadebox.waitTime = 1;

		game.sword = Put(Make("sword", 0, -1.6f, -90));
		Drag drag = game.sword.AddComponent<Drag>();
		drag.swordLength = 40;
		drag.tilt = 10;
		game.sword.AddComponent<DriftToCentre>();
		game.sword.AddComponent<AudioSource>();
		game.bladeMaterial = new Material();
		game.bladeMaterial2 = new Material();

		game.items = items;
		// Twenty-one slots. itemID names them "item 0" to "item 20", and the first twenty match
		// the item prefabs' names.
		game.spawnArray = new bool[21];
		game.itemUnlocked = new bool[21];
		game.itemID = new string[21];
		for (int i = 0; i < game.itemID.Length; i++)
			game.itemID[i] = "item " + i;
		game.starNumber = 1;

		// Unlike the texts, the white in box, blood, restart button, and the score and game over
		// boxes and labels stay prefabs here.
		game.whiteInBox = Make("white in box", 0, 0, -95);
		FadeWhiteIn whiteIn = game.whiteInBox.AddComponent<FadeWhiteIn>();
		whiteIn.whiteOutBox = game.whiteInBox;
		whiteIn.nextItemText = game.nextItemText;
		whiteIn.timerText = game.timerText;
		whiteIn.waitTime = 0.25f;
		whiteIn.fadeDuration = 0.5f;
		game.flashWhite = flashWhite;
		game.blood = Make("blood", 0, 0, -10);
		RandomMovement bleeding = game.blood.AddComponent<RandomMovement>();
		bleeding.isBlood = true;
		bleeding.spin = 180;
		bleeding.speed = 3;
		game.blood.AddComponent<Rigidbody2D>();
		game.bloodNumber = 10;
		game.bloodStartDelay = 0.5f;
		game.bloodWait = 0.1f;

		// Made at y 0. The results test finds its running copy at y -3.5.
		game.restartButton = Button("restart button", -1.5f, 0);
		ButtonPress restart = game.restartButton.AddComponent<ButtonPress>();
		restart.b1Material = game.restartButton.renderer.sharedMaterial;
		restart.b2Material = new Material();
		restart.buttonName = game.restartButton;
		restart.levelNumber = 1;
		game.twitterButton = tweet;
		game.scoreBox = Make("score box", -5, 1.5f, -98);
		SwoopAndFadeIn scoreBox = game.scoreBox.AddComponent<SwoopAndFadeIn>();
		scoreBox.thisBox = game.scoreBox;
		scoreBox.startPosX = 0.5f;
		scoreBox.startPosY = 1.5f;
		scoreBox.startXAdjustment = 0.5f;
		scoreBox.startYAdjustment = 0.5f;
		scoreBox.moveSpeed = 8;
		scoreBox.waitTime = 0.25f;
		scoreBox.fadeDuration = 0.5f;
		game.gameOverBox = Make("game over box", 5, 3, -98);
		SwoopAndFadeIn gameOverBox = game.gameOverBox.AddComponent<SwoopAndFadeIn>();
		gameOverBox.thisBox = game.gameOverBox;
		gameOverBox.startPosY = 3;
		gameOverBox.moveSpeed = 8;
		gameOverBox.fadeDuration = 0.5f;
		// A bare GameObject with no Renderer. Its fade works on the GUIText's material, and its
		// position is set by hand because Make is not used.
		game.scoreText = new GameObject("score label");
		SwoopAndFadeInText scoreText = game.scoreText.AddComponent<SwoopAndFadeInText>();
		scoreText.thisText = game.scoreText.AddComponent<GUIText>();
		scoreText.startPosX = 0.5f;
		scoreText.startPosY = 1.5f;
		scoreText.startXAdjustment = 0.5f;
		scoreText.startYAdjustment = 0.5f;
		scoreText.moveSpeed = 8;
		scoreText.waitTime = 0.25f;
		scoreText.fadeDuration = 0.5f;
		game.scoreText.transform.position = new Vector3(-5, 1.5f, -98);
		game.gameOverText = new GameObject("game over label");
		SwoopAndFadeInText gameOverText = game.gameOverText.AddComponent<SwoopAndFadeInText>();
		gameOverText.thisText = game.gameOverText.AddComponent<GUIText>();
		gameOverText.startPosY = 3;
		gameOverText.moveSpeed = 8;
		gameOverText.fadeDuration = 0.5f;
		game.gameOverText.transform.position = new Vector3(5, 3, -98);
	}

	static GameObject Put (GameObject prefab) {
		// Instantiate adds the copy to Application.runningObjects. It also repoints any copied
		// field that referred to the prefab or its components at the copy's own, so
		// self-references carry over.
		return Object.Instantiate(prefab, prefab.transform.position, Quaternion.identity);
	}

	/// <summary>A prefab with a Renderer and a plain Material, at the given place.</summary>
	static GameObject Make (string name, float x, float y, float z) {
		GameObject obj = new GameObject(name);
		obj.transform.position = new Vector3(x, y, z);
		// The material starts opaque white. Renderer.material would later give the object its own
		// copy.
		obj.AddComponent<Renderer>().sharedMaterial = new Material();
		return obj;
	}

	static GameObject Text (string name, string text, float x, float y) {
		// z -50 lies in front of the items at -10 and behind the flash at -95. The camera sits at
		// -100 looking along +z, and Physics.Raycast picks the smallest z.
		GameObject obj = Make(name, x, y, -50);
		obj.AddComponent<TextMesh>().text = text;
		return obj;
	}

	/// <summary>A button prefab: two units wide, one high, with a BoxCollider for the pointer.</summary>
	static GameObject Button (string name, float x, float y) {
		GameObject obj = Make(name, x, y, -50);
		// Physics.Raycast tests position plus or minus half the scale. A button therefore answers
		// within 1 unit in x and 0.5 in y of its centre, which is 160 by 80 pixels.
		obj.transform.localScale = new Vector3(2, 1, 1);
		obj.AddComponent<BoxCollider>();
		return obj;
	}
}
