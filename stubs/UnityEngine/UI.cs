// Stand-in for Unity's UI (UnityEngine.UI Text, Image, Button; Canvas) and EventSystem: own small
// replacement that keeps what the scripts set; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine
{
	public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
		public Font font;
		public int fontSize = 20;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
		public void SetNativeSize()
		{
			if (sprite != null && transform is RectTransform r) r.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		static EventSystem _current;
		public static EventSystem current { get { return _current ?? (_current = new EventSystem()); } }
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
	}
}

// src/ names these only in using lines; a namespace exists only with a type in it.
namespace UnityEngine.Networking { class Unused { } }
namespace UnityEngine.Assertions { class Unused { } }
namespace Firebase.RemoteConfig { class Unused { } }
namespace Facebook.Unity { class Unused { } }
