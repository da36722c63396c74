/*
 * In scene 1 only, starts the object six times larger, plays its audio after 0.4 s, and shrinks it
 * back.
 */
using UnityEngine;
using System.Collections;

public class LerpIn : MonoBehaviour {

	Vector3 OGScale;
	Vector3 BigScale;

	void Start () {
		if (Application.loadedLevel == 1){
			OGScale = transform.localScale;
			BigScale = OGScale * 6;
			transform.localScale = BigScale;
			Debug.Log(OGScale + "    " + BigScale);
			StartCoroutine(PlaySound());
		}
	}

	void Update () {
		if(Application.loadedLevel == 1){
			// Closes 5*deltaTime of the gap each frame, about a twelfth at 60 fps.
			transform.localScale = Vector3.Lerp(transform.localScale, OGScale, 5 * Time.deltaTime);
		}
	}

	IEnumerator PlaySound(){
		yield return new WaitForSeconds(0.4f);
		audio.Play();
	}
}
