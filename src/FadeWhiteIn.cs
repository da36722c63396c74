/*
 * Covers the view with whiteOutBox at start and hides both texts. After waitTime, it fades the box
 * out while fading the texts in on the same t over fadeDuration, then destroys the box.
 */
using UnityEngine;
using System.Collections;

public class FadeWhiteIn : MonoBehaviour {
	public float fadeDuration;
	public GameObject whiteOutBox;
	public float waitTime;
	public GameObject nextItemText;
	public GameObject timerText;
	
	// Use this for initialization
	void Start () {
		whiteOutBox.renderer.material.color = new Color(255,255,255,255);
		// sharedMaterial changes the material asset itself, so every renderer that uses it changes
		// too, not only this object.
		nextItemText.renderer.sharedMaterial.color = new Color(255,255,255,0);
		timerText.renderer.sharedMaterial.color = new Color(255,255,255,0);
		StartCoroutine(StartFading());
	}

	IEnumerator StartFading(){
		yield return new WaitForSeconds(waitTime);
		yield return StartCoroutine(Fade(1,0,0,1,fadeDuration));
		Destroy (whiteOutBox);
	}
	
	IEnumerator Fade(float startLevel, float endLevel, float startLevel2, float endLevel2, float time) {
		float speed = 1.0f/time;

		// Both alphas come from one t, so the box goes from 1 to 0 exactly as the texts go from 0
		// to 1.
		for (float t = 0.0f; t < 1.0; t += Time.deltaTime*speed) {
            float a = Mathf.Lerp(startLevel, endLevel, t); 
			float a2 = Mathf.Lerp(startLevel2, endLevel2, t); 
			whiteOutBox.renderer.material.color = new Color(255,255,255,a);
			nextItemText.renderer.sharedMaterial.color = new Color(255,255,255,a2);
			timerText.renderer.sharedMaterial.color = new Color(255,255,255,a2);
			yield return 0;
		}
		// Only the text alphas are set to their end values here; the box keeps its last frame's
		// alpha until StartFading destroys it.
		nextItemText.renderer.sharedMaterial.color = new Color(255,255,255,endLevel2);
		timerText.renderer.sharedMaterial.color = new Color(255,255,255,endLevel2);
	}
}
