/*
 * Holds a background stage of eight sprites and four lights, binding the sprites by child name and
 * passing each cut's image and light data on to them. SetControlComponents fills bgSprites from
 * the children bg_Sprite0..bg_Sprite7, and ResetControlComponents reruns it. SetBGSprite hands the
 * whole array to AvgSpriteHandler.SetImages, which gives sprite i the image whose id is i. Each
 * light setter passes one value block to one AvgLightHandler.
 */
using UnityEngine;
using System.Collections.Generic;
namespace AvgSystem{
	//背景の舞台 (背景スプライト8枚とライト)
	[RequireComponent(typeof(Animation))]
	public class AvgBackStageHandler : ComponentsBase {
		public AvgSpriteHandler[] bgSprites = new AvgSpriteHandler[8];
		[SetComponent("Pointlight")][SerializeField]private AvgLightHandler m_Pointlight;
		[SetComponent("SpotlightL")][SerializeField]private AvgLightHandler m_SpotlightL;
		[SetComponent("SpotlightR")][SerializeField]private AvgLightHandler m_SpotlightR;
		[SetComponent("DirectLight")][SerializeField]private AvgLightHandler m_DirectLight;

		public AvgLightHandler Pointlight{
			get{
				return m_Pointlight;
			}
		}
		public AvgLightHandler SpotlightL{
			get{
				return m_SpotlightL;
			}
		}
		public AvgLightHandler SpotlightR{
			get{
				return m_SpotlightR;
			}
		}
		public AvgLightHandler DirectLight{
			get{
				return m_DirectLight;
			}
		}
		public override void ResetControlComponents(){
			SetControlComponents();
		}
		public override void SetControlComponents(){
			for(int i = 0; i < bgSprites.Length; i++){
				// If a child is missing, Find returns null and GetComponent then throws, so every
				// index needs its bg_Sprite child.
				bgSprites[i] = transform.Find("bg_Sprite" + i).GetComponent<AvgSpriteHandler>();
			}
		}
		public void SetBGSprite(List<avgViewImageData> images,bool edit,bool skip){
			AvgSpriteHandler.SetImages(bgSprites,images,skip);
		}
		public void SetPointlight(avgViewLightData.ValueData d){
			m_Pointlight.SetLight(d);
		}
		public void SetSpotlight(SpotSide side,avgViewLightData.ValueData d){
			if(side == SpotSide.Left){
				m_SpotlightL.SetLight(d);
			}else{
				m_SpotlightR.SetLight(d);
			}
		}
		public void SetDirectLight(avgViewLightData.ValueData d){
			m_DirectLight.SetLight(d);
		}
	}
}
