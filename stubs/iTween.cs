// Small working replacement of the iTween library (ScaleFrom and Hash) on the engine stand-in's frames,
// and the DG.Tweening namespace that two scripts import and never call.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening {}

public class iTween : MonoBehaviour {
	public enum EaseType { easeOutElastic, easeOutExpo }
	Vector3 from,to;
	float delay,time,elapsed;

	public static Hashtable Hash(params object[] args){
		var hash=new Hashtable();
		for(int i=0;i+1<args.Length;i+=2){
			hash[args[i]]=args[i+1];
		}
		return hash;
	}

	/// <summary>
	/// Sets the scale to the given x and y at once, then after "delay" seconds of game time brings it
	/// back to the object's own scale over "time" seconds, on a plain curve.
	/// </summary>
	public static void ScaleFrom(GameObject target,Hashtable args){
		var tween=target.GetComponent<iTween>();
		if(tween==null){
			tween=target.AddComponent<iTween>();
			tween.to=target.transform.localScale;
		}
		tween.from=new Vector3(Convert.ToSingle(args["x"]),Convert.ToSingle(args["y"]),tween.to.z);
		tween.delay=Convert.ToSingle(args["delay"]);
		tween.time=Convert.ToSingle(args["time"]);
		tween.elapsed=0;
		tween.enabled=true;
		target.transform.localScale=tween.from;
	}

	void Update(){
		elapsed+=Time.deltaTime;
		float t=time>0?Math.Clamp((elapsed-delay)/time,0,1):elapsed>=delay?1:0;
		transform.localScale=from+new Vector3((to.x-from.x)*t,(to.y-from.y)*t,0);
		if(t>=1){
			enabled=false;
		}
	}
}
