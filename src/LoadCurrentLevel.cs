/*
 * One level-select icon, labelled "Level n", that shows a lock image unless its level's
 * PlayerPrefs key holds "unlocked". Clicking an unlocked icon saves it as the selected level and
 * opens the garage; clicking a locked one calls AdManager.BuyItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadCurrentLevel : MonoBehaviour {
	public int currentLevel;
	public GameObject lockImg;
	public Text lvlNumTxt;

	void Start () {
		if(PlayerPrefs.GetString(GameData.level+currentLevel)=="unlocked"){
			print("this level is unlocked");
			lockImg.SetActive(false);
		} else{
			print("this level is locked");
			lockImg.SetActive(true);
		}
		lvlNumTxt.text="Level "+ currentLevel.ToString();
}

	/// <summary>
	/// Checks again on every enable, so a level unlocked while the page was hidden shows as open
	/// when the page returns.
	/// </summary>
	void OnEnable () {
        if (PlayerPrefs.GetString(GameData.level + currentLevel) == "unlocked") {
            print("this level is unlocked");
            lockImg.SetActive(false);
        } else {
            print("this level is locked");
            lockImg.SetActive(true);
        }
	}

	public void LoadBikeSelection(){
        if (PlayerPrefs.GetString(GameData.level + currentLevel) == "unlocked")
        {
            print("can load Level" + GameData.GetSelectedLevel());
            GameData.SetSelectedLevel(currentLevel);
			MenuManager._instance.ShowGarage();
		}  else {
			print("cannot load purchase on store");
			AdManager.instance.BuyItem(0,true,null);
		}


	}
}
