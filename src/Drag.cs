/*
 * While GameController.alive is true and the left button is held, moves the object to the cursor,
 * raised by swordLength screen pixels at depth 5, and tilts it by its x position.
 */
using UnityEngine;

public class Drag : MonoBehaviour {
	public float swordLength;
	public float tilt;

	private Vector3 mousePos;
	private Vector3 targetPos;
	// Update is called once per frame
	void Update () {
		if(GameController.alive == true){
			if(Input.GetMouseButton(0)){
				mousePos = Input.mousePosition;
				targetPos = Camera.main.ScreenToWorldPoint (new Vector3 (mousePos.x, mousePos.y + swordLength, 5));
				transform.position = targetPos;
			}
		}
		transform.rotation = Quaternion.Euler(0,0,transform.position.x * tilt);
	}
}
