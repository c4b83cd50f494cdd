// Stand-in for the game engine's UI components and pointer events: state and handlers only, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		float fill = 1f;
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0f, 1f); }
	}

	public class Slider : Behaviour
	{
		float current;
		public readonly SliderEvent onValueChanged = new SliderEvent();
		/// <summary>
		/// In this stub, setting the value fires the listeners every time and clamps nothing,
		/// unlike Unity, which clamps to the slider's range and fires only on a change.
		/// </summary>
		public float value { get => current; set { current = value; onValueChanged.Invoke(value); } }
		public class SliderEvent
		{
			readonly List<Action<float>> calls = new List<Action<float>>();
			public void AddListener(Action<float> call) { calls.Add(call); }
			public void Invoke(float value) { foreach (Action<float> call in calls) Engine.Call(() => call(value)); }
		}
	}

	public class Button : Behaviour
	{
		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();
		public class ButtonClickedEvent
		{
			readonly List<Action> calls = new List<Action>();
			public void AddListener(Action call) { calls.Add(call); }
			public void Invoke() { foreach (Action call in calls) Engine.Call(call); }
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
