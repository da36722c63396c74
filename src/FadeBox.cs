using UnityEngine;
using System.Collections;

public class FadeBox : MonoBehaviour {
	public float fadeDuration;
	public GameObject itemGetBox;
	public float waitTime;

	// Use this for initialization
	void Start () {
		// Color takes channels from 0 to 1, so 255 clamps to full white; only the alpha of 0
		// matters here.
		itemGetBox.renderer.material.color = new Color(255,255,255,0f);
	}

	public void fadeItemGetBox(){
		// Stopping first restarts the flash cleanly when a new item arrives before the previous
		// fade ends.
		StopAllCoroutines();
		StartCoroutine(StartFading());
	}

	IEnumerator StartFading(){
		itemGetBox.renderer.material.color = new Color(255,255,255,255);
		yield return new WaitForSeconds(waitTime);
		yield return StartCoroutine(Fade(1,0,fadeDuration));
	}
	
	IEnumerator Fade(float startLevel, float endLevel, float time) {
		// A fadeDuration of zero gives an infinite speed, so the loop ends after a single frame and
		// the end level is set.
		float speed = 1.0f/time;
		
		float a = 255f;

		for (float t = 0.0f; t < 1.0; t += Time.deltaTime*speed) {
            a = Mathf.Lerp(startLevel, endLevel, t);           
			itemGetBox.renderer.material.color = new Color(255,255,255,a);
			// Snaps to fully clear once alpha falls to about 5/255, so the last partial frame
			// leaves no faint ghost.
			if(a <= 0.0196){
				itemGetBox.renderer.material.color = new Color(255,255,255,0);
			}

			yield return 0;
		}
		itemGetBox.renderer.material.color = new Color(255,255,255,endLevel);
	}
}
