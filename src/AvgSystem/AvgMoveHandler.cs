/*
 * Tweens a transform, and in subclasses a colour, toward a cut's motion with DOTween, keeping the
 * running motion in m_move. setTween finishes any earlier motion at its end state before it
 * starts. SetLoop adds ease, delay and looping and clears m_move on completion, and endTween snaps
 * to the motion's end values. stopTween lets a motion flagged moveNext run on into the next cut,
 * while stopTweenNext ends it too.
 */
using UnityEngine;
using DG.Tweening;
namespace AvgSystem{
	//カメラ・スプライトの移動 (カットの最初のモーションだけ適応する)
	public class AvgMoveHandler : ComponentsBase {
		//AvgXmlDecoder.typeString の並び順の Ease (spring,shake,punch は近いもの)
		static readonly Ease[] m_eases = {
			Ease.InQuad,Ease.OutQuad,Ease.InOutQuad,
			Ease.InCubic,Ease.OutCubic,Ease.InOutCubic,
			Ease.InQuart,Ease.OutQuart,Ease.InOutQuart,
			Ease.InQuint,Ease.OutQuint,Ease.InOutQuint,
			Ease.InSine,Ease.OutSine,Ease.InOutSine,
			Ease.InExpo,Ease.OutExpo,Ease.InOutExpo,
			Ease.InCirc,Ease.OutCirc,Ease.InOutCirc,
			Ease.Linear,Ease.OutElastic,
			Ease.InBounce,Ease.OutBounce,Ease.InOutBounce,
			Ease.InBack,Ease.OutBack,Ease.InOutBack,
			Ease.InElastic,Ease.OutElastic,Ease.InOutElastic,
			Ease.Linear,Ease.Linear};
		//実行中のモーション (終了したら null)
		protected avgViewImageMoveData m_move;
		//モーションが位置・回転・拡縮も動かすか (false は色だけ)
		protected bool m_moveTrans;

		public static Vector3 toVector3(Vector3Serializer v){
			return new Vector3(v.x,v.y,v.z);
		}
		public void moveInit(){
			KillTween();
			m_move = null;
		}
		public void setCamMoveTween(avgViewImageData cam){
			setTween(cam.moveData[0],true);
		}
		//即座に配置
		public void setData2Transform(avgViewImageData data){
			stopTweenNext();
			SetTransform(data.transform);
		}
		//next のモーションが続いている間は配置しない
		public void updateCam2Transform(avgViewImageData data){
			stopTween();
			// While a moveNext motion is still running, the tween keeps control and the cut's
			// placement is skipped.
			if(m_move == null){
				SetTransform(data.transform);
			}
		}
		//next 指定のモーションは次のカットに持ち越す
		public void stopTween(){
			if(m_move != null && !m_move.moveNext){
				endTween();
			}
		}
		public void stopTweenNext(){
			if(m_move != null){
				endTween();
			}
		}
		//止めて終了状態にする
		protected void endTween(){
			KillTween();
			if(m_move != null){
				// A colour-only motion leaves the transform where it is; colour is set either way,
				// which does nothing in this base class.
				if(m_moveTrans){
					SetTransform(m_move.transform);
				}
				SetColor(m_move.color);
				m_move = null;
			}
		}
		protected void setTween(avgViewImageMoveData mv,bool trans){
			endTween();
			m_move = mv;
			m_moveTrans = trans;
			if(trans){
				SetLoop(transform.DOLocalMove(toVector3(mv.transform.position),mv.moveTime),mv);
				SetLoop(transform.DOLocalRotate(toVector3(mv.transform.rotation),mv.moveTime),mv);
				SetLoop(transform.DOScale(toVector3(mv.transform.scale),mv.moveTime),mv);
			}
			ColorTween(mv);
		}
		//ease, delay, loop(none/loop/pingPong) を付けて終了時に m_move を外す
		protected void SetLoop(Tweener t,avgViewImageMoveData mv){
			// moveMode indexes m_eases directly, so it must lie in 0..33.
			t.SetEase(m_eases[mv.moveMode]).SetDelay(mv.moveDelay);
			if(mv.moveLoop == (int)AvgXmlDecoder.loopString.loop){
				// A loop count of -1 repeats forever, so OnComplete never fires and m_move stays
				// set until endTween.
				t.SetLoops(-1,LoopType.Restart);
			}else if(mv.moveLoop == (int)AvgXmlDecoder.loopString.pingPong){
				t.SetLoops(-1,LoopType.Yoyo);
			}
			// The check clears m_move only while it still holds the motion that started this
			// tween.
			t.OnComplete(()=>{ if(m_move == mv){ m_move = null; } });
		}
		protected void SetTransform(TransformSerializer t){
			transform.localPosition = toVector3(t.position);
			transform.localEulerAngles = toVector3(t.rotation);
			transform.localScale = toVector3(t.scale);
		}
		//カメラは色を持たない
		protected virtual void KillTween(){
			transform.DOKill();
		}
		protected virtual void SetColor(ColorSerializer c){
		}
		protected virtual void ColorTween(avgViewImageMoveData mv){
		}
	}
}
