/*
 * Runs one delivery level in the game scene. On wake it turns on the level and bike chosen by the
 * 1-based indices in GameData, puts the bike at the level's spawn point and picks a random skybox.
 * Play alternates between pickups and deliveries. The public start and stop methods set flags,
 * FixedUpdate fills one shared progress counter while a flag is set, and a full fill hides the
 * reached target, shows the next one and points the player's arrow at it. Running out of time or
 * health leads through BeforeContinueGame to the continue panel, while isLevelFailed and
 * isLevelComplete let only the first result page open.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameManager : MonoBehaviour {
	public Material[] skyBoxes;
	public GameObject hud;
	/// <summary>
	/// Assigned in Awake, so any code that reads it earlier gets whatever value was last stored in
	/// this static.
	/// </summary>
	public static GameManager _instance;
	public GameObject mainPlayer;
	public Transform target;
	public GameObject[] allLevels;
	public GameObject[] allBikes;
	public LevelManager levelManager;
	public HUD hudRef;
	public int playerHealth;
	public GameObject levelCompletePage,levelFailedPage,gameContinuePanel,beforeContinuePanel;
	public GameObject tutorialPhoneCall,tutorialPickUp,helpImage;
	public Text failedReason;
	/// <summary>
	/// deliveryCount and pickupCount index allDeliveryTargets and allPickupTargets and only ever
	/// grow, so each array holds its targets in the order the level visits them.
	/// </summary>
	int deliveryCount=0;
	int pickupCount=0;
	int totalDeliveries;
	public GameObject deliveryParticle;
	public AudioManager audioManager;
	public Text countDownTxt;
	float totalLevelTime;
	/// <summary>
	/// A single progress value shared by pickup and delivery; both Stop methods and every completed
	/// fill set it back to 0.
	/// </summary>
	float count=0.0f;
	bool isDelivering;
	bool isPickingUp;
	bool isLevelFailed;
	bool isLevelComplete;
	public GameObject pausePage;
	public GameObject miniMapObj;

	/// <summary>
	/// Runs before Start, so levelManager is ready when Start reads levelTime. GameData indices are
	/// 1-based, hence the -1: level 1 and car 1 map to element 0.
	/// </summary>
	void Awake(){
		_instance=this;
		allLevels[GameData.GetSelectedLevel()-1].SetActive(true);
		allBikes [GameData.GetSelectedCar() - 1].SetActive (true);
		mainPlayer=allBikes[GameData.GetSelectedCar()-1];
		target=allBikes[GameData.GetSelectedCar()-1].transform;
		levelManager=allLevels[GameData.GetSelectedLevel()-1].GetComponent<LevelManager>();
		hudRef=hud.GetComponent<HUD>();
		mainPlayer.transform.position=levelManager.bikePos.transform.position;
		mainPlayer.transform.rotation=levelManager.bikePos.transform.rotation;
        RenderSettings.skybox = skyBoxes[UnityEngine.Random.Range(0, skyBoxes.Length)];

			}
	void Start(){
		// Keeps the full time, because levelManager.levelTime is counted down and refilled from
		// this value on pickup, delivery and continue.
		totalLevelTime=levelManager.levelTime;
		totalDeliveries=levelManager.levelTarget;
		Invoke("ShowTutorialPhoneCall",1f);
		if(audioManager){
			audioManager.PlayMusic(0);
			audioManager.PlayMusic(1);
		}
		hudRef.deliveryCount.text=deliveryCount+"/"+levelManager.levelTarget.ToString();
		if (AdManager.instance) {
			print ("call add ingame fenvimex "+GameData.GetSelectedLevel());
			AdManager.instance.RunActions( AdManager.PageType.InGame,GameData.GetSelectedLevel(),0);
		}
		// The HUD stays hidden until a tutorial is dismissed; ContinueAfterPhoneCall,
		// CloseHelpImage and HideTutorialPickup turn it back on.
		hud.SetActive(false);
        // The guide arrow starts on the first pickup target, indexed by pickupCount (0 here).
        mainPlayer.GetComponentInChildren<PlayerArrowLookAt>().target=levelManager.allPickupTargets[pickupCount].transform;
	}

	public void ShowMoreGames(){
        AdManager.instance.ShowMoreGames();
    }

	void ShowTutorialPhoneCall(){
		tutorialPhoneCall.SetActive(true);
	}

	void ShowTutorialPickup(){
		tutorialPickUp.SetActive(true);
	}

    public void HideTutorialPickup()
    {
        hud.SetActive(true);
        Time.timeScale = 1;
        tutorialPickUp.SetActive(false);
    }

	public void ContinueAfterPhoneCall(){
		// Level 1 also opens the help image over the HUD; every other level goes straight to the
		// HUD.
		if(GameData.GetSelectedLevel()==1){
			tutorialPhoneCall.SetActive(false);
			helpImage.SetActive(true);
			hud.SetActive(true);
		}
		else{
			tutorialPhoneCall.SetActive(false);
			hud.SetActive(true);
		}

	}

	public void CloseHelpImage(){
		helpImage.SetActive(false);
        Time.timeScale = 1;
        hud.SetActive(true);
	}

	/// <summary>
	/// Removes one unit of remaining time per call and sets the bar fill to remaining divided by
	/// total. With a total of 120, at 30 the fill is 0.25 and the bar turns red, since 30 &lt;=
	/// 120/4. At 0, and only while no result is set, the continue flow starts with the reason "YOU
	/// ARE LATE".
	/// </summary>
	void StartTime(){
		levelManager.levelTime-=1;
		if (levelManager.levelTime <= totalLevelTime/4) {
			hudRef.hotnessBar.color=Color.red;
		} else{
			hudRef.hotnessBar.color=Color.white;
		}
		hudRef.hotnessBar.fillAmount=levelManager.levelTime/totalLevelTime;
		if(levelManager.levelTime <= 0 && !isLevelFailed && !isLevelComplete){
		    BeforeContinueGame();
            failedReason.text = "YOU ARE LATE";
        }
	}

    /// <summary>
    /// Hides the health bar whose index equals the current playerHealth, so health 2 turns off
    /// bars[2]. At 0 or below, and only while no result is set, the reason is set to "CRASHED" and
    /// the continue flow starts.
    /// </summary>
    public void CheckHealth()
    {
        if (playerHealth >= 0)
        {
            hudRef.healthBars[playerHealth].enabled = false;
        }
        if (playerHealth <= 0 && !isLevelFailed && !isLevelComplete)
        {
            failedReason.text = "CRASHED";
            BeforeContinueGame();
        }
    }

	/// <summary>
	/// Adds 0.01 per physics step, so a fill needs about 100 steps, roughly 2 s at Unity's default
	/// 0.02 s step.
	/// </summary>
	void FixedUpdate(){
		if(isDelivering){
			count+=0.01f;
			hudRef.deliveryFill.fillAmount=count;
			if(count>=1.0f){
				count=0.0f;
				isDelivering=false;
				// A finished delivery hides the reached target, counts it, plays a sound, spawns
				// the particle at the bike and updates the "n/target" label. CheckTarget then
				// picks completion or the next pickup, and only after that is the level timer
				// refilled.
				levelManager.allDeliveryTargets[deliveryCount].SetActive(false);
				deliveryCount++;
				audioManager.PlaySound(0);
				Instantiate(deliveryParticle,mainPlayer.transform.position,mainPlayer.transform.rotation);
				hudRef.deliveryCount.text=deliveryCount+"/"+levelManager.levelTarget.ToString();
				hudRef.deliveryObj.SetActive(false);
				CheckTarget();
				levelManager.levelTime=totalLevelTime;
			}
		}
		if(isPickingUp){
			count+=0.01f;
			hudRef.pickupFill.fillAmount=count;
			if(count>=1.0f){
				count=0.0f;
				isPickingUp=false;
				// A finished pickup hides its target, then CheckNextDelivery shows the delivery
				// target whose index is the current deliveryCount.
				levelManager.allPickupTargets[pickupCount].SetActive(false);
				pickupCount++;
				audioManager.PlaySound(0);
				hudRef.pickUpObj.SetActive(false);
				CheckNextDelivery();
			}
		}
	}

	void CheckNextDelivery(){
		levelManager.allDeliveryTargets [deliveryCount].SetActive (true);
        mainPlayer.GetComponentInChildren<PlayerArrowLookAt>().target=levelManager.allDeliveryTargets[deliveryCount].transform;
	}

	/// <summary>
	/// With levelTarget 3, the third delivery makes deliveryCount 3 &gt;= 3, so the complete page
	/// opens 1.5 s later; below that, the next pickup is shown.
	/// </summary>
	void CheckTarget(){
		if(deliveryCount>= totalDeliveries){
			print("call level complete");
			Invoke("CallLevelComplete",1.5f);
		}
		else{
			print("check next target");
			CheckNextTarget();
		}
	}

	void CheckNextTarget(){
		// On level 2 the pickup tutorial appears each time a new pickup target is shown.
		if (GameData.GetSelectedLevel () == 2) {
			ShowTutorialPickup();
		}
		levelManager.allPickupTargets [pickupCount].SetActive (true);
		mainPlayer.GetComponentInChildren<PlayerArrowLookAt>().target=levelManager.allPickupTargets[pickupCount].transform;
	}

	/// <summary>
	/// Shows the delivery bar and lets FixedUpdate fill it. StopParkCount drops the progress to 0,
	/// so leaving early means the fill starts over.
	/// </summary>
	public void StartParkCount(){
		hudRef.deliveryObj.SetActive(true);
		isDelivering=true;
	}

	public void StopParkCount(){
        count = 0.0f;
        hudRef.deliveryObj.SetActive(false);
		isDelivering=false;
	}

	/// <summary>
	/// Starting a pickup also refills the level time to its full value.
	/// </summary>
	public void StartPickupCount(){
		hudRef.pickUpObj.SetActive(true);
		isPickingUp=true;
		levelManager.levelTime=totalLevelTime;
	}

	public void StopPickupCount(){
        count = 0.0f;
        hudRef.pickUpObj.SetActive(false);
		isPickingUp=false;
	}
    /// <summary>
    /// Whichever of complete or failed runs first sets its flag, so any later result call does
    /// nothing.
    /// </summary>
    public void CallLevelComplete()
    {
        if (!isLevelFailed && !isLevelComplete)
        {
            isLevelComplete = true;
            levelCompletePage.SetActive(true);
            audioManager.StopAllMusic();
            audioManager.PlayMusic(2);
        }
        
    }

    public void CallLevelFailed()
    {
        if (!isLevelFailed && !isLevelComplete)
        {
            isLevelFailed = true;
            levelFailedPage.SetActive(true);
            audioManager.StopAllMusic();
            audioManager.PlayMusic(3);
        }
        
    }


    /// <summary>
    /// Shows an interim panel and swaps to the continue panel 2 s later. CallContinueGamePanel
    /// checks the flags again, so if a result was set during the wait, the swap is skipped.
    /// </summary>
    public void BeforeContinueGame()
    {
        if (!isLevelFailed && !isLevelComplete)
        {
            beforeContinuePanel.SetActive(true);
            Invoke("CallContinueGamePanel", 2f);
        }
        
    }

    void CallContinueGamePanel(){
		print("isLevelFailed"+isLevelFailed);
		print("isLevelComplete"+isLevelComplete);
        if (!isLevelFailed && !isLevelComplete)
        {
            beforeContinuePanel.SetActive(false);
            gameContinuePanel.SetActive(true);
            hud.SetActive(false);
        }
    }

	/// <summary>
	/// Restores health to 3, refills the time, sets minutes to 2, restarts the Timer, hides the
	/// countdown text and turns every health bar back on.
	/// </summary>
	public void ContinueGame(){
		gameContinuePanel.SetActive(false);
		hud.SetActive(true);
        playerHealth=3;
        levelManager.levelTime=totalLevelTime;
        levelManager.levelMinutes = 2;
        Timer._Instance.StartTimeAgain();
        countDownTxt.enabled = false;
        for (int i = 0; i < hudRef.healthBars.Length; i++)
        {
            hudRef.healthBars[i].enabled = true;
        }
	}

	/// <summary>
	/// timeScale 0 stops FixedUpdate and Invoke timers as well as motion; ResumeGame sets both
	/// timeScale and volume back to 1.
	/// </summary>
	public void PauseGame(){
		hud.SetActive(false);
		miniMapObj.SetActive(false);
		AudioListener.volume=0;
		pausePage.SetActive(true);
		Time.timeScale=0;
	}

	public void ResumeGame(){
		Time.timeScale=1;
		AudioListener.volume=1;
		pausePage.SetActive(false);
		hud.SetActive(true);
		miniMapObj.SetActive(true);
	}

	/// <summary>
	/// The scene switch takes effect after this frame, so nextlevel is already set by the time the
	/// Loading scene's Start reads it.
	/// </summary>
	public void Home(){
		Time.timeScale=1;
		AudioListener.volume=1;
		Application.LoadLevel("Loading");
		Loading.nextlevel="Menu";
	}

	public void Retry(){
		Time.timeScale=1;
		AudioListener.volume=1;
		Application.LoadLevel("Loading");
		Loading.nextlevel="InGame";
	}
}
