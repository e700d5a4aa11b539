/*
 * Menu scene controller. It swaps pages in allPages by index (0 menu, 1 settings, 2 store, 3 level
 * selection, 4 garage), always hiding every page first, and moves the camera between the menu and
 * garage spots. Start keeps the screen awake, saves level 1 and car 0 as unlocked, and opens level
 * selection instead of the menu when fromLevelComplete is set. The leaderboard, achievement and
 * more-games buttons pass straight to AdManager.
 */
using UnityEngine;
using DG.Tweening;

public class MenuManager : MonoBehaviour {
	public static MenuManager _instance;
	public GameObject menuSet;
	public GameObject levelSelectionIcons;
	public GameObject garageSet;
	public GameObject[] allPages;
	public GameObject allBikesObj;
	/// <summary>
	/// Static, so a value set by LevelComplete.ContinueGame is still there when this scene starts.
	/// </summary>
	public static bool fromLevelComplete;
	public AudioManager audioObject;
	public GameObject mainCamera;
	public Transform menuCamPos;
	public Transform garageCamPos;
    void Awake()
    {
		
    }
	void MainCamraView(){
		mainCamera.transform.position=menuCamPos.transform.position;
		mainCamera.transform.rotation=menuCamPos.transform.rotation;
	}
	void GarageCameraView(){
		mainCamera.transform.position=garageCamPos.transform.position;
		mainCamera.transform.rotation=garageCamPos.transform.rotation;
	}
	void MenuCamTween(){

	}
	void GarageCamTween(){

	}
	void Start () {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if (audioObject) {
			audioObject.PlayMusic(0);
		}
        // Written on every start, so the first level and the first car are always playable.
        PlayerPrefs.SetString(GameData.level + 1, "unlocked");
        PlayerPrefs.SetString(GameData.car + 0, "unlocked");
        // Set before the first page opens, because LoadCurrentLevel calls ShowGarage through this
        // field.
        _instance =this;
        if (fromLevelComplete)
        {
            ShowLevelSelection();
		} else{
            ShowMenu();
		}
			
	}

	void HideAllPages(){
		for (int i = 0; i < allPages.Length; i++) {
			allPages[i].SetActive(false);
		}
	}
	public void ShowMenu(){
		MainCamraView ();	
		audioObject.PlaySound (0);
		HideAllPages ();
		allPages [0].SetActive (true);
		MenuCamTween ();
		menuSet.SetActive (true);
		if (AdManager.instance) {
			AdManager.instance.RunActions (AdManager.PageType.Menu, PlayerPrefs.GetInt (GameData.selectedLevel), 0);
					}
	}
	
	public void ShowSettings(){
		audioObject.PlaySound (0);
		HideAllPages ();
		allPages [1].SetActive (true);
	}

	public void ShowStore(){
		audioObject.PlaySound (0);
		HideAllPages ();
		allPages [2].SetActive (true);

	}
	public void ShowLevelSelection(){
		audioObject.PlaySound (0);
		HideAllPages ();
		allPages [3].SetActive (true);
		audioObject.PlayMusic (0);

			if (AdManager.instance) {
						AdManager.instance.RunActions (AdManager.PageType.LvlSelection, PlayerPrefs.GetInt (GameData.selectedLevel), 0);
						}
	}
	/// <summary>
	/// The garage hides the menu set and turns on the bike models while moving the camera to the
	/// garage spot.
	/// </summary>
	public void ShowGarage(){
		GarageCameraView ();	
		menuSet.SetActive (false);
		audioObject.PlaySound (0);
		HideAllPages ();
		allBikesObj.SetActive (true);
		allPages [4].SetActive (true);
		GarageCamTween ();
	}
 
    public void ShowLb()
    {
        AdManager.instance.ShowLeaderBoards();
    }
    public void ShowAch()
    {
        AdManager.instance.ShowAchievements();
    }

    public void ShowMoreGames()
    {
        AdManager.instance.ShowMoreGames();
    }
}
