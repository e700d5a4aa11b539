/*
 * 0.1 s after Start, sets the content's x to the unlocked-level count times -432, so 3 unlocked
 * levels put it at -1296.
 */
using UnityEngine;

public class LevelSelectionContentPos : MonoBehaviour {

	void Start () {
		print(GameData.GetSelectedLevel());
		Invoke("SetPose",0.1f);
	}

	void SetPose(){
		print("selected level "+GameData.GetSelectedLevel());
        gameObject.transform.localPosition=new Vector3(PlayerPrefs.GetInt(GameData.totalUnlockedLevels)*(-432),transform.localPosition.y,transform.localPosition.z);

	}
}
