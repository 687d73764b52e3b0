/*
 * Fills one slot button in the save/load list with its number, save time, play time, name, New
 * mark and thumbnail, or with a grey placeholder when the slot is empty. SaveLoadView.DrawUpdate
 * calls DataDraw for each of its eleven buttons, and DataDraw also decides whether the slot's
 * delete button can be pressed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;

public class SaveloadButtonHandler : ComponentsBase {
	
	// TEXT
	[SerializeField]
	[CheckComponent("TextIndex")]
	Text		TextIndex;
	[SerializeField]
	[CheckComponent("TextDate")]
	Text		TextDate;
	[SerializeField]
	[CheckComponent("TextTime")]
	Text		TextTime;
	[SerializeField]
	[CheckComponent("TextTitle")]
	Text		TextTitle;
	[SerializeField]
	[CheckComponent("TextMemo")]
	Text		TextMemo;
	
	// Image
	[SerializeField]
	[CheckComponent("NewImage")]
	Image		NewImage;
	[SerializeField]
	[CheckComponent("SnapImage")]
	Image		SnapImage;

	// CoreSystemcoreButtonExpander
	[SerializeField]
	[CheckComponent("DeleteButton")]
	coreButtonExpander	DeleteButton;

	
	int m_number;
	public void Hide() {
	}

	/// <summary>
	/// In the empty-slot layout, slot 0 gets no number label and other slots show "No. n".
	/// </summary>
	public void DataDrawInit(int n) {
		if(n == 0) {
			TextIndex.text = String.Empty;
		}else {
			TextIndex.text = String.Format("No. {0}",n);
		}
		TextDate.text = String.Empty;
		TextTime.text = String.Empty;
		TextMemo.text = String.Empty;
		TextTitle.color = Color.gray;
		TextTitle.text = "セーブデータがありません";
		NewImage.enabled = false;
		SnapImage.color = Color.black;
		SnapImage.sprite = null;
		
	}
	
	public void DataDraw(int n,gameDatas.SaveLoadAttach md,bool nw,SaveLoadControl.ModeType t){
		// bu sets the delete button state: true when the slot holds data, and for an empty slot
		// only in Save mode.
		bool	bu = false;
		m_number = n;
		// The previous thumbnail's texture and sprite are destroyed before the slot is drawn again.
		if(SnapImage.sprite != null) {
			Destroy(SnapImage.sprite.texture);
			Destroy(SnapImage.sprite);
		}
		if(md == null) {
			DataDrawInit(m_number);
			
			switch(t)
			{
			case SaveLoadControl.ModeType.Load:
				break;
			case SaveLoadControl.ModeType.Save:
				bu = true;
				break;
			default:
				break;
			}
		}else {
			if(m_number == 0) {
				TextIndex.text = String.Empty;
			}else {
				TextIndex.text = String.Format("No. {0}",m_number);
			}
			TextDate.text = String.Format("{0}",md.datas.saveTime);
			System.TimeSpan		ts = new System.TimeSpan(md.datas.playTime);
			TextTime.text = String.Format("プレイ時間 {0}:{1:00}:{2:00}",ts.Days*24+ts.Hours,ts.Minutes,ts.Seconds);
			TextTitle.color = Color.white;
			TextTitle.text = String.Format("{0}",md.datas.name);
			NewImage.enabled = nw;
			// Stored bytes are decoded with LoadImage into a new texture; a missing or empty array
			// leaves a black image with no sprite.
			if(md.image != null && md.image.Length>0) {
				Texture2D	tex = new Texture2D(320,180);
				tex.LoadImage(md.image);
				SnapImage.sprite = Sprite.Create(tex,new Rect(0,0,320,180),Vector2.zero);
				SnapImage.color = Color.white;
			}else {
				SnapImage.sprite = null;
				SnapImage.color = Color.black;
			};

			bu = true;
		}
		// 削除ボタン
		DeleteButton.ButtonTarget.interactable = bu;
	}
}
