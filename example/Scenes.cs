/*
 * Builds each scene out of named GameObjects and fills in the fields the game scripts read.
 * Register hands the three builders to Engine, which runs one inside Load. While a builder runs,
 * Engine.building is set, so SetActive and AddComponent only record state, and every Awake and
 * OnEnable waits until the builder returns. Obj, Add, Objs and Many make the objects, parented and
 * tagged. The scene builders chain these helpers, with Audio used by two scenes, Page by the menu
 * and Level and Zones by the game.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The three scenes as the Unity scene files lay them out, in code; art, sound and meshes are empty
/// placeholder objects.
/// </summary>
public static class Scenes {
	public static void Register(){
		Engine.Register("Loading",LoadingScene);
		Engine.Register("Menu",MenuScene);
		Engine.Register("InGame",InGameScene);
	}

	/// <summary>
	/// A new GameObject adds itself to Engine.Objects at the world origin. Because the parent
	/// setter keeps world position, a child of a parent at the origin keeps a zero local position.
	/// The parent test uses Object's bool conversion, so a null parent leaves the object at the
	/// root.
	/// </summary>
	static GameObject Obj(string name,GameObject parent=null,bool active=true,string tag="Untagged"){
		var o=new GameObject(name){tag=tag};
		if(parent){
			o.transform.parent=parent.transform;
		}
		// Runs after parenting, and while Engine.building is set it only records activeSelf. Awake
		// and OnEnable follow when Load activates the roots.
		o.SetActive(active);
		return o;
	}

	static T Add<T>(string name,GameObject parent=null,bool active=true,string tag="Untagged") where T : Component,new(){
		return Obj(name,parent,active,tag).AddComponent<T>();
	}

	/// <summary>
	/// count objects named name1, name2 and on.
	/// </summary>
	static GameObject[] Objs(string name,GameObject parent,int count,bool active=true){
		return Enumerable.Range(1,count).Select(i=>Obj(name+i,parent,active)).ToArray();
	}

	static GameObject[] Many<T>(string name,GameObject parent,int count,bool active=true) where T : Component,new(){
		// Returns the GameObjects rather than the components, because the fields they fill are
		// GameObject arrays.
		return Objs(name,parent,count,active).Select(o=>o.AddComponent<T>().gameObject).ToArray();
	}

	/// <summary>
	/// Every scene that plays sound also gets an AdManager here. Only the music count varies: 1
	/// track in the menu, 4 in game. There is always one sound source.
	/// </summary>
	static AudioManager Audio(int music){
		Add<AdManager>("AdManager");
		var audio=Add<AudioManager>("AudioManager");
		audio.musicArray=Many<AudioSource>("Music",audio.gameObject,music);
		audio.soundArray=Many<AudioSource>("Sound",audio.gameObject,1);
		return audio;
	}

	static GameObject Page(string name,GameObject canvas){
		// Each page starts inactive, so a page shows only once something activates it. Its Panel
		// and Buttons children are the objects PopUpTweens scales.
		var tweens=Add<PopUpTweens>(name,canvas,false);
		tweens.popUpScaleTime=0.5f;
		tweens.buttonScaleTime=0.3f;
		tweens.tweenPopUpObjects=new[]{Obj("Panel",tweens.gameObject)};
		tweens.tweenButtonObjects=new[]{Obj("Buttons",tweens.gameObject)};
		return tweens.gameObject;
	}

	static void LoadingScene(){
		Add<AdManager>("AdManager");
		var loading=Add<Loading>("Loading");
		loading.fillBar=Add<Image>("FillBar",loading.gameObject);
		// Set to 0 because an Image fill starts at 1.
		loading.fillBar.fillAmount=0;
		loading.progressTxt=Add<Text>("Progress",loading.gameObject);
	}

	static void MenuScene(){
		var menu=Add<MenuManager>("MenuManager");
		menu.audioObject=Audio(1);
		menu.mainCamera=Obj("MainCamera");
		menu.menuCamPos=Obj("MenuCamPos").transform;
		menu.menuCamPos.position=new Vector3(0,2,-10);
		menu.garageCamPos=Obj("GarageCamPos").transform;
		menu.garageCamPos.position=new Vector3(40,2,-6);
		menu.garageCamPos.rotation=Quaternion.Euler(10,90,0);
		menu.menuSet=Obj("MenuSet");
		var props=Add<RandomObject>("Props",menu.menuSet);
		props.enableRandom=true;
		props.allObjects=Objs("Prop",props.gameObject,3);
		menu.allBikesObj=Obj("GarageBikes",null,false);
		var canvas=Obj("Canvas");
		// The other lines reach pages by position: 1 is Settings, 3 is LevelSelection and 4 is
		// GarageSelection.
		menu.allPages=new[]{"MainMenu","Settings","Store","LevelSelection","GarageSelection"}.Select(name=>Page(name,canvas)).ToArray();

		var settings=menu.allPages[1].AddComponent<Settings>();
		settings.musicOnBtn=Obj("MusicOn",menu.allPages[1]);
		settings.MusicOffBtn=Obj("MusicOff",menu.allPages[1]);

		var levels=menu.allPages[3].AddComponent<LevelSelection>();
		// Equals the tile spacing at 177: tiles 1, 2 and 3 sit at x 0, 432 and 864.
		levels.distance=432;
		levels.levelSelectionObj=Add<LevelSelectionContentPos>("Content",menu.allPages[3]).gameObject;
		levels.levelSelectionIcons=Many<LoadCurrentLevel>("Level",levels.levelSelectionObj,3);
		for(int i=0;i<3;i++){
			var tile=levels.levelSelectionIcons[i].GetComponent<LoadCurrentLevel>();
			// Levels are numbered from 1, as GameData stores them.
			tile.currentLevel=i+1;
			tile.lockImg=Add<Image>("Lock",tile.gameObject).gameObject;
			tile.lvlNumTxt=Add<Text>("Number",tile.gameObject);
			tile.transform.localPosition=new Vector3(432*i,0,0);
		}

		var page=menu.allPages[4];
		var garage=page.AddComponent<GarageSelection>();
		// The bikes sit under GarageBikes, which was built inactive, so no bike shows until
		// GarageBikes is activated.
		garage.allBikes=Objs("Bike",menu.allBikesObj,3);
		garage.carSpecs=Objs("Specs",page,3);
		garage.pricePatch=Obj("PricePatch",page);
		garage.priceText=Add<Text>("Price",garage.pricePatch);
		garage.playBtn=Obj("Play",page);
		garage.unlockAllCarsBtn=Obj("UnlockAll",page);
		garage.totalMoneyText=Add<Text>("Money",page);
		// One cost per bike, in the same order as allBikes; the first bike is free.
		garage.carCosts=new[]{0,500,1000};
	}

	static GameObject Level(int number){
		var level=Add<LevelManager>("Level"+number,null,false);
		level.themeSets=new[]{Obj("Theme",level.gameObject,false)};
		level.bikePos=Obj("SpawnPoint",level.gameObject);
		// Each level's spawn lies 100 units further along x, so level 2 spawns at (200,0,0),
		// facing 90 degrees about y.
		level.bikePos.transform.position=new Vector3(100*number,0,0);
		level.bikePos.transform.rotation=Quaternion.Euler(0,90,0);
		level.levelTime=60;
		level.levelTarget=2;
		level.allPickupTargets=Zones("Pickup",level,60);
		level.allDeliveryTargets=Zones("Delivery",level,-60);
		// Only Pickup1 starts active; the other zones wait for the level's scripts to show them.
		level.allPickupTargets[0].SetActive(true);
		return level.gameObject;
	}

	/// <summary>
	/// Makes two zones whose tag is the prefix itself, which BikeTriggers compares against. For
	/// level 1, Pickup1 lands at spawn (100,0,0) plus (40,0,60), which is (140,0,60), and Delivery2
	/// lands at (180,0,-60). The position is set after parenting, through the world setter.
	/// </summary>
	static GameObject[] Zones(string tag,LevelManager level,float z){
		return Enumerable.Range(1,2).Select(i=>{
			var zone=Add<Collider>(tag+i,level.gameObject,false,tag).gameObject;
			zone.transform.position=level.bikePos.transform.position+new Vector3(40*i,0,z);
			return zone;
		}).ToArray();
	}

	static void InGameScene(){
		var game=Add<GameManager>("GameManager");
		game.audioManager=Audio(4);
		Add<Timer>("Timer");
		game.playerHealth=3;
		game.skyBoxes=new[]{new Material(),new Material()};
		var hud=Add<HUD>("HUD");
		game.hud=hud.gameObject;
		hud.hotnessBar=Add<Image>("Hotness",game.hud);
		hud.pickUpObj=Obj("PickupBar",game.hud,false);
		hud.pickupFill=Add<Image>("Fill",hud.pickUpObj);
		hud.deliveryObj=Obj("DeliveryBar",game.hud,false);
		hud.deliveryFill=Add<Image>("Fill",hud.deliveryObj);
		hud.healthBars=Many<Image>("Health",game.hud,3).Select(o=>o.GetComponent<Image>()).ToArray();
		hud.deliveryCount=Add<Text>("Deliveries",game.hud);
		hud.timer=Add<Text>("Time",game.hud);
		// The method group passes 1, 2 and 3 as the level numbers.
		game.allLevels=Enumerable.Range(1,3).Select(Level).ToArray();
		// The bikes are root objects and start inactive.
		game.allBikes=Many<BikeTriggers>("Bike",null,3,false);
		foreach(var bike in game.allBikes){
			// The arrow rides 2 units above its bike and carries the PlayerArrow tag.
			Add<PlayerArrowLookAt>("Arrow",bike,true,"PlayerArrow").transform.localPosition=new Vector3(0,2,0);
		}
		var complete=Add<LevelComplete>("LevelComplete",null,false);
		complete.lvlScoreTxt=Add<Text>("LevelScore",complete.gameObject);
		complete.totalScoreTxt=Add<Text>("TotalScore",complete.gameObject);
		complete.coinsTxt=Add<Text>("Coins",complete.gameObject);
		complete.deliveriesTxt=Add<Text>("Deliveries",complete.gameObject);
		game.levelCompletePage=complete.gameObject;
		game.levelFailedPage=Add<LevelFailed>("LevelFailed",null,false).gameObject;
		game.gameContinuePanel=Obj("ContinuePanel",null,false);
		game.countDownTxt=Add<Text>("CountDown",game.gameContinuePanel);
		game.beforeContinuePanel=Obj("BeforeContinue",null,false);
		game.failedReason=Add<Text>("Reason",game.beforeContinuePanel);
		game.pausePage=Obj("PausePage",null,false);
		game.tutorialPhoneCall=Obj("PhoneCall",null,false);
		game.tutorialPickUp=Obj("PickupTutorial",null,false);
		game.helpImage=Obj("HelpImage",null,false);
		game.deliveryParticle=Obj("DeliveryParticle",null,false);
		game.miniMapObj=Obj("MiniMap");
		// The minimap camera sits 50 units up and is turned 90 degrees about x, looking straight
		// down.
		var miniMapCam=Add<MiniMapCam>("MiniMapCam",game.miniMapObj);
		miniMapCam.transform.position=new Vector3(0,50,0);
		miniMapCam.transform.rotation=Quaternion.Euler(90,0,0);
	}
}
