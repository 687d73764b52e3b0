using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
namespace AvgSystem{
	//舞台のスプライト1枚 (SpriteRenderer)
	[RequireComponent(typeof(SpriteRenderer))]
	public class AvgSpriteHandler : AvgMoveHandler {
		private string m_image = string.Empty;
		private Vector2 m_pivot;

		//id ごとのデータを各スプライトに割り当てる (データの無いものは非表示)
		public static void SetImages(AvgSpriteHandler[] sprites,List<avgViewImageData> images,bool skip){
			for(int i = 0; i < sprites.Length; i++){
				sprites[i].SetImage(images.Find((avgViewImageData a)=>{return a != null && a.id == i;}),skip);
			}
		}
		/// <summary>
		/// Shows the image only when it is enabled and named. skip places it at once and ends any
		/// move; otherwise a move carried on with next keeps the sprite where it is.
		/// </summary>
		public void SetImage(avgViewImageData d,bool skip){
			if(d == null || !d.enable || d.image == string.Empty){
				spriteRenderer.enabled = false;
				return;
			}
			Vector2 pv = new Vector2(d.pivot.x,d.pivot.y);
			if(d.image != m_image || pv != m_pivot || spriteRenderer.sprite == null){
				m_image = d.image;
				m_pivot = pv;
				spriteRenderer.sprite = binaryLoad.loadPng2Sprite(d.image,pv.x,pv.y,binaryLoad.LoadType.Auto);
			}
			spriteRenderer.flipX = d.flip;
			spriteRenderer.enabled = true;
			if(skip){
				setData2Transform(d);
			}else{
				updateCam2Transform(d);
			}
			if(m_move == null){
				SetColor(d.color);
			}
		}
		public void setMoveTween(avgViewImageData d){
			setTween(d.moveData[0],true);
		}
		public void setColorTween(avgViewImageData d){
			setTween(d.moveData[0],false);
		}
		protected override void KillTween(){
			base.KillTween();
			spriteRenderer.DOKill();
		}
		protected override void SetColor(ColorSerializer c){
			spriteRenderer.color = c.toColor();
		}
		protected override void ColorTween(avgViewImageMoveData mv){
			SetLoop(spriteRenderer.DOColor(mv.color.toColor(),mv.moveTime),mv);
		}
	}
}
