/*
 * Turns to face target each frame; GameManager sets the target.
 */
using UnityEngine;

public class PlayerArrowLookAt : MonoBehaviour {
	public Transform target;
	void Start () {
	
	}

	void Update () {
		if(target)
		transform.LookAt(target);
	}
}
