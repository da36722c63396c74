using UnityEngine;
using System.Collections;

public class FadeToWhite : MonoBehaviour {
	public float fadeDuration;
	public GameObject whiteOutBox;
	public float waitTime;
	
	// Use this for initialization
	void Start () {
		whiteOutBox.renderer.material.color = new Color(255,255,255,0f);
	}

	public void fadeWhiteOutBox(){
		// Restarting cancels a fade still under way, so two never fight over the alpha.
		StopAllCoroutines();
		StartCoroutine(StartFading());
	}
	
	IEnumerator StartFading(){
		whiteOutBox.renderer.material.color = new Color(255,255,255,0);
		yield return new WaitForSeconds(waitTime);
		yield return StartCoroutine(Fade(0,1,fadeDuration));
	}
	
	IEnumerator Fade(float startLevel, float endLevel, float time) {
		float speed = 1.0f/time;

		// Fades from clear to white; with time zero the loop exits at once and the box is set white.
		for (float t = 0.0f; t < 1.0; t += Time.deltaTime*speed) {
            float a = Mathf.Lerp(startLevel, endLevel, t);           
			whiteOutBox.renderer.material.color = new Color(255,255,255,a);
			yield return 0;
		}
		whiteOutBox.renderer.material.color = new Color(255,255,255,endLevel);
	}
}
