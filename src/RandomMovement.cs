/*
 * In scene 0, or when isBlood is set, flings the 2D body with a random spin and a random sideways
 * speed plus an upward speed between speed and twice speed; otherwise it makes the body kinematic.
 */
using UnityEngine;

public class RandomMovement : MonoBehaviour {
	public float spin;
	public float speed;
	public bool isBlood;

	// Use this for initialization
	void Start () {
		if(Application.loadedLevel == 0 || isBlood == true){
			rigidbody2D.angularVelocity = Random.Range(-spin, spin);
			rigidbody2D.velocity = new Vector2(Random.Range(-speed, speed), Random.Range(speed, speed * 2));
		}
		else
			rigidbody2D.isKinematic = true;
	}

	void Update () {
	}
}
