/*
 * Makes the object named by buttonName act as a press-and-release button. A left click that
 * raycasts onto it swaps in b2Material and sets clicked. Releasing over the same object loads
 * scene levelNumber. Releasing anywhere else only restores b1Material and clears clicked.
 */
using UnityEngine;

public class ButtonPress : MonoBehaviour {
	public Material b1Material;
	public Material b2Material;
	bool clicked;
	public GameObject buttonName;
	public int levelNumber;

	void Update () {
		if(Input.GetMouseButtonDown(0)){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit)){
				if(hit.transform.gameObject == buttonName){
					renderer.material = b2Material;
					clicked = true;
				}
			}
		}
		if(clicked == true && Input.GetMouseButtonUp(0)){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit)){
				if(hit.transform.gameObject == buttonName){
					Application.LoadLevel (levelNumber);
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
