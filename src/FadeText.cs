/*
 * Flashes a GUIText in and out. Start hides it while keeping its colour. fadeItemGetText cancels
 * any fade still running, shows the text, waits waitTime, then fades alpha from 1 to 0 over
 * fadeDuration seconds.
 */
using UnityEngine;
using System.Collections;

public class FadeText : MonoBehaviour {
	public float fadeDuration;
	GameController gameController;
	public float waitTime;

	// Use this for initialization
	void Start () {
		guiText.material.color = new Color(guiText.material.color.r,guiText.material.color.g,guiText.material.color.b, 0f);
	}

	public void fadeItemGetText(){
		StopAllCoroutines();
		StartCoroutine(StartFading());
	}
	
	IEnumerator StartFading(){
		// Alpha 255 is far past the 1 that Fade starts from, so the text shows fully opaque until
		// the fade overwrites it.
		guiText.material.color = new Color(guiText.material.color.r,guiText.material.color.g,guiText.material.color.b, 255);
		yield return new WaitForSeconds(waitTime);
		yield return StartCoroutine(Fade(1,0,fadeDuration));
	}
	
	IEnumerator Fade(float startLevel, float endLevel, float time) {
		// With fadeDuration 2, speed is 0.5, so t gains half of deltaTime each frame and reaches 1
		// after about 2 seconds.
		float speed = 1.0f/time;

		// t climbs from 0 toward 1 over the given time; endLevel is set once the loop ends.
		for (float t = 0.0f; t < 1.0; t += Time.deltaTime*speed) {
            float a = Mathf.Lerp(startLevel, endLevel, t);           
			guiText.material.color = new Color(guiText.material.color.r,guiText.material.color.g,guiText.material.color.b, a);
			yield return 0;
		}
		guiText.material.color = new Color(guiText.material.color.r,guiText.material.color.g,guiText.material.color.b, endLevel);
	}
}
