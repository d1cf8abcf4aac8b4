// Stand-in for Unity UI (uGUI): components that hold their values (Text.text, Image.sprite and
// fillAmount, Selectable.interactable, Slider.value, InputField.text).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class VertexHelper
	{
		public void Clear() { }
	}

	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public RectTransform rectTransform
		{
			get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); }
		}
		protected virtual void OnPopulateMesh(VertexHelper vh) { }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
		/// <summary>No font here: a character is taken as half the font size wide.</summary>
		public float preferredWidth { get { return (text ?? "").Length * fontSize * 0.5f; } }
	}

	public class Selectable : UIBehaviour
	{
		public Graphic targetGraphic;
		public bool interactable = true;
		public Image image
		{
			get
			{
				// Unity's image only casts targetGraphic and gives null when it is unset; this
				// stub finds or adds an Image instead.
				if (targetGraphic == null) targetGraphic = GetComponent<Image>() ?? gameObject.AddComponent<Image>();
				return targetGraphic as Image;
			}
		}
	}

	public class Button : Selectable { }

	public class Slider : Selectable
	{
		public float minValue, maxValue = 1f;
		float _value;
		public float value
		{
			get { return _value; }
			// No change event is sent when the value moves.
			set { _value = Math.Max(minValue, Math.Min(maxValue, value)); }
		}
	}

	public class InputField : Selectable
	{
		public string text = "";
	}
}
