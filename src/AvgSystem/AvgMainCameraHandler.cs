/*
 * Controls the scene camera. Each frame it measures how many world units one pixel of a 1280×720
 * layout spans at depth zz, and it exposes the image effects, follow target and move handler found
 * on the same object. SetClear resets movement, the transform and all six effects. SetCameraEfx
 * switches effects from view data, and GetCamera serializes the transform.
 */
using UnityEngine;

namespace AvgSystem 
{
	public class AvgMainCameraHandler : ComponentsBase {

		public float zz;
		public Vector3 pars;

		/// <summary>
		/// Each effect property looks the component up anew on every access.
		/// </summary>
		public UnityStandardAssets.ImageEffects.Blur		fxBlur{get{ return this.GetComponent<UnityStandardAssets.ImageEffects.Blur>();}}
		public UnityStandardAssets.ImageEffects.Grayscale	fxGrayscale{get{ return this.GetComponent<UnityStandardAssets.ImageEffects.Grayscale>();}}
		public UnityStandardAssets.ImageEffects.SepiaTone	fxSepiaTone{get{ return this.GetComponent<UnityStandardAssets.ImageEffects.SepiaTone>();}}
		public UnityStandardAssets.ImageEffects.Bloom		fxBloom{get{ return this.GetComponent<UnityStandardAssets.ImageEffects.Bloom>();}}
		public UnityStandardAssets.ImageEffects.SunShafts	fxSunShafts{get{ return this.GetComponent<UnityStandardAssets.ImageEffects.SunShafts>();}}
		public UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration	fxVignetteAndChromaticAberration{get{ return this.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();}}
		public FollowCamera	followCamera{get{ return this.GetComponent<FollowCamera>();}}
		public AvgMoveHandler moveControl{get{return this.GetComponent<AvgMoveHandler>();}}

		/// <summary>
		/// This is the centre of the 1280×720 layout, (640, 360), placed at z -1000.
		/// </summary>
		public Vector3 camCenter{get{return new Vector3( 1280/2,720/2,-1000);}}

		void Start () {

			pars = GetScaleScreen( new Vector3(1280,720,zz));
		}
		
		void Update () {

			pars = GetScaleScreen( new Vector3(1280,720,zz));
		}
		
		public Vector3 GetScaleScreen( Vector3 v){
			
			Vector3 a = UnityEngine.Camera.main.ViewportToWorldPoint(new Vector3(0f,0f,v.z));
			Vector3 b = UnityEngine.Camera.main.ViewportToWorldPoint(new Vector3(1f,1f,v.z));
			// Divides the viewport's world width and height at depth v.z by the pixel size; for
			// example, a world span of 12.8 over 1280 gives 0.01 per pixel.
			return new Vector3{ x = (b.x-a.x)/v.x,y = (b.y-a.y)/v.y,z = 1f};
		}
		
		public void	SetClear(){

			// シーン初期化
			moveControl.moveInit();
			this.transform.localPosition = Vector3.zero;
			this.transform.localScale = Vector3.one;
			this.transform.localEulerAngles = Vector3.zero;
			fxBlur.enabled = false;
			fxGrayscale.enabled = false;
			fxSepiaTone.enabled = false;
			fxBloom.enabled = false;
			fxSunShafts.enabled = false;
			fxVignetteAndChromaticAberration.enabled = false;
			
		}
		
		// カメラefx
		public void	SetCameraEfx( avgViewEffectsData effects){

			// Null data switches all six effects off.
			if( effects == null){
				fxBlur.enabled = false;
				fxGrayscale.enabled = false;
				fxSepiaTone.enabled = false;
				fxBloom.enabled = false;
				fxSunShafts.enabled = false;
				fxVignetteAndChromaticAberration.enabled = false;
				return;
			}
			// Only four effects follow the data; sun shafts and vignette keep their current state.
			fxBlur.enabled = effects.cam_efx_blur;
			fxGrayscale.enabled = effects.cam_efx_gray;
			fxSepiaTone.enabled = effects.cam_efx_sepia;
			fxBloom.enabled = effects.cam_efx_glow;

		}

		public void SetFollowCamera(int targ){
			followCamera.setTarget(targ);
		}

		// データ書き出し
		public avgViewImageData GetCamera(){
			return new avgViewImageData{transform = new TransformSerializer(this.transform)};
		}
	}
}
