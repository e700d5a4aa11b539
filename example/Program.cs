using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the scenes, runs the frames and turns typed lines into button presses
/// and contacts.
/// </summary>
public static class Program {
	static void Main(){
		Scenes.Register();
		Engine.Load("Loading");
		Engine.Run(1);
		for(string line;(line=Console.ReadLine())!=null;){
			Command(line);
		}
	}

	/// <summary>
	/// One typed line: "object Method", "wait seconds", "enter zone", "leave zone", "hit" or "show".
	/// A press or contact is followed by one frame.
	/// </summary>
	public static void Command(string line){
		var words=line.Split(' ',StringSplitOptions.RemoveEmptyEntries);
		if(words.Length==0){
			return;
		}
		if(words[0]=="wait"){
			Engine.Run(float.Parse(words[1],CultureInfo.InvariantCulture));
			return;
		}
		if(words[0]=="show"){
			Console.WriteLine("scene "+Engine.scene);
			Show(null,"  ");
			return;
		}
		bool contact=words[0]=="hit"||words[0]=="enter"||words[0]=="leave";
		var bike=Engine.Objects.FirstOrDefault(o=>o.activeInHierarchy&&o.GetComponent<BikeTriggers>()!=null);
		string name=contact?(words[0]=="hit"?bike?.name:words.ElementAtOrDefault(1)):words[0];
		var target=Engine.Objects.FirstOrDefault(o=>o.activeInHierarchy&&o.name==name);
		if(target==null||contact&&bike==null){
			Console.WriteLine((name??"the bike")+" is not on screen");
			return;
		}
		if(words[0]=="hit"){
			bike.SendMessage("OnCollisionEnter",new Collision());
		} else if(contact){
			bike.SendMessage(words[0]=="enter"?"OnTriggerEnter":"OnTriggerExit",target.GetComponent<Collider>());
		} else if(words.Length>1){
			target.SendMessage(words[1]);
		}
		Engine.Frames(1);
	}

	static string Place(string label,Vector3 value,Vector3 usual){
		return value==usual?"":string.Format(CultureInfo.InvariantCulture,label+" {0:0.#},{1:0.#},{2:0.#}",value.x,value.y,value.z);
	}

	/// <summary>
	/// The active objects under parent, where they stand, each Text's text and each Image's fill.
	/// </summary>
	static void Show(Transform parent,string indent){
		foreach(var o in Engine.Objects.Where(o=>o.activeSelf&&o.transform.parent==parent).ToList()){
			string line=indent+o.name;
			line+=Place(" at",o.transform.localPosition,default(Vector3));
			line+=Place(" turned",o.transform.eulerAngles,default(Vector3));
			line+=Place(" scaled",o.transform.localScale,new Vector3(1,1,1));
			if(o.GetComponent<Text>() is Text text){
				line+=" \""+text.text+"\""+(text.enabled?"":" (off)");
			}
			if(o.GetComponent<Image>() is Image image){
				line+=" fill "+image.fillAmount.ToString("0.##",CultureInfo.InvariantCulture)+(image.enabled?"":" (off)");
			}
			Console.WriteLine(line);
			Show(o.transform,indent+"  ");
		}
	}
}
