/*
 * Binds ten main and ten sub character sprites by child name (Sprite0..9, SubSprite0..9) and
 * passes each cut's image lists to them. Both arrays are filled in one loop over Sprites.Length,
 * so subSprites must be at least as long. SetImages gives sprite i the image whose id is i.
 */
using UnityEngine;
using System.Collections.Generic;
namespace AvgSystem{
	//立ち絵の舞台 (スプライト10枚とサブスプライト10枚)
	[RequireComponent(typeof(Animation))]
	public class AvgCharsStageHandler : ComponentsBase {
		public AvgSpriteHandler[] Sprites = new AvgSpriteHandler[10];
		public AvgSpriteHandler[] subSprites = new AvgSpriteHandler[10];

		public override void ResetControlComponents(){
			SetControlComponents();
		}
		public override void SetControlComponents(){
			for(int i = 0; i < Sprites.Length; i++){
				Sprites[i] = transform.Find("Sprite" + i).GetComponent<AvgSpriteHandler>();
				subSprites[i] = transform.Find("SubSprite" + i).GetComponent<AvgSpriteHandler>();
			}
		}
		public void SetSprite(List<avgViewImageData> images,bool edit,bool skip){
			AvgSpriteHandler.SetImages(Sprites,images,skip);
		}
		public void SetSubSprite(List<avgViewImageData> images,bool edit,bool skip){
			AvgSpriteHandler.SetImages(subSprites,images,skip);
		}
	}
}
