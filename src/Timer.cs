using UnityEngine;

/// <summary>
/// Level clock: once a second of game time runs GameManager's StartTime and shows the time left as
/// m:ss; it stops at 0 until StartTimeAgain.
/// </summary>
public class Timer : MonoBehaviour {
	public static Timer _Instance;

	void Awake(){
		_Instance=this;
	}

	void Start(){
		StartTimeAgain();
	}

	public void StartTimeAgain(){
		CancelInvoke();
		InvokeRepeating("Tick",1f,1f);
	}

	void Tick(){
		GameManager._instance.gameObject.SendMessage("StartTime");
		LevelManager levelManager=GameManager._instance.levelManager;
		levelManager.levelMinutes=(int)levelManager.levelTime/60;
		levelManager.levelSeconds=(int)levelManager.levelTime%60;
		GameManager._instance.hudRef.timer.text=levelManager.levelMinutes+":"+levelManager.levelSeconds.ToString("00");
		if(levelManager.levelTime<=0){
			CancelInvoke();
		}
	}
}
