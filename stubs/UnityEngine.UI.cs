// Stand-in for Unity's UI: the Image and Text fields these scripts write; nothing is drawn.
namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Color color=Color.white;
		public float fillAmount=1;
	}

	public class Text : Behaviour {
		public string text="";
	}
}
