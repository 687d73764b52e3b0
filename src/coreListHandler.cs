/*
 * Builds a vertical list of m rows from one prefab. DrawList destroys the old rows, instantiates
 * new ones under the panel and stacks them by the prefab's height. It hands each row's index and
 * object to the caller's callback, then sizes the panel to fit and passes the rows, in order, to
 * SelectbleEventVerticalSetter.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CoreSystem;
using UnityEngine.Events;

public class coreListHandler : ComponentsBase {
	[SerializeField] GameObject m_listPrefab;
	[SerializeField] [CheckComponent("ListPanel")] GameObject m_ListPanel;

	List<GameObject> m_Lists = new List<GameObject>();
	public int m_Max {get; set;}

	public List<GameObject> Lists {
		get {
			return m_Lists;
		}
	}
	[System.Serializable]
	public class ListHandlerEventData {
		public int index;
		public GameObject obj;
	}

	void Start () {
		
	}

	public void DrawList (int m, UnityAction<ListHandlerEventData> ev) {
		//最大表示アイテム数
		m_Max = m;
		//リストを初期化
		clearList();
		//アイテムを作る
		for (int i = 0; i < m; i++) {
			GameObject NewList = Instantiate(m_listPrefab) as GameObject;
			NewList.transform.SetParent(m_ListPanel.transform);
			// SetParent keeps the world scale by default, which would rescale the row to its new
			// parent; resetting the scale keeps the prefab's size.
			NewList.transform.localScale = Vector3.one;
			NewList.name = i.ToString ();
			//ポジションをセット
			RectTransform NewPos = NewList.GetComponent<RectTransform> ();
			// Row i sits i row-heights down, so 40-unit rows put row 2 at y -80.
			NewPos.anchoredPosition = new Vector2 (0, -(NewPos.sizeDelta.y * i));
			NewList.AddComponent<coreListInnerExpander>();
			//イベントコールバック
			ListHandlerEventData dt = new ListHandlerEventData();
			dt.index = i;
			dt.obj = NewList;
			// The callback runs before the row is added to Lists.
			ev.Invoke (dt);
			// リストに追加
			m_Lists.Add(NewList);
		}
		//パネルを広げる
		m_ListPanel.GetComponent<RectTransform>().sizeDelta = new Vector2 (m_listPrefab.GetComponent<RectTransform> ().sizeDelta.x, m_listPrefab.GetComponent<RectTransform> ().sizeDelta.y * m);
		SelectbleEventVerticalSetter(m_Lists.ToArray (), null, null);
	}

	// リスト初期化
	public void clearList () {
		for (int i =0;i<m_Lists.Count; i++) {
			// Destroy takes effect at the end of the frame, but the list is emptied immediately.
			UnityEngine.GameObject.Destroy(m_Lists[i]);
		}
		m_Lists.Clear ();
	}
}
