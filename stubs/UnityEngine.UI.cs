// Stand-in for Unity's UI (UnityEngine.UI), its events (UnityEngine.Events) and event system
// (UnityEngine.EventSystems): plain values, no drawing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);

		public void Invoke()
		{
			foreach (UnityAction call in calls.ToArray())
				call();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { }
}

namespace UnityEngine.UI
{
	// The alpha moves from where it is to the target over the duration.
	public class CanvasRenderer
	{
		float from = 1, to = 1, duration;
		double start;
		bool realTime;

		double clock => realTime ? Host.realTime : Host.now;

		public float GetAlpha() => duration <= 0 || clock - start >= duration ? to : from + (to - from) * (float)((clock - start) / duration);

		internal void Fade(float alpha, float seconds, bool ignoreTimeScale)
		{
			from = GetAlpha();
			to = alpha;
			duration = seconds;
			realTime = ignoreTimeScale;
			start = clock;
		}
	}

	public class Graphic : Behaviour
	{
		[NonSerialized] public readonly CanvasRenderer canvasRenderer = new CanvasRenderer();
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.Fade(alpha, duration, ignoreTimeScale);
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic { }

	public class Slider : Behaviour
	{
		/// <summary>
		/// Any value is kept as set in this stub, unlike Unity's Slider, which clamps it between
		/// minValue and maxValue.
		/// </summary>
		public float value;
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		[NonSerialized] public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}
