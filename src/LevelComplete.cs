/*
 * Level-complete page. On Start it works out the level's reward, saves it along with the totals
 * and the unlocked levels, and fills in its labels. On each enable it runs this page's ad actions,
 * and its buttons go back through the Loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelComplete : MonoBehaviour {
	public Text lvlScoreTxt;
	public Text totalScoreTxt;
	public Text coinsTxt;
    public Text deliveriesTxt;
	int levelScore;

	void Start () {
		// The reward is the selected level times 200, so level 4 gives 800. That amount is added
		// to both saved money and total score and stored as that level's score.
		levelScore = PlayerPrefs.GetInt (GameData.selectedLevel) * 200;
		// Marks the level after the selected one as unlocked, which is the key LoadCurrentLevel
		// checks.
		PlayerPrefs.SetString(GameData.level + (PlayerPrefs.GetInt (GameData.selectedLevel)+1), "unlocked");
		PlayerPrefs.SetInt(GameData.totalMoney,PlayerPrefs.GetInt(GameData.totalMoney)+levelScore);
		PlayerPrefs.SetInt (GameData.levelscore + PlayerPrefs.GetInt (GameData.selectedLevel), levelScore);
		PlayerPrefs.SetInt (GameData.totalScore, PlayerPrefs.GetInt (GameData.totalScore) + levelScore);
        lvlScoreTxt.text = levelScore.ToString();
		totalScoreTxt.text=PlayerPrefs.GetInt(GameData.totalScore).ToString();
		coinsTxt.text=PlayerPrefs.GetInt(GameData.totalMoney).ToString();
        deliveriesTxt.text = LevelManager._instance.levelTarget.ToString();
        // Records the furthest level completed as the unlocked-level count read by level selection.
        PlayerPrefs.SetInt(GameData.totalUnlockedLevels, Mathf.Max(PlayerPrefs.GetInt(GameData.totalUnlockedLevels), GameData.GetSelectedLevel()));
	}

	void OnEnable(){
	if (AdManager.instance) {
				print("+++call add in level "+PlayerPrefs.GetInt (GameData.selectedLevel));
				AdManager.instance.RunActions (AdManager.PageType.LC, PlayerPrefs.GetInt (GameData.selectedLevel), PlayerPrefs.GetInt(GameData.totalScore,0));
				}
	}

	public void ReplayGame(){
		Application.LoadLevel ("Loading");
		Loading.nextlevel = "InGame";
	}

	public void ContinueGame(){
		// The static flag survives the scene load and makes the menu open level selection rather
		// than the main page.
		MenuManager.fromLevelComplete = true;
		Application.LoadLevel ("Loading");
		Loading.nextlevel = "Menu";
	}
}
