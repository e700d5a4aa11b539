/*
 * Holds the in-game HUD's images, bars and labels that GameManager writes to; its Start only logs
 * the current level time.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour {
	public Image hotnessBar;
	public Image deliveryFill;
	public Image pickupFill;
	public GameObject deliveryObj,pickUpObj;
    public Image[] healthBars;
	public Text deliveryCount;
	public Text timer;
	void Start () {
		print(GameManager._instance.levelManager.levelTime);
	}
}
