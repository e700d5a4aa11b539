/*
 * Minimap camera that finds the object tagged "PlayerArrow" 0.1 s after Start. Each frame it
 * follows that object's x and z at its own height and copies its y and z rotation while keeping
 * its own x tilt.
 */
using UnityEngine;

public class MiniMapCam : MonoBehaviour {
	GameObject target;
	void Start () {
		Invoke("SetTarget",0.1f);
	}

	void SetTarget(){
		if (target == null) {
			target=GameObject.FindGameObjectWithTag("PlayerArrow");
		} else
						target = GameObject.FindGameObjectWithTag ("PlayerArrow");
	}

	void Update () {
		if (target) {
			gameObject.transform.position = new Vector3 (target.transform.position.x, gameObject.transform.position.y, target.transform.position.z);
			gameObject.transform.rotation=Quaternion.Euler(gameObject.transform.eulerAngles.x,target.transform.eulerAngles.y,target.transform.eulerAngles.z);
		}
	}
}
