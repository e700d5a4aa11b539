/*
 * Drives the built scenes through Program.Command and Engine's frame clock, then checks text,
 * fills, activity and saved keys. Each test starts from the constructor's reset and a menu reached
 * through the Loading scene. Play skips the menu to start a level directly. Tests run one at a
 * time because they share Engine's static scene, PlayerPrefs and Time.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

/// <summary>
/// One test a job, driven as the start drives the game: typed commands, contacts and game time.
/// </summary>
public class GameTests {
	/// <summary>
	/// Static state outlives each test instance, so it is reset here. Run(1) is 50 frames, enough
	/// for Loading to hand over to the menu.
	/// </summary>
	public GameTests(){
		PlayerPrefs.DeleteAll();
		Time.timeScale=1;
		AudioListener.volume=1;
		MenuManager.fromLevelComplete=false;
		Loading.nextlevel=null;
		Scenes.Register();
		Engine.Load("Loading");
		Engine.Run(1);
	}

	static void Do(params string[] lines){
		foreach(var line in lines){
			Program.Command(line);
		}
	}

	/// <summary>
	/// Matches only objects active in the hierarchy, and gives null when none matches.
	/// </summary>
	static GameObject Find(string name){
		return Engine.Objects.FirstOrDefault(o=>o.name==name&&o.activeInHierarchy);
	}

	static bool Shown(string name){
		return Find(name)!=null;
	}

	/// <summary>
	/// Unlike Find, also reaches inactive objects, and throws when no object has the name.
	/// </summary>
	static T Get<T>(string name) where T : class{
		return Engine.Objects.First(o=>o.name==name).GetComponent<T>();
	}

	static string[] Pages(){
		// Reads activeSelf, so it lists the pages switched on even though the Canvas above them
		// decides what shows.
		return MenuManager._instance.allPages.Where(p=>p.activeSelf).Select(p=>p.name).ToArray();
	}

	static HUD Hud => GameManager._instance.hudRef;

	/// <summary>
	/// The InGame scene with the level and car that level selection and the garage save.
	/// </summary>
	static void Play(int level,int car){
		GameData.SetSelectedLevel(level);
		GameData.SetSelectedCar(car);
		Engine.Load("InGame");
		Engine.Frames(1);
	}

	[Fact]
	public void StartLoadsTheMenuThroughLoading(){
		Engine.Load("Loading");
		// Six frames are too few to leave Loading; the 25 frames of Run(0.5) finish the switch.
		Engine.Frames(6);
		Assert.Equal("Loading",Engine.scene);
		Assert.Equal("Loading 33%",Get<Text>("Progress").text);
		Assert.True(Get<Image>("FillBar").fillAmount>0);
		Engine.Run(0.5f);
		Assert.Equal("Menu",Engine.scene);
		Assert.Equal("unlocked",PlayerPrefs.GetString(GameData.level+1));
		Assert.Equal("unlocked",PlayerPrefs.GetString(GameData.car+0));
		Assert.Equal(new[]{"MainMenu"},Pages());
	}

	[Fact]
	public void EachMenuPageShowsAloneAndTheGarageMovesTheCamera(){
		var menu=MenuManager._instance;
		foreach(var (method,page) in new[]{("ShowSettings","Settings"),("ShowStore","Store"),("ShowLevelSelection","LevelSelection"),("ShowGarage","GarageSelection"),("ShowMenu","MainMenu")}){
			Do("MenuManager "+method);
			Assert.Equal(new[]{page},Pages());
			// Only ShowGarage moves the camera to garageCamPos; every other page leaves it at
			// menuCamPos.
			Assert.Equal((method=="ShowGarage"?menu.garageCamPos:menu.menuCamPos).position,menu.mainCamera.transform.position);
		}
	}

	[Fact]
	public void MusicToggleFlipsTheKeyAndTheFirstTrack(){
		var music=AudioManager._instance.musicArray[0].GetComponent<AudioSource>();
		// Key 1 means music off, so the track's volume drops to 0.
		Do("MenuManager ShowSettings","Settings CheckMusicBtn");
		Assert.Equal(1,GameData.GetMusicKey());
		Assert.Equal(0,music.volume);
		Assert.True(Shown("MusicOff")&&!Shown("MusicOn"));
		// Stopping the track first proves that the next toggle starts it playing again.
		music.Stop();
		Do("Settings CheckMusicBtn");
		Assert.Equal(0,GameData.GetMusicKey());
		Assert.Equal(1,music.volume);
		Assert.True(music.isPlaying);
		Assert.True(Shown("MusicOn")&&!Shown("MusicOff"));
	}

	[Fact]
	public void LevelSelectionBrowsesAndOpensOnlyUnlockedLevels(){
		Do("MenuManager ShowLevelSelection","wait 0.2");
		Assert.False(Get<LoadCurrentLevel>("Level1").lockImg.activeSelf);
		Assert.True(Get<LoadCurrentLevel>("Level2").lockImg.activeSelf);
		var content=LevelSelection._instance.levelSelectionObj.transform;
		// Each NextBtn moves the content by -432 and each PrevBtn by +432. Positions stop at -864,
		// where the third tile sits at x 0, and at 0.
		foreach(var (button,x) in new[]{("NextBtn",-432),("NextBtn",-864),("NextBtn",-864),("PrevBtn",-432),("PrevBtn",0),("PrevBtn",0)}){
			Do("LevelSelection "+button);
			Assert.Equal(x,content.localPosition.x);
		}
		// Level 2 is locked: no key is written and the page stays on LevelSelection.
		Do("Level2 LoadBikeSelection");
		Assert.Equal("",PlayerPrefs.GetString(GameData.level+2));
		Assert.True(Get<LoadCurrentLevel>("Level2").lockImg.activeSelf);
		Assert.Equal(new[]{"LevelSelection"},Pages());
		Do("Level1 LoadBikeSelection");
		Assert.Equal(1,GameData.GetSelectedLevel());
		Assert.Equal(new[]{"GarageSelection"},Pages());
	}

	[Fact]
	public void GarageWrapsBuysWithEnoughCoinsAndPlays(){
		PlayerPrefs.SetInt(GameData.totalMoney,600);
		// OnPrev from the first bike wraps to Bike3.
		Do("MenuManager ShowLevelSelection","Level1 LoadBikeSelection","GarageSelection OnPrev");
		Assert.True(Shown("Bike3"));
		// Two OnNext steps go from Bike3 to Bike1 and on to Bike2. Buying Bike2 costs 500, so the
		// 600 coins drop to 100.
		Do("GarageSelection OnNext","GarageSelection OnNext","GarageSelection CheckBuy");
		Assert.True(Shown("Bike2"));
		Assert.Equal("unlocked",PlayerPrefs.GetString(GameData.car+1));
		Assert.Equal("100",Get<Text>("Money").text);
		Assert.True(Shown("Play"));
		// Bike3 costs 1000, more than the 100 left, so nothing is bought and Play is hidden.
		Do("GarageSelection OnNext","GarageSelection CheckBuy");
		Assert.Equal("",PlayerPrefs.GetString(GameData.car+2));
		Assert.Equal(100,PlayerPrefs.GetInt(GameData.totalMoney));
		Assert.False(Shown("Play"));
		Do("GarageSelection OnPrev","GarageSelection LoadGame","wait 1");
		Assert.Equal("InGame",Engine.scene);
		Assert.True(Shown("Bike2")&&Shown("Level1"));
	}

	[Fact]
	public void LevelStartsOnTheSpawnPointWithThePhoneCall(){
		// Car 2 puts Bike2 on level 1's spawn point, with its arrow aimed at Pickup1.
		Play(1,2);
		Assert.True(Shown("Level1")&&!Shown("Level2")&&Shown("Bike2"));
		Assert.Equal(Find("SpawnPoint").transform.position,Find("Bike2").transform.position);
		Assert.Equal("0/2",Hud.deliveryCount.text);
		Assert.Equal(Find("Pickup1").transform,Find("Arrow").GetComponent<PlayerArrowLookAt>().target);
		Assert.False(Shown("PhoneCall")||Shown("HUD"));
		Do("wait 1");
		Assert.True(Shown("PhoneCall"));
		Do("GameManager ContinueAfterPhoneCall");
		Assert.True(Shown("HUD")&&Shown("HelpImage")&&!Shown("PhoneCall"));
		// The help image follows the phone call on level 1 but not on level 2.
		Play(2,1);
		Do("wait 1","GameManager ContinueAfterPhoneCall");
		Assert.True(Shown("HUD")&&!Shown("HelpImage"));
	}

	[Fact]
	public void PickupsAndDeliveriesCompleteTheLevel(){
		Play(1,1);
		// Leaving Pickup1 restarts the pickup count. After re-entering, 1.5 seconds are not enough
		// but 2.1 are, so a pickup needs an unbroken stay of between 1.5 and 2.1 seconds.
		Do("enter Pickup1","wait 1","leave Pickup1","enter Pickup1","wait 1.5");
		Assert.False(Shown("Delivery1"));
		Do("wait 0.6");
		Assert.True(Shown("Delivery1")&&!Shown("Pickup1"));
		Do("enter Delivery1","wait 2.1");
		Assert.Equal("1/2",Hud.deliveryCount.text);
		Assert.True(Shown("Pickup2")&&!Shown("Delivery1"));
		Do("enter Pickup2","wait 2.1","enter Delivery2","wait 2.1");
		Assert.Equal("2/2",Hud.deliveryCount.text);
		// The completion page appears between 1.3 and 1.6 seconds after the second delivery.
		Do("wait 1.3");
		Assert.False(Shown("LevelComplete"));
		Do("wait 0.3");
		Assert.True(Shown("LevelComplete"));
	}

	[Fact]
	public void LevelCompletePaysUnlocksAndReturnsToLevelSelection(){
		Play(1,1);
		// Completing levels 1 and 2 in a row leaves level 2's score at 400 and the total across
		// both at 600.
		Do("GameManager CallLevelComplete","wait 0.1");
		Play(2,1);
		Do("GameManager CallLevelComplete","wait 0.1");
		var page=Get<LevelComplete>("LevelComplete");
		Assert.Equal("400",page.lvlScoreTxt.text);
		Assert.Equal("600",page.totalScoreTxt.text);
		Assert.Equal("600",page.coinsTxt.text);
		Assert.Equal("2",page.deliveriesTxt.text);
		Assert.Equal("unlocked",PlayerPrefs.GetString(GameData.level+3));
		Do("LevelComplete ContinueGame","wait 1");
		Assert.Equal("Menu",Engine.scene);
		Assert.Equal(new[]{"LevelSelection"},Pages());
		Assert.False(Get<LoadCurrentLevel>("Level3").lockImg.activeSelf);
		// Returning to the menu lands on level 3's tile, at -432 times 2.
		Assert.Equal(-864,LevelSelection._instance.levelSelectionObj.transform.localPosition.x);
		Play(1,1);
		Do("GameManager CallLevelComplete","wait 0.1");
		Assert.Equal(2,PlayerPrefs.GetInt(GameData.totalUnlockedLevels));
	}

	[Fact]
	public void TimerDrainsRunsOutAndContinues(){
		Play(1,1);
		// After 1 second of the 60, the time reads 0:59 and the hotness fill is 59/60.
		Do("wait 1");
		Assert.Equal("0:59",Hud.timer.text);
		Assert.Equal(59/60f,Hud.hotnessBar.fillAmount,3);
		// At 44 seconds the bar is still white; at 45 seconds, with 15 left, it is red.
		Do("wait 43");
		Assert.Equal(Color.white,Hud.hotnessBar.color);
		Do("wait 1");
		Assert.Equal("0:15",Hud.timer.text);
		Assert.Equal(Color.red,Hud.hotnessBar.color);
		Do("wait 15");
		Assert.Equal("YOU ARE LATE",GameManager._instance.failedReason.text);
		Assert.True(Shown("BeforeContinue")&&!Shown("ContinuePanel"));
		// Running out of time shows BeforeContinue, and 2 seconds later the continue panel
		// replaces the HUD.
		Do("hit","wait 2");
		Assert.True(Shown("ContinuePanel")&&!Shown("HUD"));
		Assert.Equal("0:00",Hud.timer.text);
		// Continuing restores all three health bars and a full 60 seconds.
		Do("GameManager ContinueGame","wait 1");
		Assert.Equal(3,GameManager._instance.playerHealth);
		Assert.All(Hud.healthBars,bar=>Assert.True(bar.enabled));
		Assert.Equal("0:59",Hud.timer.text);
		Do("wait 61","GameManager CallLevelFailed");
		Assert.True(Shown("LevelFailed"));
	}

	[Fact]
	public void EachCrashHidesAHealthBarAndTheLastEndsTheRide(){
		Play(1,1);
		// Each crash disables the last bar still enabled, starting with the third.
		Do("hit");
		Assert.Equal(new[]{true,true,false},Hud.healthBars.Select(bar=>bar.enabled));
		Assert.False(Shown("BeforeContinue"));
		Do("hit","hit");
		Assert.All(Hud.healthBars,bar=>Assert.False(bar.enabled));
		Assert.Equal("CRASHED",GameManager._instance.failedReason.text);
		Do("wait 2");
		Assert.True(Shown("ContinuePanel"));
	}

	[Fact]
	public void PauseStopsTimeAndSoundAndEveryWayOutRestoresThem(){
		Play(1,1);
		// While paused, the 3 seconds of waiting add no game time, because Engine advances its
		// clock by 0.02 times timeScale. The timer therefore stays at 0:59.
		Do("wait 1","GameManager PauseGame","wait 3");
		Assert.Equal(0,AudioListener.volume);
		Assert.True(Shown("PausePage")&&!Shown("MiniMap"));
		Assert.Equal("0:59",Hud.timer.text);
		Do("GameManager ResumeGame","wait 1");
		Assert.Equal("0:58",Hud.timer.text);
		Assert.Equal(1,AudioListener.volume);
		var first=GameManager._instance;
		// Retry builds a new GameManager, and both Retry and Home leave timeScale and volume back
		// at 1.
		Do("GameManager PauseGame","GameManager Retry","wait 1");
		Assert.True(Engine.scene=="InGame"&&GameManager._instance!=first);
		Assert.Equal(1,Time.timeScale);
		Do("GameManager PauseGame","GameManager Home","wait 1");
		Assert.Equal("Menu",Engine.scene);
		Assert.Equal(1,Time.timeScale);
		Assert.Equal(1,AudioListener.volume);
	}

	[Fact]
	public void MiniMapFollowsTheArrowThatFacesItsTarget(){
		Play(1,1);
		Do("wait 0.2");
		var arrow=Find("Arrow").transform;
		var cam=Find("MiniMapCam").transform;
		// On level 1 the arrow sits at (100,2,0) and Pickup1 at (140,0,60). That makes d
		// (40,-2,60) and a yaw of atan2(40,60), about 33.7 degrees.
		var d=Find("Pickup1").transform.position-arrow.position;
		Assert.Equal(Math.Atan2(d.x,d.z)*180/Math.PI,arrow.eulerAngles.y,3);
		// The camera follows the arrow's x and z, keeps its height of 50 and shares the arrow's
		// yaw.
		Assert.Equal(new Vector3(arrow.position.x,50,arrow.position.z),cam.position);
		Assert.Equal(arrow.eulerAngles.y,cam.eulerAngles.y);
	}

	[Fact]
	public void PopUpsReplayAlikeAndOneRandomPropShows(){
		// Exactly one of the three props is left active.
		Assert.Single(Get<RandomObject>("Props").allObjects,o=>o.activeSelf);
		var panel=Get<PopUpTweens>("Settings").tweenPopUpObjects[0].transform;
		Do("MenuManager ShowSettings","wait 0.2");
		float first=panel.localScale.x;
		Assert.InRange(first,1.01f,1.99f);
		Do("wait 1");
		Assert.Equal(new Vector3(1,1,1),panel.localScale);
		// Showing the page again, even twice in a row, replays the scale-up from the same start,
		// so after 0.2 seconds the panel reaches the same scale as the first time.
		Do("MenuManager ShowMenu","MenuManager ShowSettings","MenuManager ShowMenu","MenuManager ShowSettings","wait 0.2");
		Assert.Equal(first,panel.localScale.x);
	}

	[Fact]
	public void AFinishedLevelCannotAlsoFail(){
		Play(1,1);
		// Once the level is complete, neither the clock running out, three crashes nor
		// CallLevelFailed shows any failure page.
		Do("GameManager CallLevelComplete","wait 61","hit","hit","hit","wait 2","GameManager CallLevelFailed");
		Assert.False(Shown("BeforeContinue")||Shown("ContinuePanel")||Shown("LevelFailed"));
	}
}
