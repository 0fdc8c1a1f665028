// Stand-in for the engine (UnityEngine.UI, UnityEngine.Events): UI widgets keep their values; a button's onClick is a real event.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> m_calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { m_calls.Add(call); }
		public void RemoveListener(UnityAction call) { m_calls.Remove(call); }
		public void RemoveAllListeners() { m_calls.Clear(); }

		public void Invoke()
		{
			foreach (UnityAction call in m_calls.ToArray())
			{
				call();
			}
		}
	}
}

namespace UnityEngine
{
	[Serializable]
	public class RectOffset
	{
		public int left;
		public int right;
		public int top;
		public int bottom;
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Image : Graphic
	{
		public enum Type
		{
			Simple = 0,
			Sliced = 1,
			Tiled = 2,
			Filled = 3,
		}

		public Sprite sprite;
		public Sprite overrideSprite;
		public Type type;
		public float fillAmount = 1f;

		/// <summary>Sizes the rect to the sprite; sprites are blank placeholders here, so the size stays.</summary>
		public void SetNativeSize()
		{
		}
	}

	public class RawImage : Graphic
	{
		public Texture texture;
		public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
	}

	public class HorizontalLayoutGroup : MonoBehaviour
	{
		public float spacing;
		public RectOffset padding = new RectOffset();
	}
}
