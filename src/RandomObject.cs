/*
 * On start, hides every object in the array, then shows exactly one: a random index, or
 * objectToEnable when random mode is off.
 */
using UnityEngine;

public class RandomObject : MonoBehaviour {
	public bool enableRandom;
	public int objectToEnable;
	public static int randomObject;
	public GameObject[] allObjects;

	void Start () {

		for (int i = 0; i <allObjects.Length; i++) {
		
			allObjects [i].SetActive (false);
		}

		// The integer overload of Range excludes the upper bound, so this yields 0 to Length-1;
		// being static, each instance's Start overwrites it.
		randomObject = UnityEngine.Random.Range (0, (allObjects.Length));

		if (enableRandom) {
		
			allObjects [randomObject].SetActive (true);
		}
		else
			allObjects [objectToEnable].SetActive (true);
	}
		
	void Update () {
		
	}
}
