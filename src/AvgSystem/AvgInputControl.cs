/*
 * Handles pointer clicks on this UI object through the event system, singling out clicks made with
 * the right mouse button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace AvgSystem
{
	public class AvgInputControl : ComponentsBase,IPointerClickHandler {

		#region overrideMethod

		/// <summary>
		/// Resetting reruns the normal setup, so both entry points stay in step.
		/// </summary>
		public override void ResetControlComponents()
		{
			this.SetControlComponents();
		}

		public override void SetControlComponents()
		{
		}

		#endregion

		void Start (){
		}

		void Update () {

		}

		public void OnPointerClick (PointerEventData eventData){
			//右クリックの判定
			if(eventData.button == PointerEventData.InputButton.Right){				
			}
		}
	}
}
