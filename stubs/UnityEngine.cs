// Stand-in for the Unity engine: only the members these scripts call, run in-process frame by frame.
// Host side, for the start and the tests: Engine.Register(scene, builder) names the code that builds
// a scene; Engine.Load(scene) builds it at once; Engine.Frames(n) and Engine.Run(seconds) run the
// game; Engine.Objects is the scene's objects and Engine.scene its name. While a builder runs, no
// Awake or OnEnable is called; they follow when it returns, as when Unity loads a scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static string scene;
		public static List<GameObject> Objects=new List<GameObject>();
		static Dictionary<string,Action> builders=new Dictionary<string,Action>();
		internal static bool building;
		internal static double time;
		internal static string next;
		internal static AsyncOperation loading;
		internal static List<(MonoBehaviour b,string m,double due,float rate)> invokes=new List<(MonoBehaviour,string,double,float)>();

		public static void Register(string name,Action builder){
			builders[name]=builder;
		}

		/// <summary>
		/// Destroys the scene's objects and builds the one registered under name in their place.
		/// </summary>
		public static void Load(string name){
			foreach(var o in Objects){
				o.destroyed=true;
				o.components.ForEach(c=>c.destroyed=true);
			}
			Objects.Clear();
			invokes.Clear();
			loading=null;
			next=null;
			scene=name;
			building=true;
			builders[name]();
			building=false;
			foreach(var o in Objects.Where(o=>o.transform.parent==null).ToList()){
				o.Activate(true);
			}
		}

		public static void Run(float seconds){
			Frames((int)Math.Round(seconds/0.02f));
		}

		/// <summary>
		/// A frame: pending Starts, FixedUpdate, Update, the Invokes come due, then a scene switch.
		/// </summary>
		public static void Frames(int count){
			for(int i=0;i<count;i++){
				List<MonoBehaviour> starting;
				while((starting=Running().Where(b=>!b.started).ToList()).Count>0){
					foreach(var b in starting.Where(b=>b.isActiveAndEnabled)){
						b.started=true;
						b.Call("Start");
					}
				}
				Time.deltaTime=0.02f*Time.timeScale;
				if(Time.timeScale>0){
					Each("FixedUpdate");
				}
				Each("Update");
				time+=0.02*Time.timeScale;
				for(var due=Due();due.b!=null;due=Due()){
					invokes.Remove(due);
					if(due.rate>0){
						invokes.Add((due.b,due.m,due.due+due.rate,due.rate));
					}
					due.b.Call(due.m);
				}
				if(loading!=null){
					if(loading.progress>=0.9f){
						next=loading.scene;
					}
					loading.progress=Math.Min(0.9f,loading.progress+0.3f);
				}
				if(next!=null){
					Load(next);
				}
			}
		}

		static (MonoBehaviour b,string m,double due,float rate) Due(){
			return invokes.Where(v=>v.due<=time+1e-6).OrderBy(v=>v.due).FirstOrDefault();
		}

		static List<MonoBehaviour> Running(){
			return Objects.SelectMany(o=>o.components).OfType<MonoBehaviour>().Where(b=>b.isActiveAndEnabled).ToList();
		}

		static void Each(string method){
			foreach(var b in Running().Where(b=>b.started&&b.isActiveAndEnabled)){
				b.Call(method);
			}
		}
	}

	public class Object {
		internal bool destroyed;

		public static implicit operator bool(Object o){
			return o!=null&&!o.destroyed;
		}

		/// <summary>
		/// A copy of the GameObject, active, placed at position and rotation.
		/// </summary>
		public static Object Instantiate(Object original,Vector3 position,Quaternion rotation){
			// Makes only a bare object carrying the name plus "(Clone)" and the tag, and original
			// must be a GameObject. Unity's Instantiate copies the whole object, with its
			// components and children.
			var copy=new GameObject(((GameObject)original).name+"(Clone)"){tag=((GameObject)original).tag};
			copy.transform.position=position;
			copy.transform.rotation=rotation;
			return copy;
		}

		public static Object FindObjectOfType(Type type){
			return Engine.Objects.Where(o=>o.activeInHierarchy).SelectMany(o=>o.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object {
		public string name;
		public string tag="Untagged";
		public bool activeSelf=true;
		public Transform transform;
		internal List<Component> components=new List<Component>();

		public GameObject(string name){
			this.name=name;
			transform=new Transform{gameObject=this};
			Engine.Objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf&&(transform.parent==null||transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value){
			if(activeSelf==value){
				return;
			}
			bool live=!Engine.building&&(transform.parent==null||transform.parent.gameObject.activeInHierarchy);
			if(live&&!value){
				Activate(false);
			}
			activeSelf=value;
			if(live&&value){
				Activate(true);
			}
		}

		/// <summary>
		/// Entering the hierarchy gives Awake once, then OnEnable; leaving it gives OnDisable.
		/// </summary>
		internal void Activate(bool on){
			if(!activeSelf){
				return;
			}
			foreach(var b in components.OfType<MonoBehaviour>().ToList()){
				if(on&&!b.awoken){
					b.awoken=true;
					b.Call("Awake");
				}
				if(b.enabled){
					b.Call(on?"OnEnable":"OnDisable");
				}
			}
			foreach(var child in Engine.Objects.Where(o=>o.transform.parent==transform).ToList()){
				child.Activate(on);
			}
		}

		public T AddComponent<T>() where T : Component,new(){
			var c=new T{gameObject=this};
			components.Add(c);
			if(!Engine.building&&activeInHierarchy&&c is MonoBehaviour b){
				b.awoken=true;
				b.Call("Awake");
				b.Call("OnEnable");
			}
			return c;
		}

		public T GetComponent<T>() where T : class{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : class{
			return GetComponent<T>()??Engine.Objects.Where(o=>o.transform.parent==transform).Select(o=>o.GetComponentInChildren<T>()).FirstOrDefault(c=>c!=null);
		}

		/// <summary>
		/// A tag that matches nothing gives null here, even if it was never defined. Unity throws
		/// for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag){
			return Engine.Objects.FirstOrDefault(o=>o.tag==tag&&o.activeInHierarchy);
		}

		/// <summary>
		/// Calls method, private ones too, on each component that has it.
		/// </summary>
		public void SendMessage(string method,object value=null){
			if(components.ToList().Count(c=>c.Call(method,value))==0){
				MonoBehaviour.print("SendMessage "+method+" has no receiver!");
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		internal bool Call(string method,object value=null){
			var m=GetType().GetMethod(method,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
			m?.Invoke(this,BindingFlags.DoNotWrapExceptions,null,m.GetParameters().Length>0?new[]{value}:null,null);
			return m!=null;
		}
	}

	public class Behaviour : Component {
		bool on=true;

		public bool enabled {
			get { return on; }
			set {
				if(on!=value&&!Engine.building&&gameObject.activeInHierarchy){
					Call(value?"OnEnable":"OnDisable");
				}
				on=value;
			}
		}

		public bool isActiveAndEnabled => on&&!destroyed&&gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken,started;

		public void Invoke(string method,float delay){
			InvokeRepeating(method,delay,0);
		}

		public void InvokeRepeating(string method,float delay,float rate){
			Engine.invokes.Add((this,method,Engine.time+delay,rate));
		}

		public void CancelInvoke(){
			Engine.invokes.RemoveAll(v=>v.b==this);
		}

		public static void print(object message){
			Console.WriteLine(message);
		}
	}

	public class Transform : Component {
		Transform p;
		public Vector3 localPosition;
		public Vector3 localScale=new Vector3(1,1,1);
		/// <summary>
		/// A single rotation that is never combined with the parent's. In Unity, rotation is the
		/// world rotation, built from localRotation and every parent's.
		/// </summary>
		public Quaternion rotation;

		/// <summary>
		/// Setting the parent keeps the world position; parents carry position only.
		/// </summary>
		public Transform parent {
			get { return p; }
			set { var world=position; p=value; position=world; }
		}

		public Vector3 position {
			get { return p==null?localPosition:p.position+localPosition; }
			set { localPosition=p==null?value:value-p.position; }
		}

		public Vector3 eulerAngles => rotation.eulerAngles;

		public void LookAt(Transform target){
			var d=target.position-position;
			rotation=Quaternion.Euler((float)(-Math.Atan2(d.y,Math.Sqrt(d.x*d.x+d.z*d.z))*180/Math.PI),(float)(Math.Atan2(d.x,d.z)*180/Math.PI),0);
		}
	}

	public record struct Vector3(float x,float y,float z) {
		public static Vector3 operator +(Vector3 a,Vector3 b) => new Vector3(a.x+b.x,a.y+b.y,a.z+b.z);
		public static Vector3 operator -(Vector3 a,Vector3 b) => new Vector3(a.x-b.x,a.y-b.y,a.z-b.z);
	}

	/// <summary>
	/// A rotation held as its Euler angles.
	/// </summary>
	public record struct Quaternion(Vector3 eulerAngles) {
		/// <summary>
		/// Keeps the angles exactly as given, so Euler(0,-30,0).eulerAngles.y stays -30. Unity
		/// reads eulerAngles back in the 0 to 360 range, here as 330.
		/// </summary>
		public static Quaternion Euler(float x,float y,float z) => new Quaternion(new Vector3(x,y,z));
	}

	public record struct Color(float r,float g,float b,float a) {
		public static Color red => new Color(1,0,0,1);
		public static Color white => new Color(1,1,1,1);
	}

	public class Material : Object {}
	public class Collider : Component {}
	public class Collision {}
	public class HideInInspector : Attribute {}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header){}
	}

	public class AudioSource : Behaviour {
		public float volume=1;
		public bool isPlaying;

		public void Play(){
			isPlaying=true;
		}

		public void Stop(){
			isPlaying=false;
		}
	}

	public class AsyncOperation {
		internal string scene;
		public float progress;
	}

	public static class Application {
		/// <summary>
		/// The switch happens at the end of the current frame.
		/// </summary>
		public static void LoadLevel(string name){
			Engine.next=name;
		}

		/// <summary>
		/// Progress rises to 0.9 over a few frames, then the scene switches.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name){
			return Engine.loading=new AsyncOperation{scene=name};
		}
	}

	/// <summary>
	/// Saved values, held in memory.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string,object> saved=new Dictionary<string,object>();

		public static int GetInt(string key,int defaultValue=0){
			return saved.TryGetValue(key,out var v)&&v is int i?i:defaultValue;
		}

		public static void SetInt(string key,int value){
			saved[key]=value;
		}

		public static string GetString(string key,string defaultValue=""){
			return saved.TryGetValue(key,out var v)&&v is string s?s:defaultValue;
		}

		public static void SetString(string key,string value){
			saved[key]=value;
		}

		public static void DeleteAll(){
			saved.Clear();
		}
	}

	public static class Random {
		static System.Random random=new System.Random();

		public static int Range(int min,int max){
			return random.Next(min,max);
		}
	}

	public static class Mathf {
		public static float Clamp(float value,float min,float max){
			return Math.Clamp(value,min,max);
		}

		public static float Round(float f){
			return (float)Math.Round(f);
		}

		public static int Max(int a,int b){
			return Math.Max(a,b);
		}
	}

	public static class Time {
		public static float timeScale=1;
		public static float deltaTime;
	}

	public static class AudioListener {
		public static float volume=1;
	}

	public static class RenderSettings {
		public static Material skybox;
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep=-1;
	}
}
