/*
 * Turns a press and release on buttonName into a scene change. Pressing on it swaps this renderer
 * to b2Material and marks it pressed. Releasing over the same object spawns flashWhite and loads
 * levelNumber half a second later. Releasing anywhere else just restores b1Material.
 */
using UnityEngine;
using System.Collections;

public class ButtonPressWithFlash : MonoBehaviour {
	public Material b1Material;
	public Material b2Material;
	/// <summary>
	/// Set only when a press lands on buttonName, and cleared by whichever release follows.
	/// </summary>
	private bool clicked;
	public GameObject buttonName;
	public int levelNumber;
	public GameObject flashWhite;

	void Update() {
		if ( Input.GetMouseButtonDown(0) ) {
			Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
			RaycastHit hit = new RaycastHit();
			if ( Physics.Raycast( ray, out hit ) && hit.transform.gameObject == buttonName ) {
				renderer.material = b2Material;
				clicked = true;
			}
		}

		if (clicked) {
			if ( Input.GetMouseButtonUp(0) ) {
				Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
				RaycastHit hit = new RaycastHit();
				if ( Physics.Raycast (ray, out hit)) {
					if ( hit.transform.gameObject == buttonName ) {
						StartCoroutine (FadeThenTransition());
						renderer.material = b1Material;
						clicked = false;
					}
					else {
						renderer.material = b1Material;
						clicked = false;
					}
				}
				else {
					renderer.material = b1Material;
					clicked = false;
				}
			}
		}
	}

	IEnumerator FadeThenTransition() {
		Quaternion spawnRotation = Quaternion.identity;
		Instantiate(flashWhite, flashWhite.transform.position, spawnRotation);
		// The flash is spawned before this wait, so it has half a second on screen before the
		// scene is replaced.
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel(levelNumber);
	}
}
