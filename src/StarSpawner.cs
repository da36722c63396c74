/*
 * Spawns the same star prefab at a fixed position every starWait seconds, chosen once at start.
 * Each coroutine starts a fresh one and then ends.
 */
using UnityEngine;
using System.Collections;

public class StarSpawner : MonoBehaviour {
	public int randStar;
	public GameObject[] star;
	public float starWait;

	// Use this for initialization
	void Start () {
		// Integer Random.Range excludes 9, giving 0 to 8.
		randStar = Random.Range (0, 9);
		StartCoroutine(SpawnStars());
	}
	
	IEnumerator SpawnStars() {
		while (true) {
			Vector3 starPos = new Vector3 (0,5,-1);
			Quaternion spawnRotation = Quaternion.identity;
			for (int i=0; i<1; i++) {
				Instantiate(star[randStar],starPos,spawnRotation);
				yield return new WaitForSeconds (starWait);
				StartCoroutine(SpawnStars());
			}
			break;
		}
	}
}
