// Stand-in for UnityEngine.UI.Slider and Scrollbar: a value kept within its range (whole numbers when set), onValueChanged
// on change, and keyboard moves along the slider's axis.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		[SerializeField] Direction m_Direction = Direction.LeftToRight;
		[SerializeField] float m_MinValue = 0f, m_MaxValue = 1f, m_Value;
		[SerializeField] bool m_WholeNumbers;
		public SliderEvent onValueChanged = new SliderEvent();

		public Direction direction { get { return m_Direction; } set { m_Direction = value; } }
		public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value, true); } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value, true); } }
		public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; Set(m_Value, true); } }
		public virtual float value { get { return m_WholeNumbers ? (float)Math.Round(m_Value) : m_Value; } set { Set(value, true); } }

		protected virtual void Set(float input, bool sendCallback)
		{
			float v = Math.Max(Math.Min(m_MinValue, m_MaxValue), Math.Min(Math.Max(m_MinValue, m_MaxValue), input));
			if (m_WholeNumbers) v = (float)Math.Round(v);
			if (m_Value == v) return;
			m_Value = v;
			if (sendCallback) onValueChanged.Invoke(v);
		}

		bool Horizontal { get { return m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft; } }
		bool Reverse { get { return m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom; } }
		float Step { get { return m_WholeNumbers ? 1f : (m_MaxValue - m_MinValue) * 0.1f; } }
		// Along its own axis a slider changes its value (unless an explicit link leads away); across it, selection moves.
		public override void OnMove(AxisEventData eventData)
		{
			bool horizontalMove = eventData.moveDir == MoveDirection.Left || eventData.moveDir == MoveDirection.Right;
			if (!IsActive() || !IsInteractable() || horizontalMove != Horizontal || eventData.moveDir == MoveDirection.None) { base.OnMove(eventData); return; }
			bool up = eventData.moveDir == MoveDirection.Right || eventData.moveDir == MoveDirection.Up;
			var link = eventData.moveDir == MoveDirection.Left ? FindSelectableOnLeft() : eventData.moveDir == MoveDirection.Right ? FindSelectableOnRight()
				: eventData.moveDir == MoveDirection.Up ? FindSelectableOnUp() : FindSelectableOnDown();
			if (link != null) base.OnMove(eventData);
			else Set(value + (up != Reverse ? Step : -Step), true);
		}
		Selectable AlongAxis(bool horizontal, Func<Selectable> find) { return navigation.mode == Navigation.Mode.Automatic && horizontal == Horizontal ? null : find(); }
		public override Selectable FindSelectableOnLeft() { return AlongAxis(true, base.FindSelectableOnLeft); }
		public override Selectable FindSelectableOnRight() { return AlongAxis(true, base.FindSelectableOnRight); }
		public override Selectable FindSelectableOnUp() { return AlongAxis(false, base.FindSelectableOnUp); }
		public override Selectable FindSelectableOnDown() { return AlongAxis(false, base.FindSelectableOnDown); }
	}

	public class Scrollbar : Selectable
	{
		[Serializable] public class ScrollEvent : UnityEvent<float> { }
		[SerializeField] float m_Value;
		public ScrollEvent onValueChanged = new ScrollEvent();
		// Kept within 0..1.
		public float value
		{
			get { return m_Value; }
			set { float v = Math.Max(0f, Math.Min(1f, value)); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(v); }
		}
	}
}
