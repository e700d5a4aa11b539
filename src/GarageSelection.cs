/*
 * Garage screen that cycles through the bike models with wraparound, showing one model and its
 * spec panel at a time. Each car's lock state is a PlayerPrefs string keyed by GameData.car plus
 * its 0-based index, while the saved selected car is 1-based. CheckBuy takes the price out of the
 * saved money and unlocks the car; LoadGame saves the choice and moves to the game through the
 * Loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarageSelection : MonoBehaviour {
	public GameObject[] allBikes;
	public GameObject pricePatch;
	public GameObject playBtn;
	public GameObject unlockAllCarsBtn;
	public Text priceText;
	public Text totalMoneyText;
	public int[] carCosts;
	public GameObject[] carSpecs;
	int carIndx;
	bool canClick;
	void Start () {
		totalMoneyText.text=PlayerPrefs.GetInt(GameData.totalMoney).ToString();
		SetCar ();
		canClick = true;
		print(PlayerPrefs.GetInt(GameData.selectedCar)+"");
		print("car indx "+carIndx);
		print("car indx "+PlayerPrefs.GetInt(GameData.selectedCar));
		// The saved selection is 1-based: a saved 3 gives index 2, and 0 or a missing value clamps
		// to 0.
		carIndx=PlayerPrefs.GetInt (GameData.selectedCar)-1;
		if (carIndx <= 0) {
			carIndx = 0;
		}
		CheckIndx();
		SetCar ();
	}

	void Update () {
	
	}

	/// <summary>
	/// carSpecs must have at least as many entries as allBikes, since both arrays are read with the
	/// same index.
	/// </summary>
	void SetCar(){
		for (int i = 0; i < allBikes.Length; i++) {
			allBikes [i].SetActive (false);
			carSpecs[i].SetActive(false);
		}
		carSpecs[carIndx].SetActive(true);
		allBikes [carIndx].SetActive (true);
		CheckIndx();
	}

	void WaitForNextClick(){
		canClick = true;
	}

	public void OnNext(){
		canClick = false;
		carIndx++;
		if (carIndx >= allBikes.Length) {
			carIndx = 0;
		}
		SetCar ();
	}

	public void OnPrev(){
		canClick = false;
		carIndx--;
		if (carIndx <0) {
			carIndx=allBikes.Length-1;
		}
		SetCar ();
	}

	public void LoadGame(){
	print(carIndx+1);
		PlayerPrefs.SetInt (GameData.selectedCar, carIndx + 1);
		Application.LoadLevel ("Loading");
		Loading.nextlevel="InGame";
	}

	/// <summary>
	/// A locked car shows its price and the unlock-all button and hides play; an unlocked car shows
	/// the reverse.
	/// </summary>
	void CheckIndx(){
		if (PlayerPrefs.GetString (GameData.car + carIndx) == "unlocked") {
			print("this car is unlocked");
			pricePatch.SetActive(false);
			playBtn.SetActive(true);
			unlockAllCarsBtn.SetActive(false);
		} else{
			print("this car is locked***");
			pricePatch.SetActive(true);
			playBtn.SetActive(false);
			unlockAllCarsBtn.SetActive(true);
		}
		priceText.text=carCosts[carIndx].ToString();
	}

	public void CheckBuy(){
		// With 500 money and a price of 300, the car unlocks and money drops to 200. A car that is
		// already unlocked is never charged again.
		if(PlayerPrefs.GetInt(GameData.totalMoney) >= carCosts[carIndx] && PlayerPrefs.GetString(GameData.car+carIndx)!="unlocked"){
			print("can buy this car");
			PlayerPrefs.SetString(GameData.car+carIndx,"unlocked");
			playBtn.SetActive(true);
			unlockAllCarsBtn.SetActive(false);
			pricePatch.SetActive(false);
			PlayerPrefs.SetInt(GameData.totalMoney,PlayerPrefs.GetInt(GameData.totalMoney)-carCosts[carIndx]);
			totalMoneyText.text=PlayerPrefs.GetInt(GameData.totalMoney).ToString();
			GameData.SetSelectedCar (carIndx);
			print("selected car is "+GameData.GetSelectedCar());
		} else{
			print("not enough money");
		}
	}
}
