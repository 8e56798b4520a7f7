// Stand-in for the game engine's UI and event system (UnityEngine.UI, UnityEngine.EventSystems):
// images, texts and buttons hold their state; nothing is drawn. The host selects a button before it
// calls the button's handler, as a click would.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		GameObject selected;

		public static EventSystem current { get; set; }

		public GameObject currentSelectedGameObject => selected;

		public void SetSelectedGameObject(GameObject selected) => this.selected = selected;

		void OnEnable() => current = this;

		void OnDisable()
		{
			if (current == this)
				current = null;
		}
	}
}

// Named by a using in Level4; nothing in it is called.
namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
	}
}
