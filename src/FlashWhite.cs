/*
 * Fades whiteOutBox's material alpha from 0 to 1. Start makes it transparent, waits waitTime, then
 * Fade raises alpha each frame over fadeDuration seconds.
 */
using UnityEngine;
using System.Collections;

public class FlashWhite : MonoBehaviour {
	public float fadeDuration;
	public GameObject whiteOutBox;
	public float waitTime;
	
	void Start () {
		whiteOutBox.renderer.material.color = new Color(255,255,255,0);
		StartCoroutine(StartFading());
	}
	
	IEnumerator StartFading() {
		whiteOutBox.renderer.material.color = new Color(255,255,255,0);
		yield return new WaitForSeconds(waitTime);
		yield return StartCoroutine(Fade(0f, 1f, fadeDuration));
	}
	
	IEnumerator Fade(float startLevel, float endLevel, float time) {
		float speed = 1.0f/time;
		float t = 0;
		while(t < 1.0) {
			Color newColor = new Color(255,255,255,Mathf.Lerp(startLevel, endLevel, t));
			whiteOutBox.renderer.material.color = newColor;
			yield return 0;
			t += Time.deltaTime * speed;
		}
		// t usually passes 1 on the last frame, so the exact endLevel is set here.
		whiteOutBox.renderer.material.color = new Color(255,255,255,endLevel);
	}
}
