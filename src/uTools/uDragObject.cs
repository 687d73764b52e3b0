/*
 * Makes a UI element follow pointer drags by tweening its local position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace uTools
{
	[AddComponentMenu("uTools/Internal/Drag Object(uTools)")]
	public class uDragObject : MonoBehaviour , IDragHandler
	{
		public RectTransform target;

		/// <summary>
		/// Falls back to this object's own RectTransform and stores it in target.
		/// </summary>
		RectTransform cacheTarget { get { if(target==null){ target = GetComponent<RectTransform> (); } return target; } }

		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		public void OnDrag (PointerEventData eventData)
		{
			Vector3 start = cacheTarget.localPosition;
			Vector3 end = start + new Vector3(eventData.delta.x,eventData.delta.y,0);

			// Each drag event starts a 0.02-second tween from the current position to that
			// position plus the pointer delta.
			uTweenPosition.Begin (gameObject, start , end , 0.02f, 0f);
		}
	}
}
