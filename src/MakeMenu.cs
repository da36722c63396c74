using UnityEngine;

public class MakeMenu : MonoBehaviour {
	public GameObject restartButton;
	public GameObject tweetButton;
	public GameObject bigCrown;
	public GameObject titleText;
	
	/// <summary>
	/// Puts the menu's title, crown and buttons up at their prefab positions.
	/// </summary>
	void Start () {
		Quaternion spawnRotation = Quaternion.identity;
		Instantiate(titleText, titleText.transform.position, spawnRotation);
		Instantiate(bigCrown, bigCrown.transform.position, spawnRotation);
		Instantiate(restartButton, restartButton.transform.position, spawnRotation);
		Instantiate(tweetButton, tweetButton.transform.position, spawnRotation);
	}
}
