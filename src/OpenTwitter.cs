/*
 * Turns a press and release on buttonName into opening a fixed web address with
 * Application.OpenURL. The button shows b2Material while pressed, and any release restores
 * b1Material and clears the pressed state.
 */
using UnityEngine;

public class OpenTwitter : MonoBehaviour {
	public Material b1Material;
	public Material b2Material;
	private bool clicked;
	public GameObject buttonName;
	
	void Update() {
		if ( Input.GetMouseButtonDown(0) ) {
			Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
			RaycastHit hit = new RaycastHit();
			if ( Physics.Raycast( ray, out hit ) && hit.transform.gameObject == buttonName ) {
				renderer.material = b2Material;
				clicked = true;
			}
		}
		
		// A release counts only after a press that began on this button, so a drag that ends on it
		// does nothing.
		if (clicked) {
			if ( Input.GetMouseButtonUp(0) ) {
				Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
				RaycastHit hit = new RaycastHit();
				if ( Physics.Raycast (ray, out hit)) {
					if ( hit.transform.gameObject == buttonName ) {
						Application.OpenURL("http://www.twitter.com/DorlaLia");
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
}
