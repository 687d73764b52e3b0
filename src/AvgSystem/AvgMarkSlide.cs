/*
 * Loops a sliding animation. Each cycle of length time moves the object posx units right from its
 * start position, optionally fading the image out as it goes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AvgSystem {
	public class AvgMarkSlide : MonoBehaviour {

		Vector3 pos;
		float par;
		float times;
		Image image;
		public bool fead; 
		public float posx;
		public float time;

		void Start () {

			image = this.GetComponent<Image>();
			pos = transform.localPosition;
			times = 0;
			par = 0;
		}
		
		void Update () {

			times += Time.deltaTime;
			if( times > time){
				times = 0;
			}
			// par runs from 0 to 1 within each cycle.
			par = times/time;
			transform.localPosition = new Vector3( pos.x + posx * par,pos.y,pos.z);
			if( fead){
				Color c = image.color;
				c.a = 1 - par;
				image.color = c;
			}
		}
	}
}
