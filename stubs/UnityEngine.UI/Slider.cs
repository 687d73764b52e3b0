// Stand-in for UnityEngine.UI.Slider and Scrollbar: a slider's value kept within 0..1 (the default range, which no script
// changes), onValueChanged on change, and left/right moves that step it.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		[SerializeField] float m_Value;
		public SliderEvent onValueChanged = new SliderEvent();

		public float value
		{
			get { return m_Value; }
			set { float v = Math.Max(0f, Math.Min(1f, value)); if (m_Value == v) return; m_Value = v; onValueChanged.Invoke(v); }
		}

		// Along its (horizontal) axis a slider steps its value by a tenth; up and down move the selection.
		public override void OnMove(AxisEventData eventData)
		{
			bool along = eventData.moveDir == MoveDirection.Left || eventData.moveDir == MoveDirection.Right;
			if (!along || !IsActive() || !IsInteractable()) { base.OnMove(eventData); return; }
			value += eventData.moveDir == MoveDirection.Right ? 0.1f : -0.1f;
		}
	}

	public class Scrollbar : Selectable { }
}
