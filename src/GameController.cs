/*
 * Runs the sword-holding timer game. While the left button is held, timer grows, and crossing each
 * threshold unlocks the next entry, spawns its item and flashes its name. Releasing after the
 * first press sets the static alive flag to false, which Drag and DriftToCentre also read, and
 * starts Bleed. Bleed ends in gameOver, which saves best and total times to PlayerPrefs and spawns
 * the end screen. Start must run first, because it caches the TextMesh components that every text
 * update uses.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {

	public GameObject nextItemText;
	public GameObject timerText;
	public GameObject flashWhite;
	public int starNumber;
	/// <summary>
	/// Position for the next spawnStars call; each unlock copies it from the chosen prefab's own
	/// position.
	/// </summary>
	Vector3 itemPos;

	//blood & bleeding
	public GameObject blood;
	/// <summary>
	/// Bleed spawns bloodNumber copies of blood, waiting bloodStartDelay before the first and
	/// bloodWait after each one.
	/// </summary>
	public int bloodNumber;
	public float bloodStartDelay;
	public float bloodWait;

	//sword
	public GameObject sword;
	/// <summary>
	/// The 1h 38m 24s unlock swaps in bladeMaterial and the last unlock swaps in bladeMaterial2.
	/// </summary>
	public Material bladeMaterial;
	public Material bladeMaterial2;

	//timer
	bool swordHeld;
	/// <summary>
	/// Static, so every GameController shares it, and Drag and DriftToCentre read it; ResetGame
	/// sets it back to true.
	/// </summary>
	public static bool alive = true;
	/// <summary>
	/// Total seconds the button has been held; it only grows while alive is true and the button is
	/// down.
	/// </summary>
	float timer = 0f;

	//items
	public bool[] spawnArray;
	/// <summary>
	/// Indexed by spawnItem, which reaches 19, so at least 20 prefabs are needed.
	/// </summary>
	public GameObject[] items;
	public bool[] itemUnlocked;
	/// <summary>
	/// Counts unlocks after the first and indexes itemID for the item-get and last-item texts, so
	/// the first item shows itemID[0].
	/// </summary>
	int itemNumber = 0;
	public string[] itemID;
	/// <summary>
	/// Index into items for spawnStars; each spawning branch sets it just before the call.
	/// </summary>
	int spawnItem;
	public GameObject itemGetText;

	//game over stuff
	public GameObject restartButton;
	public GameObject twitterButton;
	public GameObject whiteInBox;
	public GameObject scoreBox;
	public GameObject gameOverBox;
	public GameObject scoreText;
	public GameObject gameOverText;
	public GameObject lastItemText;
	public GameObject scoreTimerText;
	/// <summary>
	/// Loaded from the "Best Time" key in Start and rewritten by UpdateScore when a run matches or
	/// beats it.
	/// </summary>
	static float bestTime = 0f;
	public GameObject bestTimeText;
	/// <summary>
	/// Loaded from the "Total Time" key in Start; each run's timer is added in UpdateScore.
	/// </summary>
	static float totalTime = 0f;
	public GameObject totalTimeText;

	//gui stuff
	public FadeBox fadeText;
	/// <summary>
	/// Both references are FadeBox components, and updateItemGetText restarts the fade on each of
	/// them.
	/// </summary>
	public FadeBox fadebox;
	TextMesh itemGetTextMesh;
	TextMesh scoreTimerTextMesh;
	TextMesh lastItemTextMesh;
	TextMesh nextItemTextMesh;
	TextMesh timerTextMesh;
	TextMesh bestTimeTextMesh;
	TextMesh totalTimeTextMesh;

	// Use this for initialization
	void Start () {
		// Best time
		bestTime = PlayerPrefs.GetFloat("Best Time");
		// Total amount of time you've checked the hand
		totalTime = PlayerPrefs.GetFloat("Total Time");

		Debug.Log("bestTime = " + bestTime + " seconds");
		Debug.Log("totalTime = " + totalTime + " seconds");

		// Connecting text meshes to gameObjects
		itemGetTextMesh = (TextMesh) itemGetText.GetComponent(typeof(TextMesh));
		// Each referenced object must carry a TextMesh, or the cast leaves null and the first text
		// write through it throws.
		scoreTimerTextMesh = (TextMesh) scoreTimerText.GetComponent(typeof(TextMesh));
		lastItemTextMesh = (TextMesh) lastItemText.GetComponent(typeof(TextMesh));
		nextItemTextMesh = (TextMesh) nextItemText.GetComponent(typeof(TextMesh));
		timerTextMesh = (TextMesh) timerText.GetComponent(typeof(TextMesh));
		bestTimeTextMesh = (TextMesh) bestTimeText.GetComponent(typeof(TextMesh));
		totalTimeTextMesh = (TextMesh) totalTimeText.GetComponent(typeof(TextMesh));

		//reset game
		ResetGame();
		//display timer
		RefreshTimer();
		//display first text label
		nextItemTextMesh.text = "Pick up the sword";
		// Copies the whiteInBox prefab at the prefab's own position; by this point ResetGame and
		// RefreshTimer have left the timer showing 00:00.
		Quaternion spawnRotation = Quaternion.identity;
		Instantiate(whiteInBox, whiteInBox.transform.position, spawnRotation);
	}

	void Update () {
		// Rounded from the previous frame's timer, since timer is advanced only below. For
		// example, 4.996 s gives 500 and reaches the 5 s branch.
		int hundredths = (int)Mathf.Round (timer*100f);
		if(alive == true){
			// Each held frame adds deltaTime, so timer counts only time spent with the button
			// down.
			if(Input.GetMouseButton(0)){
					swordHeld = true;
					timer += Time.deltaTime;
					RefreshTimer();
				// The first held frame unlocks item 0 at once; itemNumber stays 0, so the flash
				// shows itemID[0].
				if(spawnArray[0] == false){
					spawnItem = 0;
					spawnArray[0] = true;
					nextItemTextMesh.text = "Next item at 00:05";
					itemUnlocked[0] = true;
					itemPos = items[0].transform.position;
					spawnStars();
					updateItemGetText();
				}
			}

			// swordHeld stays true from the first press, so after that any release ends the run.
			// The chain tests thresholds from highest to lowest, so each frame checks only the
			// highest one reached.
			if(swordHeld == true){
				if(hundredths >= 1992600){ // 5h 32m 6s
					if(spawnArray[20] == false){
						// In this branch and the next two, the items index is one lower than the
						// spawnArray index.
						spawnItem = 19;
						spawnArray[20] = true;
						itemUnlocked[20] = true;
						// itemNumber counts unlocks after the first and indexes itemID, so itemID
						// needs at least 21 entries, up to itemID[20] here.
						itemNumber += 1;
						sword.renderer.material = bladeMaterial2;
						itemPos = items[19].transform.position;
						spawnStars();
						updateItemGetText();
					}
				}
				else if(hundredths >= 1328400){ // 3h 41m 24s
					if(spawnArray[19] == false){
						spawnItem = 18;
						spawnArray[19] = true;
						nextItemTextMesh.text = "Glue Stick";
						itemUnlocked[19] = true;
						itemNumber += 1;
						itemPos = items[18].transform.position;
						spawnStars();
						updateItemGetText();
					}
				}
				else if(hundredths >= 885600){ // 2h 27m 36s
					if(spawnArray[18] == false){
						spawnItem = 17;
						spawnArray[18] = true;
						nextItemTextMesh.text = "Next item at 03:41:24";
						itemUnlocked[18] = true;
						itemNumber += 1;
						itemPos = items[17].transform.position;
						spawnStars();
						updateItemGetText();
					}
				}
				else if(hundredths >= 590400){ // 1h 38m 24s
					if(spawnArray[17] == false){
						// This threshold swaps the sword material and shows the next time but
						// spawns nothing; spawnItem and itemPos keep their earlier values.
						spawnArray[17] = true;
						nextItemTextMesh.text = "Next item at 02:27:36";
						itemUnlocked[17] = true;
						itemNumber += 1;
						sword.renderer.material = bladeMaterial;
						updateItemGetText();
						}
				}
				else if(hundredths >= 393600){ // 1h 5m 36s
					if(spawnArray[16] == false){
						spawnItem = 16;
						spawnArray[16] = true;
						nextItemTextMesh.text = "Next item at 01:38:24";
						itemUnlocked[16] = true;
						itemNumber += 1;
						itemPos = items[16].transform.position;
						spawnStars();
						updateItemGetText();
					}
				}
				else if(hundredths >= 262400){ // 43m 44s
					if(spawnArray[15] == false){
						spawnItem = 15;
						spawnArray[15] = true;
						nextItemTextMesh.text = "Next item at 01:05:36";
						itemUnlocked[15] = true;
						itemNumber += 1;
						itemPos = items[15].transform.position;
						spawnStars();
						updateItemGetText();
					}
				}
				else if(hundredths >= 174900){ // 29m 9s
					if(spawnArray[14] == false){
						spawnItem = 14;
						spawnArray[14] = true;
						nextItemTextMesh.text = "Next item at 43:44";
						itemUnlocked[14] = true;
						itemNumber += 1;
						itemPos = items[14].transform.position;
						spawnStars();
						updateItemGetText();
					}
				}
				else if(hundredths >= 116600){ // 19m 26s
					if(spawnArray[13] == false){
						spawnItem = 13;
						spawnArray[13] = true;
						nextItemTextMesh.text = "Next item at 29:09";
						itemUnlocked[13] = true;
						itemNumber += 1;
						itemPos = items[13].transform.position;
						spawnStars();
						updateItemGetText();
					}
				}
				else if(hundredths >= 77700){ // 12m 57s
					if(spawnArray[12] == false){
						spawnItem = 12;
						spawnArray[12] = true;
						nextItemTextMesh.text = "Next item at 19:26";
						itemUnlocked[12] = true;
						itemNumber += 1;
						itemPos = items[12].transform.position;
						spawnStars();
						updateItemGetText();
					}
				}
				else if(hundredths >= 51800){ // 8m 38s
					if(spawnArray[11] == false){
						spawnItem = 11;
						spawnArray[11] = true;
						nextItemTextMesh.text = "Next item at 12:57";
						itemUnlocked[11] = true;
						itemNumber += 1;
						itemPos = items[11].transform.position;
						spawnStars();
						updateItemGetText();
					}
				}
				else if(hundredths >= 34500){ // 5m 45s
					if(spawnArray[10] == false){
						spawnItem = 10;
						spawnArray[10] = true;
						nextItemTextMesh.text = "Next item at 08:38";
						itemUnlocked[10] = true;
						itemNumber += 1;
						itemPos = items[10].transform.position;
						spawnStars();
						updateItemGetText();
					}
				}
				else if(hundredths >= 23000){ // 3m 50s
					if(spawnArray[9] == false){
						spawnItem = 9;
						spawnArray[9] = true;
						nextItemTextMesh.text = "Next item at 05:45";
						itemUnlocked[9] = true;
						itemNumber += 1;
						itemPos = items[9].transform.position;
						spawnStars();
						updateItemGetText();
					}
				}
				else if(hundredths >= 15300){ // 2m 33s
					if(spawnArray[8] == false){
						spawnItem = 8;
						spawnArray[8] = true;
						nextItemTextMesh.text = "Next item at 03:50";
						itemUnlocked[8] = true;
						itemNumber += 1;
						itemPos = items[8].transform.position;
						spawnStars();
						updateItemGetText();
					}
				}
				else if(hundredths >= 10200){ // 1m 42s
					if(spawnArray[7] == false){
						spawnItem = 7;
						spawnArray[7] = true;
						nextItemTextMesh.text = "Next item at 02:33";
						itemUnlocked[7] = true;
						itemNumber += 1;
						itemPos = items[7].transform.position;
						spawnStars();
						updateItemGetText();
					}
				}
				else if(hundredths >= 6800){ // 1m 8s
					if(spawnArray[6] == false){
						spawnItem = 6;
						spawnArray[6] = true;
						nextItemTextMesh.text = "Next item at 01:42";
						itemUnlocked[6] = true;
						itemNumber += 1;
						itemPos = items[6].transform.position;
						spawnStars();
						updateItemGetText();
					}
				}
				else if(hundredths >= 4500){ // 45s
					if(spawnArray[5] == false){
						spawnItem = 5;
						spawnArray[5] = true;
						nextItemTextMesh.text = "Next item at 01:08";
						itemUnlocked[5] = true;
						itemNumber += 1;
						itemPos = items[5].transform.position;
						spawnStars();
						updateItemGetText();
					}
				}
				else if(hundredths >= 1800){ // 18s
					if(spawnArray[4] == false){
						spawnItem = 4;
						spawnArray[4] = true;
						nextItemTextMesh.text = "Next item at 00:45";
						itemUnlocked[4] = true;
						itemNumber += 1;
						itemPos = items[4].transform.position;
						spawnStars();
						updateItemGetText();
					}
				}
				else if(hundredths >= 1200){ // 12s
					if(spawnArray[3] == false){
						spawnItem = 3;
						spawnArray[3] = true;
						nextItemTextMesh.text = "Next item at 00:18";
						itemUnlocked[3] = true;
						itemNumber += 1;
						itemPos = items[3].transform.position;
						spawnStars();
						updateItemGetText();
					}
				}
				else if(hundredths >= 800){ // 8s
					if(spawnArray[2] == false){
						spawnItem = 2;
						spawnArray[2] = true;
						nextItemTextMesh.text = "Next item at 00:12";
						itemUnlocked[2] = true;
						itemNumber += 1;
						itemPos = items[2].transform.position;
						spawnStars();
						updateItemGetText();
					}  
				}
				else if(hundredths >= 500){ // 5s
					if(spawnArray[1] == false){
						spawnItem = 1;
						spawnArray[1] = true;
						nextItemTextMesh.text = "Next item at 00:08";
						itemUnlocked[1] = true;
						itemNumber += 1;
						itemPos = items[1].transform.position;
						spawnStars();
						updateItemGetText();
					}
				}   

				// Tested after the unlocks, so the release frame still checks thresholds. Once
				// alive is false, this Update does nothing more and Bleed plays out.
				if(!Input.GetMouseButton(0)){
					alive = false;
					StartCoroutine(Bleed());
				}
			}
		}
	}

	/// <summary>
	/// Spawns items[spawnItem] at itemPos with no rotation, so callers must set both first.
	/// </summary>
	void spawnStars(){
		Quaternion spawnRotation = Quaternion.identity;
		Instantiate(items[spawnItem], itemPos, spawnRotation);
		Debug.Log("Instantiating item " + spawnItem);
	}

	/// <summary>
	/// The break makes the loop body run once: wait bloodStartDelay, spawn bloodNumber blood copies
	/// at one fixed point bloodWait apart, wait 2 s, then gameOver. With bloodNumber 3 and
	/// bloodWait 0.5, the end screen comes bloodStartDelay plus 3.5 s after release.
	/// </summary>
	IEnumerator Bleed(){
		while(true){
		Vector3 bloodPos = new Vector3(0, 0.3f, -10);
		Quaternion spawnRotation = Quaternion.identity;
		yield return new WaitForSeconds(bloodStartDelay);
		
		for(int i = 0; i < bloodNumber; i++){
			Instantiate(blood, bloodPos, spawnRotation);
			yield return new WaitForSeconds(bloodWait);
		}
		yield return new WaitForSeconds(2f);
		gameOver();
		break;
	}}
	
	/// <summary>
	/// Reads itemNumber, so callers increment it before calling; each call restarts both flashes
	/// from the start.
	/// </summary>
	void updateItemGetText(){
		itemGetTextMesh.text = itemID[itemNumber].ToString();
		//flash up item get Text/box
		fadeText.fadeItemGetBox();
		fadebox.fadeItemGetBox();
	}

	/// <summary>
	/// UpdateScore runs first, so best and total times are saved and their texts set before the end
	/// screen spawns.
	/// </summary>
	void gameOver(){
		UpdateScore();
		// The flash copy keeps the prefab's x and y but is placed at z -96.
		Vector3 whiteChange = new Vector3(flashWhite.transform.position.x, flashWhite.transform.position.y, -96);
		Quaternion spawnRotation = Quaternion.identity;
		Instantiate(flashWhite, whiteChange, spawnRotation);
		// Copies the timer string as RefreshTimer last formatted it, in whole seconds.
		scoreTimerTextMesh.text = timerTextMesh.text;
		lastItemTextMesh.text = itemID[itemNumber].ToString();
		
		// Both buttons keep their prefab x and z but are placed at y -3.5.
		Vector3 restartPosition = new Vector3(restartButton.transform.position.x, -3.5f, restartButton.transform.position.z);
		Vector3 twitterPosition = new Vector3(twitterButton.transform.position.x, -3.5f, twitterButton.transform.position.z);
		Instantiate(restartButton, restartPosition, spawnRotation);
		Instantiate(twitterButton, twitterPosition, spawnRotation);
		Instantiate(scoreBox, scoreBox.transform.position, spawnRotation);
		Instantiate(gameOverBox, gameOverBox.transform.position, spawnRotation);
		Instantiate(scoreText, scoreText.transform.position, spawnRotation);
		Instantiate(gameOverText, gameOverText.transform.position, spawnRotation);
	}

	/// <summary>
	/// Picks a format by size. Under an hour it uses mm:ss (65.7 s gives 01:05, seconds truncated).
	/// Under a day it uses hh:mm:ss (3725 s gives 01:02:05). Otherwise it uses d:hh:mm:ss (90061 s
	/// gives 1:01:01:01).
	/// </summary>
	void RefreshTimer()
	{
		System.TimeSpan t = System.TimeSpan.FromSeconds(timer);
			if(timer >= 86400f){
				timerTextMesh.text = string.Format("{0:D1}:{1:D2}:{2:D2}:{3:D2}", t.Days, t.Hours, t.Minutes, t.Seconds);
			}
			else if(timer >= 3600f){
				timerTextMesh.text = string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
			}
			else {
				timerTextMesh.text = string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
			}
	}

	/// <summary>
	/// A run equal to bestTime also rewrites it, and the stored value is read back. The total grows
	/// by this run, for example 120 stored plus a 30 s run saves 150.
	/// </summary>
	void UpdateScore(){
		//best time
		if(timer >= bestTime){
			PlayerPrefs.SetFloat("Best Time", timer);
			bestTime = PlayerPrefs.GetFloat("Best Time");
		}
		bestTimeTextMesh.text = FormatTime(bestTime);
		//total time
		totalTime += timer;
		PlayerPrefs.SetFloat("Total Time", totalTime);
		totalTimeTextMesh.text = FormatTime(totalTime);
	}

	/// <summary>
	/// Uses the same three formats as RefreshTimer but returns the string for any seconds value.
	/// </summary>
	string FormatTime(float seconds){
		System.TimeSpan a = System.TimeSpan.FromSeconds(seconds);
		if(seconds >= 86400f){
			return string.Format("{0:D1}:{1:D2}:{2:D2}:{3:D2}", a.Days, a.Hours, a.Minutes, a.Seconds);
		}
		else if(seconds >= 3600f){
			return string.Format("{0:D2}:{1:D2}:{2:D2}", a.Hours, a.Minutes, a.Seconds);
		}
		else {
			return string.Format("{0:D2}:{1:D2}", a.Minutes, a.Seconds);
		}
	}

	/// <summary>
	/// Resets only per-run values; alive must be true again, or Update does nothing.
	/// </summary>
	void ResetGame(){
		alive = true;
		swordHeld = false;
		timer = 0f;
		itemNumber = 0;
	}
}
