// Stand-in for the ad, leaderboard and store service: each request is printed; the store always
// answers unpaid, so nothing is bought or unlocked.
using System;
using UnityEngine;

public class AdManager : MonoBehaviour {
	public static AdManager instance;
	public enum PageType { Menu, LvlSelection, InGame, LC, LF }

	void Awake(){
		instance=this;
	}

	public void RunActions(PageType page,int level,int score){
		print("ads: "+page+" page, level "+level+", score "+score);
	}

	public void ShowMoreGames(){
		print("ads: more games");
	}

	public void ShowLeaderBoards(){
		print("ads: leaderboards");
	}

	public void ShowAchievements(){
		print("ads: achievements");
	}

	public void BuyItem(int item,bool consumable,Action<bool> bought){
		print("store: item "+item+" not bought");
		if(bought!=null){
			bought(false);
		}
	}
}
