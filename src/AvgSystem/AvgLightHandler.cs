/*
 * Applies one cut's light values to a Light: intensity, range, spot angle, colour, local position
 * and local rotation, fetching the required Light on each access.
 */
using UnityEngine;
namespace AvgSystem{
	//舞台のライト1灯
	[RequireComponent(typeof(Light))]
	public class AvgLightHandler : ComponentsBase {
		public Light lights{get{ return this.GetComponent<Light>();}}

		public void SetLight(avgViewLightData.ValueData d){
			lights.intensity = d.intensity;
			lights.range = d.range;
			lights.spotAngle = d.angle;
			lights.color = d.color.toColor();
			transform.localPosition = AvgMoveHandler.toVector3(d.position);
			transform.localEulerAngles = AvgMoveHandler.toVector3(d.rotation);
		}
	}
}
