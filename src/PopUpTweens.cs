/*
 * On every enable, scales popups in from double size with an elastic ease and buttons in from
 * zero. Each object is delayed 0.1 s more than the one before it.
 */
using UnityEngine;
using DG.Tweening;

public class PopUpTweens : MonoBehaviour {

	[Header("Pop Ups Scales")]
	public float popUpScaleTime;
	public float popUpDelayTime;
	public GameObject[] tweenPopUpObjects;
	[Header("Button Scales")]
	public float buttonScaleTime;
	public float buttonDelayTime;
	public GameObject[] tweenButtonObjects;
	private float delayOnStart;
	private float popUpDelayOnStart;
	void Awake(){
		// The starting delays are saved so each enable restarts staggering from them.
		delayOnStart=buttonDelayTime;
		popUpDelayOnStart=popUpDelayTime;
	}
	void OnEnable(){
	UiTween();
	// Restored after the tweens are queued, so the next enable starts again from the inspector
	// delays. A base of 0.2 with three buttons gives delays of 0.3, 0.4 and 0.5.
	buttonDelayTime=delayOnStart;
	popUpDelayTime=popUpDelayOnStart;
	}
void UiTween(){
	if (tweenPopUpObjects.Length > 0) {
		for (int i = 0; i < tweenPopUpObjects.Length; i++) {
			// Each object starts 0.1 s after the previous one.
			popUpDelayTime+=0.1f;
			iTween.ScaleFrom(tweenPopUpObjects[i], iTween.Hash("x",2,"y",2,"time", popUpScaleTime,"delay",popUpDelayTime,"easetype",iTween.EaseType.easeOutElastic));
		}
	}
	if (tweenButtonObjects.Length > 0) {
		for (int i = 0; i < tweenButtonObjects.Length; i++) {
			buttonDelayTime+=0.1f;
			iTween.ScaleFrom(tweenButtonObjects[i], iTween.Hash("x",0,"y",0,"time", buttonScaleTime,"delay",buttonDelayTime,"easetype",iTween.EaseType.easeOutExpo));
		}
	}
	}
}
