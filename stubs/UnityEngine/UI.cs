// Stand-in for the Unity engine: UnityEngine.UI (Image, Text, Button) and UnityEngine.Events. UI
// objects keep their state; the host presses a Button by invoking its onClick.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public partial class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener (UnityAction call) { listeners.Add(call); }
		public void RemoveListener (UnityAction call) { listeners.Remove(call); }
		public void RemoveAllListeners () { listeners.Clear(); }
		public void Invoke () {
			foreach (UnityAction call in listeners.ToArray()) {
				call();
			}
		}
	}
}

namespace UnityEngine.UI
{
	public partial class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public partial class Image : Graphic
	{
		public Sprite sprite;
	}

	public partial class Text : Graphic
	{
		public string text = string.Empty;
		public int fontSize = 14;
	}

	public partial class Button : Behaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent
		{
		}

		/// <summary>Runtime listeners only; a clone starts with none, as in Unity.</summary>
		[NonSerialized] public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public bool interactable = true;
		Image targetImage;

		public Image image {
			get { return targetImage != null ? targetImage : GetComponent<Image>(); }
			set { targetImage = value; }
		}
	}
}
