/*
 * Destroys its object lifetime seconds after it starts, but only when scene 0 is loaded.
 */
using UnityEngine;

public class DestroyByTime : MonoBehaviour {

	public float lifetime;

	void Start () {
		if(Application.loadedLevel == 0)
			Destroy (gameObject, lifetime);
	}
}
