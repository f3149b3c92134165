// Stand-in for Unity 4.6's UI components (UnityEngine.UI: Graphic, Text, Image, GridLayoutGroup, Button) and UnityEngine.Events.UnityEvent:
// values only, nothing is laid out or drawn; a tap on a Button's object (Input) invokes its onClick, as the event system does.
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

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	/// <summary>The calls a scene binds to an event (persistent calls) and those added in code, invoked in order.</summary>
	public class UnityEvent
	{
		readonly System.Collections.Generic.List<UnityAction> calls = new System.Collections.Generic.List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
	}
}
