/*
 * Scrolls a strip of level icons sideways by one step of distance per index, with the index kept
 * between 0 and the last icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
	public static LevelSelection _instance;
	public GameObject levelSelectionObj;
	public GameObject[] levelSelectionIcons;
	int indx;
	public float distance;
	void Start () {
		_instance=this;
		CheckIndx();
	}

	/// <summary>
	/// OnEnable runs before Start, so the first Start places the strip at the unlocked-level count;
	/// later enables only set the index until a button is pressed.
	/// </summary>
	void OnEnable () {
        indx = PlayerPrefs.GetInt(GameData.totalUnlockedLevels);
	}

	public void NextBtn(){
		indx++;
		if (indx >= levelSelectionIcons.Length) {
			indx=levelSelectionIcons.Length-1;

		}
		CheckIndx ();
	}

	public void PrevBtn(){
		if(indx>0){
			indx--;
		}
		CheckIndx();
    }

    void CheckIndx()
    {
        // With indx 2 and distance 432, x becomes -864.
        levelSelectionObj.transform.localPosition=new Vector3(-indx*distance,levelSelectionObj.transform.localPosition.y,levelSelectionObj.transform.localPosition.z);
	}

	void Update () {
	
	}
	}
