using UnityEngine;

/// <summary>
/// On each bike: hands its contacts with pickup and delivery zones, and its crashes, to GameManager.
/// </summary>
public class BikeTriggers : MonoBehaviour {
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag=="Pickup"){
			GameManager._instance.StartPickupCount();
		} else if(other.gameObject.tag=="Delivery"){
			GameManager._instance.StartParkCount();
		}
	}

	void OnTriggerExit(Collider other){
		if(other.gameObject.tag=="Pickup"){
			GameManager._instance.StopPickupCount();
		} else if(other.gameObject.tag=="Delivery"){
			GameManager._instance.StopParkCount();
		}
	}

	void OnCollisionEnter(Collision collision){
		GameManager._instance.playerHealth--;
		GameManager._instance.CheckHealth();
	}
}
