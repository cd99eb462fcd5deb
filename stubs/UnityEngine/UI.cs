// Stand-in for the Unity engine (not Unity's code): UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems and UnityEngine.SceneManagement, with only what the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
				call();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current { get; } = new EventSystem();

		/// <summary>True in the frame of a touch that landed on a UI object.</summary>
		public bool IsPointerOverGameObject() { return Engine.touchOnUI; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	/// <summary>Scenes load at the end of the frame, as the host registered them.</summary>
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
		public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveSceneName }; }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
		public int resizeTextMaxSize = 40;
		public TextGenerator cachedTextGenerator { get { return new TextGenerator(this); } }
	}

	/// <summary>A plain measure of best fit: the size at which the text fills its rect, capped by resizeTextMaxSize.</summary>
	public class TextGenerator
	{
		readonly Text owner;
		internal TextGenerator(Text owner) { this.owner = owner; }

		public int fontSizeUsedForBestFit
		{
			get
			{
				Transform t = owner.transform;
				while (t.parent != null && ((RectTransform)t).sizeDelta.y <= 0)
					t = t.parent;
				Vector2 size = ((RectTransform)t).sizeDelta;
				float width = size.x > 0 ? size.x : Screen.width;
				float height = size.y > 0 ? size.y : Screen.height / 10;
				int fit = (int)Math.Sqrt(width * height / Math.Max(1, owner.text.Length) / 0.6f);
				return Math.Max(1, Math.Min(owner.resizeTextMaxSize, Math.Min(fit, (int)height)));
			}
		}
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		internal override void OnCopied() { onClick = new ButtonClickedEvent(); }
	}

	public class InputField : Selectable
	{
		public string text = "";
	}

	public class Toggle : Selectable
	{
		public bool isOn;
	}

	public class Dropdown : Selectable
	{
		public int value;
	}
}
