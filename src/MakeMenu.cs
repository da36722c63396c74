using UnityEngine;

public class MakeMenu : MonoBehaviour {
	public GameObject restartButton;
	public GameObject tweetButton;
	public GameObject bigCrown;
	public GameObject titleText;
	
	/// <summary>
	/// Holds references to menu objects but does nothing with them at start.
	/// </summary>
	void Start () {
	}
}
