/*
 * Builds bare Unity UI objects in code. Node makes a named GameObject and can parent it, and each
 * other factory adds one UI component to a fresh node. Each factory then sets the component's
 * starting value or attaches the given listener before returning the component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Play
{
	/// <summary>
	/// Makes the placeholder UI objects that a Unity scene would hold: canvases, texts, images,
	/// buttons, scrollbars and input fields, each on its own named GameObject.
	/// </summary>
	public static class Ui
	{
		public static GameObject Node(string name, Transform parent = null)
		{
			GameObject go = new GameObject(name);
			// The false flag keeps the node's local position, rotation and scale instead of its
			// world ones.
			if (parent != null)
				go.transform.SetParent(parent, false);
			return go;
		}

		public static GameObject Canvas(string name, Transform parent = null, bool active = true)
		{
			GameObject go = Node(name, parent);
			go.AddComponent<Canvas>();
			// Only the canvas's own active flag is set, after the component is added.
			go.SetActive(active);
			return go;
		}

		public static Text Text(Transform parent, string name, string text = "")
		{
			Text t = Node(name, parent).AddComponent<Text>();
			t.text = text;
			return t;
		}

		public static Image Image(Transform parent, string name, float fill = 1f)
		{
			Image i = Node(name, parent).AddComponent<Image>();
			i.fillAmount = fill;
			return i;
		}

		public static Button Button(Transform parent, string name, UnityAction onClick)
		{
			Button b = Node(name, parent).AddComponent<Button>();
			b.onClick.AddListener(onClick);
			return b;
		}

		public static Scrollbar Scrollbar(Transform parent, string name, UnityAction<float> onChange = null)
		{
			Scrollbar s = Node(name, parent).AddComponent<Scrollbar>();
			// Without a callback, the scrollbar gets no listener.
			if (onChange != null)
				s.onValueChanged.AddListener(onChange);
			return s;
		}

		public static InputField Input(Transform parent, string name, UnityAction<string> onEndEdit)
		{
			InputField f = Node(name, parent).AddComponent<InputField>();
			f.onEndEdit.AddListener(onEndEdit);
			return f;
		}
	}
}
