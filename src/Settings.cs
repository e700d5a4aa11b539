/*
 * Music toggle where music key 0 means on and 1 means off. It sets the volume of the first music
 * track's AudioSource to 1 or 0 and shows the matching button.
 */
using UnityEngine;

public class Settings : MonoBehaviour {
	public GameObject musicOnBtn;
	public GameObject MusicOffBtn;
	void Start(){
		if (GameData.GetMusicKey () == 0) {
						AudioManager._instance.musicArray [0].GetComponent<AudioSource> ().volume = 1;
						musicOnBtn.SetActive (true);
						MusicOffBtn.SetActive (false);
		} else {
			AudioManager._instance.musicArray[0].GetComponent<AudioSource>().volume=0;
			musicOnBtn.SetActive(false);
			MusicOffBtn.SetActive(true);
		}
	}

	public void CheckMusicBtn(){
		if (GameData.GetMusicKey () == 0) {
						GameData.SetMusicKey (1);
						AudioManager._instance.musicArray [0].GetComponent<AudioSource> ().volume = 0;
						musicOnBtn.SetActive (false);
						MusicOffBtn.SetActive (true);
				} else {
						GameData.SetMusicKey (0);
						AudioManager._instance.musicArray [0].GetComponent<AudioSource> ().volume = 1;
						// Muting only sets the volume to zero, so turning music back on restarts
						// track 0 only if it has stopped playing.
						if (!AudioManager._instance.musicArray [0].GetComponent<AudioSource> ().isPlaying) {
								AudioManager._instance.PlayMusic (0);
						}
						musicOnBtn.SetActive (true);
						MusicOffBtn.SetActive (false);
				}
	}
}
