/*
 * Loading scene that loads the scene named in the static nextlevel in the background and draws its
 * progress. Callers set nextlevel before loading this scene, and a null or empty value falls back
 * to "Menu".
 */
using UnityEngine.UI;
using UnityEngine;

public class Loading : MonoBehaviour {

	public static string nextlevel;
	[HideInInspector]
	public AsyncOperation AsyncOperationObj;
	private float progressScaleValue;
	public static Loading instance;
	public Image fillBar;
	public Text progressTxt;
	static Loading _instance;
	public static Loading Instance
	{ 
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType (typeof(Loading)) as Loading;
			}
			return _instance;
		}
	}
	
	void Awake(){
		
		
	}
	
	
	void Start () {
		instance = this;
		// NextScene runs 0.1 s later, after the fallback below has been applied in this same
		// Start.
		Invoke("NextScene",0.1f);
		progressScaleValue = 0;
		
		if (nextlevel == null || nextlevel == string.Empty)
		{
			nextlevel = "Menu";
		}
	}
	
	void NextScene(){
		AsyncOperationObj = Application.LoadLevelAsync(nextlevel);
	}
	
	void Update () 
	{
		if (AsyncOperationObj != null)
		{
			// Background load progress stops at 0.9 until the scene activates, so 0.9 × 1.15 =
			// 1.035 clamps to a full bar, and the text shows round(0.9 × 100 × 1.115) = 100%.
			progressScaleValue = (AsyncOperationObj.progress* 1.15f) ;
			progressScaleValue = Mathf.Clamp(progressScaleValue, 0f, 1f);
			fillBar.fillAmount = progressScaleValue;
			progressTxt.text="Loading " +Mathf.Round(AsyncOperationObj.progress*100 * 1.115f)+ "%";
		}
	}
	
}
