using UnityEngine;

/// <summary>
/// Plays the scene's music and sounds by index; each entry holds an AudioSource.
/// </summary>
public class AudioManager : MonoBehaviour {
	public static AudioManager _instance;
	public GameObject[] musicArray;
	public GameObject[] soundArray;

	void Awake(){
		_instance=this;
	}

	public void PlayMusic(int i){
		musicArray[i].GetComponent<AudioSource>().Play();
	}

	public void PlaySound(int i){
		soundArray[i].GetComponent<AudioSource>().Play();
	}

	public void StopAllMusic(){
		for (int i = 0; i < musicArray.Length; i++) {
			musicArray[i].GetComponent<AudioSource>().Stop();
		}
	}
}
