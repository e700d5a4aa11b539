/*
 * Holds one level's data for GameManager: the spawn point, the time, the delivery target and the
 * pickup and delivery targets in visiting order. On Start it turns on every theme set and stores
 * itself in _instance.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	public GameObject[] themeSets;
	public GameObject bikePos;
	public float levelTime;
	public int levelTarget;
	public static LevelManager _instance;
	public GameObject[] allPickupTargets;
	public GameObject[] allDeliveryTargets;
	public int levelMinutes;
	public int levelSeconds;

	void Start () {
		for (int i = 0; i < themeSets.Length; i++) {
			themeSets[i].SetActive(true);
		}
		_instance = this;
	}

	void Update () {
	
	}
}
