/*
 * Once GameController.alive turns false, eases the object toward originPos each frame. On the
 * first such frame only, it starts a coroutine that plays the object's audio a quarter second
 * later.
 */
using UnityEngine;
using System.Collections;

public class DriftToCentre : MonoBehaviour {
	Vector3 originPos = new Vector3(0, -1.6f, -90);
	public float driftSpeed = 5f;
	bool playDone;

	// Update is called once per frame
	void Update () {
		if(GameController.alive == false && transform.position != originPos ){
			transform.position = Vector3.Lerp(transform.position, originPos, driftSpeed*Time.deltaTime);
			if(playDone != true){
				playDone = true;
				StartCoroutine(PlaySound());
			}
		}
	}

	IEnumerator PlaySound(){
		yield return new WaitForSeconds(0.25f);
		audio.Play();
	}
}
