/*
 * Puts a clone of radarPrefab on the position of each object FindGameObjectsWithTag returns for
 * "Enemy", and keeps the clones so that DestroypreviousRadarPrefabs can destroy them all and empty
 * the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class Radar : MonoBehaviour {

	public GameObject radarPrefab;
	List<GameObject> radarPrefabs = new List<GameObject>();

	// One blip on each live enemy.
	public void CreateRadarPrefabs () {
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) {
			GameObject blip = Instantiate(radarPrefab);
			blip.transform.position = enemy.transform.position;
			radarPrefabs.Add(blip);
		}
	}

	public void DestroypreviousRadarPrefabs () {
		foreach (GameObject blip in radarPrefabs) {
			Destroy(blip);
		}
		radarPrefabs.Clear();
	}
}
