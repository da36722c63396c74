using UnityEngine;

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
		// The adjustment is subtracted here and again in Update, so the target is offset twice
		// from the start values.
		spawnPos = new Vector3(startPosX-startXAdjustment, startPosY-startYAdjustment, -98);
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 startPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		Vector3 endPos = new Vector3(spawnPos.x-startXAdjustment, spawnPos.y-startYAdjustment, spawnPos.z);
		// Eases toward the target a fraction of the remaining distance each frame, slowing as it
		// arrives.
		if(transform.position != endPos ){
			transform.position = Vector3.Lerp(startPos, endPos, moveSpeed*Time.deltaTime);
		}
	}
}
