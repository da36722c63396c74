using UnityEngine;
using System.Collections;

public class SwoopAndFadeInText : MonoBehaviour {
	public float fadeDuration;
	public GUIText thisText;
	public float waitTime;
	public float moveSpeed;
	public float startPosX;
	public float startPosY;
	public float startXAdjustment;
	public float startYAdjustment;
	Vector3 spawnPos;
	
	// Use this for initialization
	void Start () {
		spawnPos = new Vector3(startPosX, startPosY, -98);
		// Hides the text before the fade so it does not flash in at full alpha.
		thisText.material.color = new Color(255,255,255,0f);
		fadeThisBox();
	}
	
	// Update is called once per frame
	void Update () {
		// The target is the start position minus the adjustment, at depth -98.
		Vector3 endPos = new Vector3(spawnPos.x-startXAdjustment, spawnPos.y-startYAdjustment, spawnPos.z);
		if(transform.position != endPos ){
			// Moves a share of the remaining gap each frame, slowing as it nears the target.
			transform.position = Vector3.Lerp(transform.position, endPos, moveSpeed*Time.deltaTime);
		}
	}
	
	public void fadeThisBox(){
		StartCoroutine(StartFading());
	}
	
	IEnumerator StartFading(){
		thisText.material.color = new Color(255,255,255,0);
		yield return new WaitForSeconds(waitTime);
		// After waitTime the text fades from clear to fully shown over fadeDuration.
		yield return StartCoroutine(Fade(0,1,fadeDuration));
	}
	
	IEnumerator Fade(float startLevel, float endLevel, float time) {
		float speed = 1.0f/time;
		// A fadeDuration of zero makes the loop end on the first frame; the end level is set after it.
		for (float t = 0.0f; t < 1.0; t += Time.deltaTime*speed) {
            float a = Mathf.Lerp(startLevel, endLevel, t);
			thisText.material.color = new Color(255,255,255,a);
			yield return 0;
		}
		thisText.material.color = new Color(255,255,255,endLevel);
	}
}
