/*
 * Names the PlayerPrefs keys and reads and writes the selected level, the selected car and the
 * music setting as ints. As with PlayerPrefs, a key that was never set reads 0.
 */
using UnityEngine;

/// <summary>
/// Save keys and the saved selections; level and car are 1-based, music 0 is on and 1 is off.
/// </summary>
public static class GameData {
	public static string totalMoney="totalMoney";
	public static string selectedCar="selectedCar";
	public static string selectedLevel="selectedLevel";
	/// <summary>
	/// This key and level are also used as prefixes: car+0 gives the key "car0" and level+2 gives
	/// "level2".
	/// </summary>
	public static string car="car";
	public static string level="level";
	public static string levelscore="levelscore";
	public static string totalScore="totalScore";
	public static string totalUnlockedLevels="totalUnlockedLevels";
	/// <summary>
	/// Private, so the music setting is reached only through GetMusicKey and SetMusicKey.
	/// </summary>
	static string musicKey="musicKey";

	public static int GetSelectedLevel(){
		return PlayerPrefs.GetInt(selectedLevel);
	}

	public static void SetSelectedLevel(int value){
		PlayerPrefs.SetInt(selectedLevel,value);
	}

	public static int GetSelectedCar(){
		return PlayerPrefs.GetInt(selectedCar);
	}

	public static void SetSelectedCar(int value){
		PlayerPrefs.SetInt(selectedCar,value);
	}

	public static int GetMusicKey(){
		return PlayerPrefs.GetInt(musicKey);
	}

	public static void SetMusicKey(int value){
		PlayerPrefs.SetInt(musicKey,value);
	}
}
