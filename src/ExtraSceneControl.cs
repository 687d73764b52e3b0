/*
 * Runs a page-switching gallery screen in which each direct child of every page object is one
 * entry. Active entries count toward a completion percentage. Each active entry's Button becomes
 * clickable when testAllTrack is set, when the child is named "enable", or when the scene log
 * check for the child's name passes. Start gathers the components, counts the entries, shows the
 * percentage, sets the button states and then shows the page stored in ExtraControl.pages.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using CoreSystem;

public class ExtraSceneControl : ComponentsBase, IExtraHandler {
	//初期起動時のパーツ
	public int sceneMode;
	
	[SerializeField] ToggleGroup m_PagesButton;
	[SerializeField] GameObject[] m_Pages;
	[SerializeField] valueSetControl m_ParText;
	[SerializeField] Text m_TitleText;
	public int nowCount = 0;
	public int maxCount;
	public bool testAllTrack;

	public override void ResetControlComponents() {
		m_PagesButton = null; m_ParText = null; m_TitleText = null;
		SetControlComponents();
	}

	public override void SetControlComponents() {
		m_PagesButton = CheckComponents(m_PagesButton, "Pages");
		m_ParText = CheckComponents(m_ParText, "ParText");
		m_TitleText = CheckComponents(m_TitleText, "TitleText");
	}


	// Use this for initialization
	void Start () {
		SetControlComponents();
		allcount ();
		// The percentage is rounded to four decimals: nowCount 3 of maxCount 8 gives 37.5, and 1
		// of 3 gives 33.3333.
		double per = Math.Round((double)nowCount/ (double)maxCount * 100,4);
		m_ParText.Set ( per );
		checkScene ();
		Init ();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnDisable() {
	}
	
	public void InitEvent() {
		ExtraControl.modes = sceneMode;
		ExtraControl.pages = 0;
		Init();
	}
	
	public void Init() {
		foreach(GameObject go in m_Pages) go.SetActive(false);
		// Only the page indexed by ExtraControl.pages stays visible, and the toggle chosen is
		// named by its one-based number, so page 0 selects "Toggle1".
		m_Pages[ExtraControl.pages].SetActive(true);
		coreToggleExpander.SetToggleGroup(m_PagesButton, "Toggle" + (ExtraControl.pages+1));
	}
	
	public void checkScene() {
		foreach (GameObject go in m_Pages) {
			foreach (Transform tr in go.transform) {
				if(tr.gameObject.activeSelf) {
					if( testAllTrack ) {
						tr.GetComponent<Button>().interactable = true;
					} else if( tr.name == "enable" ) {
						tr.GetComponent<Button>().interactable = true;
					} else {
						tr.GetComponent<Button>().interactable = gameDatas.Instance.systemData.avgDataControl.GetSceneLogCheck(tr.name);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Adds to maxCount and nowCount without zeroing them first; inactive children are left out of
	/// both counts.
	/// </summary>
	public void allcount() {
		foreach (GameObject go in m_Pages) {
			foreach (Transform tr in go.transform) {
				if(tr.gameObject.activeSelf) {
					maxCount++;
					if( tr.name == "enable" ) {
						nowCount++;
					} else {
						if(gameDatas.Instance.systemData.avgDataControl.GetSceneLogCheck(tr.name) ) nowCount++;
					}
				}
			}
		}
	}
	
	public void OnPointerEnter(string ev) {
		m_TitleText.text = ev;
	}
	
		
}
