// Stand-in for Unity's UI (UnityEngine.UI): Text and RawImage as plain components; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public int fontSize = 14;
		public Color color = Color.white;
	}

	public class RawImage : Behaviour
	{
		public Texture texture;
	}
}
