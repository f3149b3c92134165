// Stand-in for Unity 4.6's UI components (UnityEngine.UI: Graphic, Text, Image, GridLayoutGroup): values only, nothing is laid out or drawn.
namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class GridLayoutGroup : MonoBehaviour { }
}
