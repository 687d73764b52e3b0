/*
 * Holds the message window, with its name plate, body text, continue mark, face image and window
 * image. Text arrives through SetTexts or SetText, which stores the speaker name in m_nameCache.
 * SetClear empties the body and hides the face but writes the cached name back, so the name is
 * kept across a clear. Window and face images are loaded through binaryLoad.updatePng2Image.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using LitJson;
using DG.Tweening;
using CoreSystem;
namespace AvgSystem{
	public class AvgWindowHandler  : ComponentsBase {
		[SerializeField][CheckComponent("windowImage/NameSize/NameImage/Name")]private TextFit m_CanvasName;
		[SerializeField][CheckComponent("windowImage/NameSize")]private GameObject m_CanvasNameSize;
		[SerializeField][CheckComponent("windowImage/Text")]private Text m_CanvasText;
		[SerializeField][CheckComponent("windowImage/MarkImage")]private Image m_markImage;
		[SerializeField][CheckComponent("windowImage/FaceImage")]private Image m_CanvasFaceImage;
		[SerializeField][CheckComponent("windowImage")]private Image m_CanvasWindowImage;
		[SerializeField][CheckComponent("windowImage/NameSize/NameImage")]private Image m_CanvasNameImage;
		/// <summary>
		/// Last name passed to SetName. It is empty until the first call, and only SetName switches
		/// the name plate on or off.
		/// </summary>
		private string m_nameCache = string.Empty;
		public TextFit CanvasName{
			get{
				return m_CanvasName;
			}
		}
		public Text CanvasText{
			get{
				return m_CanvasText;
			}
		}
		public Image CanvasFaceImage{
			get{
				return m_CanvasFaceImage;
			}
		}
		void Start () {
		}
		void Update () {
		}
		/// <summary>
		/// The window image stays enabled but loses its sprite, and the name plate's visibility is
		/// left unchanged.
		/// </summary>
		public void SetClear(){ 
			m_CanvasText.text = string.Empty;
			m_CanvasText.transform.localScale = Vector3.one;
			m_CanvasText.transform.localEulerAngles = Vector3.zero;
			m_CanvasName.text = m_nameCache;
			m_CanvasName.transform.localScale = Vector3.one;
			m_CanvasName.transform.localEulerAngles = Vector3.zero;
			m_CanvasFaceImage.enabled = false;
			m_CanvasFaceImage.sprite = null;
			m_CanvasWindowImage.enabled = true;
			m_CanvasWindowImage.sprite = null;
		} 
		public void SetMark(bool b){
			m_markImage.gameObject.SetActive(b);
		}
		/// <summary>
		/// A null object is ignored. Font size and both colours come from the object, with colours
		/// converted by toColor.
		/// </summary>
		public void SetTexts(avgViewTextData obj){
			if(obj != null){
				SetText(obj.name,obj.text);
				m_CanvasText.fontSize = obj.textsize;
				m_CanvasText.color = obj.textcolor.toColor();
				m_CanvasName.color = obj.namecolor.toColor();
			}			
		}
		public void SetText(string nam,string txt){
			// Semicolons become line breaks, so "Hello;World" is shown on two lines.
			m_CanvasText.text = txt.Replace(";","\n");
			SetName(nam);
		}
		public void SetName(string nam){
			m_nameCache = nam;
			// Only an empty string hides the name plate; a null name is not equal to string.Empty,
			// so the plate is shown.
			m_CanvasNameSize.SetActive((m_nameCache != string.Empty));
			m_CanvasName.text = m_nameCache;
		}
		public void SetColor(Color c){
			m_CanvasText.color = c;
			m_CanvasName.color = c;
		}
		public void SetWindowImage(string nam,binaryLoad.LoadType md){
			binaryLoad.updatePng2Image(m_CanvasWindowImage,nam,0.5f,0.5f,md);
		}
		/// <summary>
		/// Both images get a white tint with the given alpha, replacing any earlier tint.
		/// </summary>
		public void SetWindowAlpha(float al){
			m_CanvasWindowImage.color = new Color(1f,1f,1f,al);
			m_CanvasNameImage.color = new Color(1f,1f,1f,al);
		}
		public void SetFaceImage(string nam,binaryLoad.LoadType md,bool en){
			binaryLoad.updatePng2Image(m_CanvasFaceImage,nam,0.5f,0.5f,md);
			// The sprite is loaded first and then shown or hidden according to en.
			m_CanvasFaceImage.enabled = en;
		}
	}
}
