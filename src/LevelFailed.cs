/*
 * Level-failed page: each enable runs the failed-page ad actions, and the replay and home buttons
 * reach their scenes through the Loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailed : MonoBehaviour {

    void OnEnable()
	{
		if (AdManager.instance)
			AdManager.instance.RunActions (AdManager.PageType.LF, PlayerPrefs.GetInt (GameData.selectedLevel), 0);
	}
	public void ReplayGame(){
		Application.LoadLevel ("Loading");
		Loading.nextlevel = "InGame";
	}

	public void Home(){
		Application.LoadLevel ("Loading");
		Loading.nextlevel = "Menu";
	}
    public void MoreGames()
    {
        AdManager.instance.ShowMoreGames();
    }
}
