/*
 * Slides the object from wherever it starts toward a target point and fades thisBox from clear to
 * opaque. The fade starts after waitTime and lasts fadeDuration.
 */
using UnityEngine;
using System.Collections;

public class SwoopAndFadeIn : MonoBehaviour {
	public float fadeDuration;
	public GameObject thisBox;
	public float waitTime;
	public float moveSpeed;
	public float startPosX;
	public float startPosY;
	public float startXAdjustment;
	public float startYAdjustment;
	Vector3 spawnPos;
	
	// Use this for initialization
	void Start () {
		// Fixed at z -98, so the object ends at that depth whatever its starting z.
		spawnPos = new Vector3(startPosX, startPosY, -98);
		// Hides the box, then fades it in after waitTime.
		StartCoroutine(StartFading());
	}
	
	// Update is called once per frame
	void Update () {
		// The target is spawnPos minus the adjustments. For example, startPosX 4 with
		// startXAdjustment 4 gives x 0.
		Vector3 endPos = new Vector3(spawnPos.x-startXAdjustment, spawnPos.y-startYAdjustment, spawnPos.z);
		if(transform.position != endPos ){
			// Moves a fraction moveSpeed*deltaTime of the remaining gap each frame, so the motion
			// slows as it nears endPos.
			transform.position = Vector3.Lerp(transform.position, endPos, moveSpeed*Time.deltaTime);
		}
	}

	IEnumerator StartFading(){
		thisBox.renderer.material.color = new Color(255,255,255,0);
		yield return new WaitForSeconds(waitTime);
		yield return StartCoroutine(Fade(0,1,fadeDuration));
	}

	IEnumerator Fade(float startLevel, float endLevel, float time) {
		// With time 0, speed is infinite, the loop exits on the first check, and the alpha is set
		// straight to endLevel.
		float speed = 1.0f/time;
		for (float t = 0.0f; t < 1.0; t += Time.deltaTime*speed) {
			float a = Mathf.Lerp(startLevel, endLevel, t);
			thisBox.renderer.material.color = new Color(255,255,255,a);
			yield return 0;
		}
		thisBox.renderer.material.color = new Color(255,255,255,endLevel);
	}
}
