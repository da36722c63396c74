// Each test loads the levels that the start builds and plays them with the pointer, as a player would.
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's scene and statics are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before each one. Input is static, so
	/// a test that ended mid-hold would otherwise start the next one with the button down.
	/// </summary>
	public GameTests () {
		Input.mouseHeld = false;
	}

	static GameController Game () {
		// Throws unless the game controller is running, since Find then returns null.
		return (GameController)Program.Find("game controller").GetComponent(typeof(GameController));
	}

	static string Text (string name) {
		return ((TextMesh)Program.Find(name).GetComponent(typeof(TextMesh))).text;
	}

	static float Alpha (GameObject obj) {
		// Reads sharedMaterial, which Renderer.material also points at once it has made its own
		// copy, so fades through either show here.
		return obj.renderer.sharedMaterial.color.a;
	}

	/// <summary>
	/// Counts running copies, which keep their prefab's name.
	/// </summary>
	static int Count (string name) {
		int count = 0;
		foreach (GameObject obj in Application.runningObjects) {
			if (obj.name == name)
				count++;
		}
		return count;
	}

	static void PlayToResults (float hold) {
		// Load runs the frame that builds level 1, and the next second lets the opening fade
		// finish before the hold.
		Program.Load(1);
		Program.Run(1);
		Program.Hold(hold);
		Program.Release();
		// Five seconds after letting go, the restart and tweet buttons are up; the tests that
		// follow rely on this.
		Program.Run(5);
	}

	[Fact]
	public void MenuPutsItsObjectsUpAndThrowsStarsThatTimeOut () {
		Program.Load(0);
		Program.Run(0.5f);
		foreach (string name in new string[] { "title", "crown", "start button", "tweet button" })
			Assert.NotNull(Program.Find(name));
		StarSpawner spawner = (StarSpawner)Program.Find("star spawner").GetComponent(typeof(StarSpawner));
		// The running star carries the name of the prefab that randStar picked.
		string star = spawner.star[spawner.randStar].name;
		GameObject first = Program.Find(star);
		Assert.True(((Rigidbody2D)first.GetComponent(typeof(Rigidbody2D))).velocity.y > 0);
		// After one starWait a second object of that name is expected, while the first is still
		// alive within its lifetime.
		Program.Run(spawner.starWait);
		Assert.Equal(2, Count(star));
		// By then more than lifetime seconds have passed since the first star went up, and Destroy
		// takes it out at the end of the due frame.
		Program.Run(((DestroyByTime)first.GetComponent(typeof(DestroyByTime))).lifetime);
		Assert.DoesNotContain(first, Application.runningObjects);
	}

	[Fact]
	public void StartButtonFlashesAndLoadsTheGameOnlyWhenReleasedOnIt () {
		Program.Load(0);
		Program.Run(0.5f);
		GameObject start = Program.Find("start button");
		ButtonPressWithFlash button = (ButtonPressWithFlash)start.GetComponent(typeof(ButtonPressWithFlash));
		Program.Press(start);
		Assert.Same(button.b2Material, start.renderer.sharedMaterial);
		// Pixel (360, 120) is the centre of the tweet button at (1.5, -3.5), off the start button.
		Input.mousePosition = new Vector3(360, 120, 0); // over the tweet button
		Program.Release();
		Assert.Same(button.b1Material, start.renderer.sharedMaterial);
		Program.Run(1);
		Assert.Equal(0, Application.loadedLevel);

		Program.Click(start);
		Assert.NotNull(Program.Find("white flash"));
		// The load is expected after a quarter second but by half a second, the flash's
		// fadeDuration set in BuildLevel.
		Program.Run(0.25f);
		Assert.Equal(0, Application.loadedLevel);
		Program.Run(0.25f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void GameStartFadesTheWhiteBoxOutAndTheTextsIn () {
		Program.Load(1);
		Program.Run(0.5f);
		GameObject white = Program.Find("white in box");
		GameObject timer = Program.Find("timer text");
		// Half a second in, the box is part faded, and its alpha and the timer's add to 1 within
		// three decimals.
		Assert.InRange(Alpha(white), 0.2f, 0.8f);
		Assert.Equal(1, Alpha(white) + Alpha(timer), 3);
		Assert.Equal(Alpha(timer), Alpha(Program.Find("next item text")));
		Program.Run(0.5f);
		Assert.DoesNotContain(white, Application.runningObjects);
		// waitTime 0.25 plus fadeDuration 0.5 both fall within this second run, so the box is gone
		// and the text fully shown.
		Assert.Equal(1, Alpha(timer));
		Assert.Equal("Pick up the sword", Text("next item text"));
	}

	[Fact]
	public void HoldingUnlocksItemsAndMovesTheSword () {
		Program.Load(1);
		Program.Run(1);
		GameController game = Game();
		// One held frame is enough to unlock item 0 and set the next goal five seconds on.
		Program.Hold(Program.Frame);
		Assert.Equal(game.itemID[0], Text("item get text"));
		Assert.Equal("Next item at 00:05", Text("next item text"));

		// Just past five seconds unlocks item 1, whose running copy starts large (scale 5 to 6),
		// silent and kinematic.
		Program.Hold(5 + Program.Frame);
		GameObject item = Program.Find(game.items[1].name);
		AudioSource sound = (AudioSource)item.GetComponent(typeof(AudioSource));
		float scale = item.transform.localScale.x;
		Assert.InRange(scale, 5, 6);
		Assert.False(sound.isPlaying);
		Assert.True(((Rigidbody2D)item.GetComponent(typeof(Rigidbody2D))).isKinematic);
		GameObject box = Program.Find("item get box");
		// 255 is kept as set, because the Color here does not clamp channels.
		Assert.Equal(255, Alpha(box));
		Program.Hold(0.5f);
		Assert.InRange(item.transform.localScale.x, 1, scale - 1);
		Assert.True(sound.isPlaying);
		// That is 0.5 + 1.6 = 2.1 seconds since the box showed, past its waitTime 1 plus
		// fadeDuration 1.
		Program.Hold(1.6f);
		Assert.Equal(0, Alpha(box));

		Drag drag = (Drag)game.sword.GetComponent(typeof(Drag));
		Vector3 pointer = Input.mousePosition;
		// The sword follows the pointer shifted up by swordLength pixels, at z -100 + 5 = -95, and
		// tilts by its world x times tilt.
		Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(pointer.x, pointer.y + drag.swordLength, 5)), game.sword.transform.position);
		Assert.Equal(game.sword.transform.position.x * drag.tilt, game.sword.transform.rotation.eulerAngles.z);
	}

	[Fact]
	public void LongHoldShowsTheTimeInThreeFormsAndTheLastItemOnce () {
		Program.Load(1);
		Program.Run(1);
		GameController game = Game();
		// One-second frames keep hours of play to a few thousand frames. Each later Hold brings
		// the total to the first number in its subtraction.
		Program.Hold(3599, 1);
		Assert.Equal("59:59", Text("timer text"));
		Program.Hold(5905 - 3599, 1);
		// 5905 s is 1 h 38 min 25 s, so hours now show.
		Assert.Equal("01:38:25", Text("timer text"));
		Assert.Same(game.bladeMaterial, game.sword.renderer.sharedMaterial);
		Program.Hold(19927 - 5905, 1);
		Assert.Same(game.bladeMaterial2, game.sword.renderer.sharedMaterial);
		Program.Hold(90061 - 19927, 1);
		// 90061 s is 1 day, 1 h, 1 min and 1 s.
		Assert.Equal("1:01:01:01", Text("timer text"));
		// The last item has exactly one running copy, though the hold went on long after it
		// unlocked.
		Assert.Equal(1, Count(game.items[19].name));
	}

	[Fact]
	public void LettingGoBleedsOutIntoTheResultsAndKeepsTheTimes () {
		// PlayerPrefs.GetFloat gives 0 when the file is absent, so best and total start from zero.
		File.Delete("PlayerPrefs.txt");
		Program.Load(1);
		Program.Run(1);
		GameController game = Game();
		Program.Hold(2);
		Program.Release();
		AudioSource sound = (AudioSource)game.sword.GetComponent(typeof(AudioSource));
		Assert.False(sound.isPlaying);
		// The sword's sound starts within bloodStartDelay, 0.5 s, of the release.
		Program.Run(0.5f);
		Assert.True(sound.isPlaying);
		Program.Run(1.5f);
		// Ten blood copies, one every bloodWait of 0.1 s after the delay, are all running 2 s
		// after release.
		Assert.Equal(game.bloodNumber, Count("blood"));
		Vector3 sword = game.sword.transform.position;
		Assert.Equal(0, sword.x, 3);
		Assert.Equal(-1.6f, sword.y, 3);
		Assert.Equal(-90, sword.z, 3);
		Program.Run(4);
		Assert.Equal("00:02", Text("score timer text"));
		Assert.Equal(game.itemID[0], Text("last item text"));
		Assert.Equal("00:02", Text("best time text"));
		Assert.Equal("00:02", Text("total time text"));
		Assert.Equal(-3.5f, Program.Find("restart button").transform.position.y);
		Assert.Equal(-3.5f, Program.Find("tweet button").transform.position.y);
		GameObject box = Program.Find("score box");
		GameObject label = Program.Find("score label");
		// == is the approximate compare, within 1e-5, so the swoop's float arrival counts. The box
		// has moved from (-5, 1.5) to (0, 1).
		Assert.True(box.transform.position == new Vector3(0, 1, -98));
		Assert.True(label.transform.position == box.transform.position);
		Assert.Equal(1, Alpha(box));
		Assert.Equal(1, ((GUIText)label.GetComponent(typeof(GUIText))).material.color.a);

		// In a second game of 1 s, the best stays at 00:02 while the total grows to 00:03, read
		// back from the file across the load.
		PlayToResults(1);
		Assert.Equal("00:01", Text("score timer text"));
		Assert.Equal("00:02", Text("best time text"));
		Assert.Equal("00:03", Text("total time text"));
	}

	[Fact]
	public void RestartButtonLoadsItsLevelOnlyWhenReleasedOnIt () {
		PlayToResults(1);
		GameObject restart = Program.Find("restart button");
		Program.Press(restart);
		Input.mousePosition = new Vector3(360, 120, 0); // over the tweet button
		Program.Release();
		Assert.Contains(restart, Application.runningObjects);
		Program.Click(restart);
		// The reload rebuilds level 1, where the restart button is only a prefab again.
		Assert.Null(Program.Find("restart button"));
		Assert.NotNull(Program.Find("game controller"));
	}

	[Fact]
	public void TweetButtonOpensItsPageOncePerClick () {
		PlayToResults(1);
		StringWriter output = new StringWriter();
		// Application.OpenURL writes "Opening " plus the URL, and the split gives one more piece
		// than there are matches.
		Console.SetOut(output);
		Program.Click(Program.Find("tweet button"));
		Program.Click(Program.Find("tweet button"));
		Assert.Equal(2, output.ToString().Split("Opening http://www.twitter.com/DorlaLia").Length - 1);
	}

	[Fact]
	public void FadesShowAndHideTheirLabelAndBox () {
		Program.Load(0);
		// Components are added to the running copies after Instantiate, so they take part in the
		// next frames.
		GameObject label = UnityEngine.Object.Instantiate(new GameObject("label"), new Vector3(), Quaternion.identity);
		GUIText text = label.AddComponent<GUIText>();
		FadeText fadeText = label.AddComponent<FadeText>();
		fadeText.waitTime = 0.5f;
		fadeText.fadeDuration = 1;
		GameObject box = UnityEngine.Object.Instantiate(new GameObject("box"), new Vector3(), Quaternion.identity);
		box.AddComponent<Renderer>().sharedMaterial = new Material();
		FadeToWhite fadeToWhite = box.AddComponent<FadeToWhite>();
		fadeToWhite.whiteOutBox = box;
		fadeToWhite.waitTime = 0.5f;
		fadeToWhite.fadeDuration = 1;
		// This first frame runs their Start, which leaves the label hidden at alpha 0.
		Program.Run(Program.Frame);
		Assert.Equal(0, text.material.color.a);
		fadeText.fadeItemGetText();
		fadeToWhite.fadeWhiteOutBox();
		// StartCoroutine runs to the first yield at once, so the label shows 255 before any frame.
		Assert.Equal(255, text.material.color.a);
		Program.Run(1);
		// One second in: 0.5 s of waitTime plus half the 1 s fade puts both about halfway.
		Assert.InRange(text.material.color.a, 0.3f, 0.7f);
		Assert.InRange(Alpha(box), 0.3f, 0.7f);
		// A second call restarts the box: a quarter second later it reads 0.
		fadeToWhite.fadeWhiteOutBox();
		Program.Run(0.25f);
		Assert.Equal(0, Alpha(box));
		Program.Run(1.5f);
		Assert.Equal(0, text.material.color.a);
		Assert.Equal(1, Alpha(box));
	}
}
