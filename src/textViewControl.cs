/*
 * A clickable text box that shows a queue of entries one at a time. Entries are queued by
 * setViewData or loaded from a CSV text resource through textViewCsvDecoder. showTextData stores a
 * callback and shows the first entry, and each click or press of Return, Space or keypad Enter
 * shows the next. Once the queue is empty, hideTextData hides the box and runs the callback. Each
 * entry sets up to three images, an optional sound and the text, with semicolons turned into line
 * breaks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;
using System.Globalization;


public class textViewControl : ComponentsBase, IPointerClickHandler
{
#region Inspctor
	[SerializeField] private Text 				m_textView_backText;
	[SerializeField] private GameObject[]  		m_textView_Image = new GameObject[3];
#endregion

#region Member Variable
	private List<textViewControlData>   aData;
	private textViewControlData			cData;
	private UnityAction 				callback;
	private bool						isViewDrawTexts;
#endregion
#region MonoBehaviour
//----------------------------------------------------------------------
//	MonoBehaviourProc.
//----------------------------------------------------------------------
	
	void Awake()
	{
		// Starts hidden with an empty queue; Awake must run before any queueing call because aData
		// is created here.
		m_textView_backText.text = string.Empty;

		aData = new List<textViewControlData>();
		gameObject.SetActive( false );
	}

	void OnDestroy()
	{
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		if( gameObject.activeSelf ){
			// Keys are turned into a synthetic pointer click on this object, so keyboard and mouse
			// share one path into onClick.
			if( Input.GetKeyUp( KeyCode.Return) ||
				Input.GetKeyUp( KeyCode.Space ) ||
				Input.GetKeyUp( KeyCode.KeypadEnter ) ) {
				ExecuteEvents.Execute<IPointerClickHandler>( gameObject, new PointerEventData( EventSystem.current ), ExecuteEvents.pointerClickHandler );
			}
		}

	}

	void FixedUpdate()
	{
	}

#endregion

#region Override
//----------------------------------------------------------------------
//	abstractProc.
//----------------------------------------------------------------------
	public override void ResetControlComponents()
	{
		m_textView_backText = null;
		m_textView_Image[0] = null;
		m_textView_Image[1] = null;
		m_textView_Image[2] = null;

		SetControlComponents();
	}
	
	public override void SetControlComponents()
	{
		m_textView_backText = CheckComponents<Text>( m_textView_backText, "textView_backPanel/textView_backText" );
		
		m_textView_Image[0] = CheckGameObjects( m_textView_Image[0], "textView_Image1" );
		m_textView_Image[1] = CheckGameObjects( m_textView_Image[1], "textView_Image2" );
		m_textView_Image[2] = CheckGameObjects( m_textView_Image[2], "textView_Image3" );
	}
#endregion

#region Method
	public void clearViewData()
	{
		aData.Clear();
		isViewDrawTexts = false;
		gameObject.SetActive( false );
	}

	public void setViewData( textViewControlData d )
	{
		aData.Add( d );
	}

	public void setViewDataFile( string fn, string id )
	{
		new textViewCsvDecoder().setDecode( aData, fn, id );
	}

	public void showTextData( UnityAction ac )
	{
		callback		= ac;
        isViewDrawTexts	= true;
		setViewDataExec();
	}

	private void setViewDataExec()
	{
		// Takes the front of the queue; with an empty queue, cData is null and nothing changes on
		// screen.
		if( aData.Count > 0 ){
			cData = aData[0];
			aData.RemoveAt(0);
		}else{
			cData = null;
		}

		if( cData != null ){
			// Every segment gets a line break, including the last, so "a;b" becomes a, break, b,
			// break.
			var stl		= cData.text.Split(';');
			var stx        = string.Empty;
			for(int i=0;i<stl.Length;i++){
				stx = stx + stl[i] +"\n";
			}

			m_textView_backText.text = string.Empty;

			// Exactly three image slots are assumed, one for each entry image; a slot stays hidden
			// when its name is empty or loading gives no sprite.
			for( int i = 0; i < 3; i++ ){
				var img = m_textView_Image[i].GetComponent<Image>();
				var rect = m_textView_Image[i].GetComponent<RectTransform>();

				textViewControlData.textViewControlDataImage ts = cData.image[i];
				img.enabled = false;

                if (ts.image != string.Empty)
                {
                    const float x = 0.5f;
                    const float y = 0.5f;

                    img.sprite = binaryLoad.LoadSprite(ts.image, x, y, binaryLoad.LoadType.Auto);
                    img.SetNativeSize();

					// Placement is applied only when the entry gave one; otherwise the slot keeps
					// the position, scale and rotation it already had.
					if( ts.posover ){
						rect.anchoredPosition = new Vector3( ts.pos.x, ts.pos.y, 0 );
						rect.localScale         = new Vector3( ts.scale.x, ts.scale.y, 0 );
						rect.localEulerAngles = new Vector3( 0f,0f, ts.rot );
					}

                    if (img.sprite != null)
                    {
                        img.enabled = true;
                    }
					Debug.Log("cData["+i+":"+ts.posover+"]= "+ ts.pos.x + "x" + ts.pos.y + "x" + ts.scale.x + "x" + ts.scale.y + "x" + ts.rot );
				}
				
			}
			// A sound plays only when a sound manager exists and the entry names a sound.
			if( soundManager != null ){
				if( cData.sound != string.Empty ){
					soundManager.PlaySound( "txt", cData.sound, 0f, binaryLoad.LoadType.Auto );
				}
			}
			m_textView_backText.text = stx;
			gameObject.SetActive( true );
		}
	}

	public void onClick()
	{
		// Any playing sound stops before the next entry, so one entry's sound does not run into
		// the next.
		if( soundManager != null ){
			soundManager.StopSound();
		}
		if( aData.Count > 0 ){
			setViewDataExec();
		}else{
			hideTextData();
		}
	}

	/// <summary>
	/// The callback is cleared and the box hidden before it runs, so a second close does not call
	/// it again and the callback may show a follow-up box.
	/// </summary>
	public void hideTextData()
    {
		var ac			= callback;
		callback		= null;

		isViewDrawTexts = false;

		gameObject.SetActive(false);
		if( ac != null ){
			ac();
		}
	}

#endregion


	public void OnPointerClick( PointerEventData eventData )
	{
		onClick();
	}
}

//----------------------------------------------------------------------
/// <summary>
/// ファイルの解読
/// </summary>

public class textViewCsvDecoder
{
	public string loadPath;
	
	private string[] initPos = {
	    "440x0x0x1x1x1","340x0x0x1x1x1","240x0x0x1x1x1","140x0x0x1x1x1","0x0x0x1x1x1",
	    "-140x0x0x1x1x1","-240x0x0x1x1x1","-340x0x0x1x1x1","-440x0x0x1x1x1",
	};
				                           
	public textViewCsvDecoder(){
	}


	/// <summary>
	/// Collects the block of rows for id. Rows that are empty or contain "//" anywhere are skipped.
	/// A row whose first column equals id starts the block, and rows with an empty first column
	/// continue it. The first row with a different non-empty first column ends the scan, so only
	/// the first block with that id is read.
	/// </summary>
	public void setDecode( List<textViewControlData> ar, string fn, string id ){

		Debug.Log("setDecode(" + fn + ")= " + id);
		bool       sw  = false;
		// Resources.Load returns null for an unknown path, so fd.text then throws
		// NullReferenceException.
		var fd   = Resources.Load( fn ) as TextAsset;

		var spc = new char[] { '\r', '\n' };
		// Splitting on both \r and \n leaves empty strings between CRLF pairs, which the empty
		// check below skips.
		var lns = fd.text.Split(spc);
		var wkid = string.Empty;

		for(int i=0;i<lns.Length;i++){
			var ln  = lns[i];
			if( ln == string.Empty )
				continue;
			if( ln.IndexOf("//") != -1 )
				continue;
			
			var sps = ln.Split(',');
			var idc = sps[0].Replace("\"",string.Empty);
			
			if( idc != string.Empty ){
				Debug.Log("idc " + idc + " = " + id);
				if( ( idc == id ) && ( sw == false ) ){
					wkid = idc;
					sw  = true;
					
				}else
				if( ( wkid != idc) && ( sw == true ) ){
					break;
				}
			}
			
			if( sw ){
				ar.Add( setDecodeLine( ln ) );
			}
		}
	}

	/// <summary>
	/// Quotes are removed from the whole line before it is split on commas, so a quoted field
	/// cannot contain a comma. Columns are: 0 id, 1 to 6 three image-name and placement pairs, 7
	/// sound, 8 name and 9 text, so a row needs at least ten columns.
	/// </summary>
	public textViewControlData setDecodeLine( string ln ){
		var rs        = new textViewControlData();
		var t0  = ln.Replace("\"",string.Empty);
		var sp0 = t0.Split(',');
		rs.image[0].image  = sp0[1];
		if( sp0[2] != string.Empty ){
			splitPositions( rs.image[0], sp0[2] );
		}

		rs.image[1].image  = sp0[3];
		if( sp0[4] != string.Empty ){
			splitPositions( rs.image[1], sp0[4] );
		}

		rs.image[2].image  = sp0[5];
		if( sp0[6] != string.Empty ){
			splitPositions( rs.image[2], sp0[6] );
		}
		rs.sound           = sp0[7];
		rs.name            = sp0[8];
		rs.text            = sp0[9];
		return rs;
	}
	
	/// <summary>
	/// Placement format is "posX x posY x scaleX x scaleY x rot", for example "140x0x1x1x0" gives
	/// position (140,0), scale (1,1) and rotation 0. Parsing uses the invariant culture.
	/// </summary>
	private void splitPositions( textViewControlData.textViewControlDataImage p, string s ){
		var st = s.Split( 'x' );
		p.pos       = new Vector3( float.Parse(st[0], CultureInfo.InvariantCulture), float.Parse(st[1], CultureInfo.InvariantCulture), 0 );
		p.scale     = new Vector3( float.Parse(st[2], CultureInfo.InvariantCulture), float.Parse(st[3], CultureInfo.InvariantCulture), 0 );
		p.rot       = float.Parse(st[4], CultureInfo.InvariantCulture);
		p.posover   = true;
	}
}
