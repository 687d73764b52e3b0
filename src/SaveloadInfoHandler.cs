/*
 * Shows the detail panel for the selected slot: its label, save time, play time, name and
 * thumbnail, or dashed placeholders when the slot is empty. SaveLoadView.SetInfoPanel and the
 * "open" cue call DataDraw, and slot 0 is labelled Quick Save instead of by number.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;

public class SaveloadInfoHandler : ComponentsBase {
	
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

	[SerializeField]
	[CheckComponent("Text1")]
	Text		Text1;
	
	// Image
	[SerializeField]
	[CheckComponent("SnapImage")]
	Image		SnapImage;
	
	int m_number;
	
	public void Hide() {
	}
	
	public void DataDraw(int n,gameDatas.SaveLoadAttach md,bool nw){
		m_number = n;
		if(m_number == 0) {
			TextIndex.text = "Quick Save";
		}else {
			TextIndex.text = String.Format("No. {0}",m_number);
		}
		// The previous thumbnail's texture and sprite are destroyed before the slot is drawn again.
		if(SnapImage.sprite != null) {
			Destroy(SnapImage.sprite.texture);
			Destroy(SnapImage.sprite);
		}
		// An empty slot shows fixed dash placeholders rather than blank text, plus a black image
		// with no sprite.
		if(md == null) {
			TextDate.text = "----/--/-- --:--:--";
			TextTime.text = "プレイ時間 -:--:--";
			TextMemo.text = string.Empty;
			Text1.text = string.Empty;
			TextTitle.color = Color.gray;
			TextTitle.text = "セーブデータがありません";
			SnapImage.color = Color.black;
			SnapImage.sprite = null;
		}else {
			TextDate.text = String.Format("{0}",md.datas.saveTime);
			System.TimeSpan		ts = new System.TimeSpan(md.datas.playTime);
			// Hours are Days*24+Hours, so 30 hours of play reads 30:00:00 rather than wrapping to
			// 6.
			TextTime.text = String.Format("プレイ時間 {0}:{1:00}:{2:00}",ts.Days*24+ts.Hours,ts.Minutes,ts.Seconds);
			TextTitle.color = Color.white;
			TextTitle.text = String.Format("{0}",md.datas.name);
			Text1.text = string.Empty;
			if(md.image != null && md.image.Length>0) {
				Texture2D	tex = new Texture2D(320,180);
				tex.LoadImage(md.image);
				SnapImage.sprite = Sprite.Create(tex,new Rect(0,0,320,180),Vector2.zero);
				SnapImage.color = Color.white;
			}else {
				SnapImage.sprite = null;
				SnapImage.color = Color.black;
			};
		}
	}
}
