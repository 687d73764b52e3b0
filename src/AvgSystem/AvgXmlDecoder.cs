/*
 * Turns a script file into an avgViewControlRoot of cuts in two passes. setPreDecodeTxt reads the
 * file line by line, rewrites <?...?> directives such as IMPORT, GOTO, IF and QUIT into small <Cut
 * type="control"> blocks, stamps each <Cut type=...> opening tag with its source line, file tag
 * and subtitle, and follows imports recursively into one shared line list. setDecodeParsTxt joins
 * those lines into a single XML string, and execParsing walks the Cut elements in document order.
 * Each cut is built on a fresh, copied or reused avgViewControlDataLoad, and each child element is
 * handed to parseStandard. The valueSetter overloads copy attribute values into the cut and leave
 * a field unchanged when its attribute is missing or empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System;
using System.Xml;
using System.IO;

namespace AvgSystem
{
public class AvgXmlDecoder
{
	/// <summary>
	/// Names accepted by the "int" attribute of move elements; getAvgViewImageMoveData stores the
	/// member's position in this list (easeInQuad = 0, easeInCubic = 3), so reordering or inserting
	/// members changes the meaning of stored move modes.
	/// </summary>
	public enum typeString
	{
		easeInQuad,easeOutQuad,easeInOutQuad,
		easeInCubic,easeOutCubic,easeInOutCubic,
		easeInQuart,easeOutQuart,easeInOutQuart,
		easeInQuint,easeOutQuint,easeInOutQuint,
		easeInSine,easeOutSine,easeInOutSine,
		easeInExpo,easeOutExpo,easeInOutExpo,
		easeInCirc,easeOutCirc,easeInOutCirc,
		linear,spring,
		easeInBounce,easeOutBounce,easeInOutBounce,
		easeInBack,easeOutBack,easeInOutBack,
		easeInElastic,easeOutElastic,easeInOutElastic,
		shake,punch};
	/// <summary>
	/// getDecodeExec builds its result in a separate root and only reads cutdata's cut count for
	/// its log line.
	/// </summary>
	public AvgXmlDecoder()
	{
		cutdata = new avgViewControlRoot ();
	}

	//============================LOG CONTROL
	void logOut(string s)
	{
	}

	/// <summary>
	/// Entry point: runs the directive pass and the XML pass on inFile and returns the filled root;
	/// parse failures surface as the FormatException thrown by execParsing.
	/// </summary>
	public avgViewControlRoot getDecodeExec(string inFile)
	{
		avgViewControlRoot outdata = new avgViewControlRoot();
		outdata.fileName = Path.GetFileNameWithoutExtension (inFile);

		setDecodeParsTxt (inFile, outdata);

		logOut("onSaveAsBytes("+cutdata.cuts.Count+")="+inFile);

		return outdata;
	}
	/// <summary>
	/// Fills outobj in place, so a caller can reuse a root; execParsing clears its cuts before
	/// adding new ones.
	/// </summary>
	public void setDecodeParsTxt(string fn , avgViewControlRoot outobj)
	{
		string output = string.Empty;
		// Lines are joined with no separator, so text spread over several lines inside one element
		// loses its line breaks: "Hello" and "world" on two lines become "Helloworld".
		foreach (string s in setPreDecodeTxt(fn)) {
			output += s; 
		}

		execParsing(outobj , output,fn);
	}

	/// <summary>
	/// Resets the import counter and starts a fresh block dictionary on each call, so the import
	/// limit and any LINE/SET definitions hold for one decode only and are shared by every file
	/// imported during it.
	/// </summary>
	public List<string> setPreDecodeTxt(string fn)
	{
		List<string> outline = new List<string>();

		Dictionary<string,string[]> comps = new Dictionary<string, string[]>();
		m_importCount = 0;
		setImportTxt (fn , outline , comps);

		return outline;
	}

	//XMLのタグ解析
	public string[] GetXmlTags(string str, Regex regex)
	{
		// Removes all double quotes, then returns the first regex match as [whole match, group 1,
		// group 2, ...], each trimmed; no match gives an empty array, which is how callers test
		// whether a directive applies.
		List<string> result = new List<string>();

		//	文字列からクォートを除外する。でないと分割しにくい。
		str = str.Replace("\"", string.Empty);

		//	文字列が正規表現に合致しているかどうか調べて、該当部分を分割する。
		//	(　···)と(···)で囲まれた部分ごとに分割する。マッチ指定子のなかに要素というのがあるらしく、うまく使えば一発で感じに解析してくれるらしい。あまり詳しくない。ので強引にそれっぽい構文に
		MatchCollection mc = regex.Matches(str);
		// Only the first match on the line is used; later directives on the same line are ignored.
		if(mc.Count > 0)
		{
			foreach (Capture group in mc[0].Groups)
			{
				//	「要素［１］」には空白が入っているので、取り除きます。
				result.Add(group.Value.Trim());
			}
		}

		return result.ToArray();
	}
	/// <summary>
	/// Appends the expanded lines of fn to preline and recurses for IMPORT, so imported content
	/// lands exactly where its IMPORT line stood. Directives are tried in a fixed order and the
	/// first pattern that matches wins; lines matching none pass through unchanged.
	/// </summary>
	public void setImportTxt(string fn , List<string> preline , Dictionary<string,string[]> comps)
	{
		m_importCount++;
		// The counter is never decremented and counts files entered, not nesting depth, so one
		// decode reads at most 99 files; later imports are skipped without error, which also stops
		// a file that imports itself.
		if(m_importCount > 99)return;

		logOut("setImportTxt= "+fn);
		List<string> tl = new List<string>();
		string[] tt;
		// Counts every physical line, blanks included, so the cutLine stamped on a Cut is its
		// 1-based line number in this file.
		int cc = 0;
		// Local to this call: an imported file starts with no file tag or subtitle, and its
		// settings do not carry back to the importing file.
		string filetag = string.Empty;
		string subtitle = string.Empty;

		//スクリプト行を sl に取り込む
		string[] sl = File.ReadAllLines(fn);
		foreach (string s in sl) {
			cc++;
			// Blank lines are dropped everywhere, including inside LINE blocks.
			if(s==string.Empty)continue;
			// Ends a LINE block: the first buffered entry is the block name and the rest become
			// its stored lines. The check comes before the buffering branch so the terminator is
			// not itself buffered; an ENDLINE with no open block finds tl empty and throws.
			if(Regex.IsMatch(s,@"<\?ENDLINE\s*\?>"))
			{
				string tn = tl[0];
				tl.RemoveAt(0);
				comps[tn] = tl.ToArray();
				tl.Clear();
				continue;
			}

			// While a LINE block is open, every line is buffered for the block instead of being
			// emitted or checked for directives.
			if (tl.Count > 0) {
				tl.Add(s);
				continue;
			}
			// Opens a LINE block by buffering its trimmed name as the first entry.
			tt = GetXmlTags(s,new Regex(@"<\?LINE\s+(.*?)\s*\?>"));
			if (tt.Length > 0 && tl.Count == 0) {

				tt[1] = tt[1].Trim();
				tl.Add(tt[1]);

				continue;
			}

			// Greedy groups split on the last "=": "<?SET a=b=c ?>" stores key "a=b" with value
			// "c".
			tt = GetXmlTags(s,new Regex(@"<\?SET\s+(.+)=(.+)\s*\?>"));
			if(tt.Length > 0){
				comps[tt[1]] = new string[]{tt[2]};
				continue;
			}

			tt = GetXmlTags(s,new Regex(@"<\?IMPORT\s+(.+)\s*\?>"));
			if(tt.Length > 0){
				// Import paths are relative to the directory of the importing file, not the
				// working directory.
				string cfn = Path.GetDirectoryName(fn)+"/"+tt[1];
				logOut("setImportTxt.path= "+cfn);
				setImportTxt(cfn , preline , comps);
				continue;
			}

			// Sets the filetag stamped onto the Cut tags that follow in this file.
			tt = GetXmlTags(s,new Regex(@"<\?FILETAG\s+(.+)\s*\?>"));
			if(tt.Length > 0){
			　　　filetag = tt[1];
				continue;
			}

			tt = GetXmlTags(s,new Regex(@"<\?SUBTITLE\s+(.+)\s*\?>"));
			if(tt.Length > 0){
				subtitle = tt[1];
				continue;
			}

			// Tried before the bare form; "<?QUIT title ?>" emits a jump to label QUIT with
			// JumpOption "title".
			tt = GetXmlTags(s,new Regex(@"<\?QUIT\s+(.+)\s*\?>"));
			if(tt.Length > 0){
				logOut("setImportTxt.QUIT= "+tt[0]);
				preline.Add("<Cut type=\"control\">");
				preline.Add("<JumpLabel name=\"QUIT\"/>");
				preline.Add(string.Format("<JumpOption name=\"{0}\"/>",tt[1]));
				preline.Add("</Cut>");
				continue;
			}

			// Bare "<?QUIT?>": the argument form cannot match it because it needs whitespace and
			// at least one character before "?>".
			tt = GetXmlTags(s,new Regex(@"<\?\s*QUIT\s*\?>"));
			if(tt.Length > 0){
				logOut("setImportTxt.QUIT= "+tt[0]);
				preline.Add("<Cut type=\"control\">");
				preline.Add("<JumpLabel name=\"QUIT\"/>");
				preline.Add("</Cut>");
				continue;
			}

			// Emits a control cut whose LabelName execParsing registers against that cut's index,
			// making it a jump target.
			tt = GetXmlTags(s,new Regex(@"<\?LABEL\s+(.+)\s*\?>"));
			if(tt.Length > 0){
				logOut("setImportTxt.LABEL= "+tt[0]);
				preline.Add("<Cut type=\"control\">");
				preline.Add(string.Format("<LabelName name=\"{0}\"/>",tt[1]));
				preline.Add("</Cut>");
				continue;
			}
			// The four-argument form must be tried first; the three-argument pattern would also
			// match four words by folding the first two into func. Surplus words join the first
			// group: "<?IF a b c d e ?>" gives func "a b", arg "c", label "d", test "e".
			tt = GetXmlTags(s,new Regex(@"<\?IF\s+(.+)\s+(.+)\s+(.+)\s+(.+)\s*\?>"));
			if(tt.Length > 0){
				logOut("setImportTxt.IF= "+tt[0]);
				preline.Add("<Cut type=\"control\">");
				preline.Add(string.Format("<PreEvent func=\"{0}\" arg=\"{1}\" label=\"{2}\" test=\"{3}\"/>",tt[1],tt[2],tt[3],tt[4]));
				preline.Add("</Cut>");
				continue;
			}
			tt = GetXmlTags(s,new Regex(@"<\?IF\s+(.+)\s+(.+)\s+(.+)\s*\?>"));
			if(tt.Length > 0){
				logOut("setImportTxt.IF= "+tt[0]);
				preline.Add("<Cut type=\"control\">");
				preline.Add(string.Format("<PreEvent func=\"{0}\" arg=\"{1}\" label=\"{2}\"/>",tt[1],tt[2],tt[3]));
				preline.Add("</Cut>");
				continue;
			}

			// Two-argument form first for the same reason; the one-argument form below emits an
			// empty arg.
			tt = GetXmlTags(s,new Regex(@"<\?EXEC\s+(.+)\s+(.+)\s*\?>"));
			if(tt.Length > 0){
				logOut("setImportTxt.EXEC= "+tt[0]);
				preline.Add("<Cut type=\"control\">");
				preline.Add(string.Format("<PreEvent func=\"{0}\" arg=\"{1}\"/>",tt[1],tt[2]));
				preline.Add("</Cut>");
				continue;
			}
			tt = GetXmlTags(s,new Regex(@"<\?EXEC\s+(.+)\s*\?>"));
			if(tt.Length > 0){
				logOut("setImportTxt.EXEC= "+tt[0]);
				preline.Add("<Cut type=\"control\">");
				preline.Add(string.Format("<PreEvent func=\"{0}\" arg=\"\"/>",tt[1]));
				preline.Add("</Cut>");
				continue;
			}
			tt = GetXmlTags(s,new Regex(@"<\?SUBTITLE\s+(.+)\s*\?>"));
			if(tt.Length > 0){
				logOut("setImportTxt.SUBTITLE= "+tt[0]);
				preline.Add("<Cut type=\"control\">");
				preline.Add(string.Format("<SubSaveTitle name=\"{0}\"/>",tt[1]));
				preline.Add("</Cut>");
				continue;
			}

			// "<?GOTO label file ?>" jumps to a label in another file; the single-argument form
			// below stays in the current file.
			tt = GetXmlTags(s,new Regex(@"<\?GOTO\s+(.+)\s+(.+)\s*\?>"));
			if(tt.Length > 0){
				logOut("setImportTxt.GOTO= "+tt[0]);
				preline.Add("<Cut type=\"control\">");
				preline.Add(string.Format("<JumpLabel name=\"{0}\"/>",tt[1]));
				preline.Add(string.Format("<JumpFile name=\"{0}\"/>",tt[2]));
				preline.Add("</Cut>");
				continue;
			}
			tt = GetXmlTags(s,new Regex(@"<\?GOTO\s+(.+)\s*\?>"));
			if(tt.Length > 0){
				logOut("setImportTxt.GOTO= "+tt[0]);
				preline.Add("<Cut type=\"control\">");
				preline.Add(string.Format("<JumpLabel name=\"{0}\"/>",tt[1]));
				preline.Add("</Cut>");
				continue;
			}

			// Same as GOTO plus ControlCall type 1; RETURN below emits ControlCall type 2.
			tt = GetXmlTags(s,new Regex(@"<\?GOSUB\s+(.+)\s+(.+)\s*\?>"));
			if(tt.Length > 0){
				logOut("setImportTxt.GOSUB= "+tt[0]);
				preline.Add("<Cut type=\"control\">");
				preline.Add("<ControlCall type=\"1\"/>");
				preline.Add(string.Format("<JumpLabel name=\"{0}\"/>",tt[1]));
				preline.Add(string.Format("<JumpFile name=\"{0}\"/>",tt[2]));
				preline.Add("</Cut>");
				continue;
			}
			tt = GetXmlTags(s,new Regex(@"<\?GOSUB\s+(.+)\s*\?>"));
			if(tt.Length > 0){
				logOut("setImportTxt.GOSUB= "+tt[0]);
				preline.Add("<Cut type=\"control\">");
				preline.Add("<ControlCall type=\"1\"/>");
				preline.Add(string.Format("<JumpLabel name=\"{0}\"/>",tt[1]));
				preline.Add("</Cut>");
				continue;
			}

			tt = GetXmlTags(s,new Regex(@"<\?\s*RETURN\s*\?>"));
			if(tt.Length > 0){
				logOut("setImportTxt.RETURN= "+tt[0]);
				preline.Add("<Cut type=\"control\">");
				preline.Add("<ControlCall type=\"2\"/>");
				preline.Add("</Cut>");
				continue;
			}

			// Matches only tags written as "<Cut" plus whitespace plus "type="; Cut tags without a
			// leading type attribute are not stamped.
			tt = GetXmlTags(s,new Regex(@"<Cut\s+type="));
			if(tt.Length > 0)
			{
				string addtag = string.Format("<Cut cutLine=\"{0}\" filetag=\"{1}\" subtitle=\"{2}\"",cc,filetag,subtitle) ;
				preline.Add(s.Replace("<Cut",addtag));
				logOut("setImportTxt.lineCount= "+addtag);
				continue;
			}

			preline.Add(s);
		}
	}

	// stringデータ　setter
	public string valueSetter(string s , string tg , XmlNode n){
		// Returns the attribute value when present and non-empty, otherwise the passed-in current
		// value, so an empty attribute cannot clear a field.
		if(n.Attributes[tg]!=null && n.Attributes[tg].Value != string.Empty){
			return n.Attributes[tg].Value;
		}
		return s;
	}
	// boolデータ　setter
	public bool valueSetter(bool s , string tg , XmlNode n){
		if(n.Attributes[tg]!=null && n.Attributes[tg].Value != string.Empty){
			// bool.Parse throws on anything other than true/false, ignoring case. Inside
			// execParsing that fails the whole file with a FormatException naming the cut's line.
			return bool.Parse(n.Attributes[tg].Value);
		}
		return s;
	}
	// intデータ　setter
	public int valueSetter(int s , string tg , XmlNode n){
		if(n.Attributes[tg]!=null && n.Attributes[tg].Value != string.Empty){
			// int.Parse rejects anything but a whole number, so "1.5" throws and fails the whole
			// file through execParsing.
			return int.Parse(n.Attributes[tg].Value);
		}
		return s;
	}
	// floatデータ　setter
	public float valueSetter(float s , string tg , XmlNode n){
		if(n.Attributes[tg]!=null && n.Attributes[tg].Value != string.Empty){
			// Parsed in the invariant culture, so the decimal mark is a point on every system.
			return float.Parse(n.Attributes[tg].Value, System.Globalization.CultureInfo.InvariantCulture);
		}
		return s;
	}
	// InnerData setter
	public string valueSetterInner(XmlNode n){
		// Returns the concatenated text of the node and its descendants, or an empty string.
		if(n.InnerText!=null && n.InnerText != string.Empty){
			return n.InnerText;
		}
		return string.Empty;
	}
	// Selecter setter
	public avgViewSelectData valueSetterSelecter(XmlNode n,int i){
		// Each select entry carries the index from its element name, an enable flag, the target
		// label and the element text as its caption.
		avgViewSelectData d = new avgViewSelectData();
		d.id = i;
		d.enable = valueSetter(d.enable , "enable" , n);
		d.jumplabel = valueSetter(d.jumplabel , "label" , n);
		d.text = valueSetterInner(n);
		return d;
	}

	public avgViewControlRoot cutdata;
	/// <summary>
	/// Shared across the recursive setImportTxt calls of one decode; setPreDecodeTxt resets it.
	/// </summary>
	private int m_importCount;
	public bool logOutEnable;
	private static Dictionary<string,int> es;
	public bool isProg = true;
	//データパース本体
	public avgViewControlDataLoad execParsing(avgViewControlRoot outobj, string inobj , string fn)
	{
		// Index of the Cut being parsed, replaced by its stamped source line once read, so a
		// failure reports that line in the thrown message.
		int cc = 0;
		//XMLファイルの読み込みと解析
		try
		{
			// Deliberately lives outside the loop: "exp" cuts apply their children to the previous
			// cut's object.
			avgViewControlDataLoad stage_data = null;

			outobj.cuts.Clear();
			int stage_count = 0;

			int stage_include = -1;

			bool nameset = false;
			bool textset = false;
			// Last stored ordinary cut; "over" and "select" cuts start as copies of it. It stays
			// null until one is stored.
			avgViewControlDataLoad cdl = null;
			// Replaces the extension-less name set by getDecodeExec, so the returned root holds
			// the file name with its extension.
			outobj.fileName = System.IO.Path.GetFileName(fn);
			// xmlデータコントロール
			XmlDocument doc = new XmlDocument();
			// The joined text must form one well-formed XML document with a single root element,
			// so the script and its imports together need one enclosing element.
			doc.Load(new StringReader(inobj));
			XmlNode mainNode = doc.DocumentElement;
			// An optional "event" attribute on the root element becomes the file-level event.
			outobj.fileEvent = valueSetter(outobj.fileEvent , "event" , mainNode);

			//node listの取り出し
			XmlNodeList stageList = doc.GetElementsByTagName("Cut");
			// GetElementsByTagName returns every Cut element in the document, nested ones
			// included, in document order.
			for( int stage_cnt=0; stage_cnt<stageList.Count; stage_cnt++ )
			{
				cc = stage_cnt;
				//各ノードの取り出し
				XmlNode stageNode = stageList[stage_cnt];
				bool isExp = false;
				// The type attribute is required; a Cut without it throws and fails the file.
				string data_mode = stageNode.Attributes["type"].Value;
				stage_include = -1;

				// "exp" skips the per-cut reset and is never stored or counted; if it comes before
				// any other cut, stage_data is null and any recognized child element throws.
				if(data_mode == "exp")
				{
					isExp = true;
				}
				else
				{
					if(data_mode == "new")
					{
						stage_data = new avgViewControlDataLoad();
					}
					else if(data_mode == "over")//このタグがはいってるとき　Cut間の変更が保存される
					{
						// "over" copies the last ordinary cut so sprites, camera and other state
						// persist, and the element lists only what changes.
						stage_data = new avgViewControlDataLoad(cdl);
					}
					else
					if(data_mode == "control")
					{
						// A control cut starts empty, so it carries no visual state from earlier
						// cuts.
						stage_data = new avgViewControlDataLoad();
						stage_data.controlCut = true;
					}
					else
					if(data_mode == "select")
					{
						// A select cut keeps the previous scene and, as skipped below, its window
						// name and text.
						stage_data = new avgViewControlDataLoad(cdl);
						stage_data.select_enable = true;
					}
					stage_data.cutTag = valueSetter(stage_data.cutTag , "mode" , stageNode);
					stage_data.cutLine = valueSetter(stage_data.cutLine , "cutLine" , stageNode);
					// From here errors report the source line; for cuts in imported files this is
					// the line in the imported file, while the message names the top-level file.
					cc = stage_data.cutLine;
					stage_data.fileTag = valueSetter(stage_data.fileTag , "filetag" , stageNode);
					stage_data.subTitle = valueSetter(stage_data.subTitle , "subtitle" , stageNode);

					stage_data.clearJump();
					// Atoms and voice survive into the next cut only when their next flag was set
					// (a non-empty Atoms file, or Voice back="true"); sounds and select entries
					// always start empty.
					if(!stage_data.audio.atoms.next)
						stage_data.audio.atoms.Clear();
					stage_data.audio.sound.Clear();
					if(!stage_data.audio.voice.next)
						stage_data.audio.voice.Clear();
					stage_data.select.Clear();

					stage_data.clearMove();

					logOut("Cut= "+stage_count);
					nameset = false;
					textset = false;
				}
				//個々の要素の取り出し
				foreach (XmlNode n in stageNode.ChildNodes)
				{
					// Children are applied in document order, so a later element overrides an
					// earlier one for the same field.
					parseStandard(stage_data , n , ref nameset , ref textset);
				}

				if( isExp == true )continue;

				// An inherited name or text is cleared unless this cut set a non-empty one, so an
				// "over" cut does not show the previous line again.
				if(!stage_data.select_enable){
					if(!nameset)
						stage_data.window.name = string.Empty;
					if(!textset)
						stage_data.window.text = string.Empty;
				}
				// stage_count equals the index this cut takes in outobj.cuts, so labels map to cut
				// positions.
				if(stage_data.labelname != string.Empty){
					outobj.setLabel(stage_count,stage_data.labelname);
				}

					if( stage_include >= 0)
					{
						outobj.cuts[stage_include] = stage_data.Optimization();
					}
					else
					{
						outobj.cuts.Add(stage_data.Optimization());
					}
				// Control and select cuts never become the base for later "over" cuts.
				if(!stage_data.controlCut && !stage_data.select_enable)
					cdl = new avgViewControlDataLoad(stage_data);


				stage_count++;
				outobj.count = stage_count;
				// Reset on the working object only after it has been stored and copied into cdl.
				stage_data.controlCall = 0;
			}
			// Returns the last working cut object, or null when the document has no Cut elements.
			return stage_data;
		}
		catch(Exception e)
		{
			// Every failure becomes a FormatException such as "story.xml(12): message", with the
			// original exception kept as inner exception.
			throw new FormatException(string.Format("{0}({1}): {2}",fn,cc,e.Message),e);
		}
	}
	/// <summary>
	/// Dispatches one child element by name; unknown names, and text or comment nodes, fall through
	/// and change nothing. isname and istext report whether Name or Text set a non-empty value.
	/// </summary>
	public void parseStandard(avgViewControlDataLoad stage, XmlNode nd , ref bool isname , ref bool istext){
		char[] splitchar = {',',';'};
			switch (nd.Name) 
			{
			// Appends a marker on each occurrence, so two SaveFileTag elements add it twice.
			case "SaveFileTag":stage.fileTag += "saveTagControl;";break;
			case "ControlCall"	:stage.controlCall = valueSetter(stage.controlCall , "type" , nd);break;

			// Clears all three sprite layers and the 3D background image.
			case "SpriteClearALL":stage.bg3dimage.image = string.Empty;stage.bgimage.Clear();stage.mainimage.Clear();stage.subimage.Clear();break;
			case "BgSpriteClear"	:stage.bgimage.Clear();break;
			case "SpriteClear"	:stage.mainimage.Clear();break;
			case "SubSpriteClear":stage.subimage.Clear();break;

			// Slot numbers come from the element name. The pivot, centered here, is applied only
			// when the slot is first created; an existing slot keeps its pivot.
			case "BgSprite_0":	SetViewImageData(stage.bgimage,nd,0  ,0.5f , 0.5f );break;
			case "BgSprite_1":	SetViewImageData(stage.bgimage,nd,1  ,0.5f , 0.5f );break;
			case "BgSprite_2":	SetViewImageData(stage.bgimage,nd,2  ,0.5f , 0.5f );break;
			case "BgSprite_3":	SetViewImageData(stage.bgimage,nd,3  ,0.5f , 0.5f );break;
			case "BgSprite_4":	SetViewImageData(stage.bgimage,nd,4  ,0.5f , 0.5f );break;
			case "BgSprite_5":	SetViewImageData(stage.bgimage,nd,5  ,0.5f , 0.5f );break;
			case "BgSprite_6":	SetViewImageData(stage.bgimage,nd,6  ,0.5f , 0.5f );break;
			case "BgSprite_7":	SetViewImageData(stage.bgimage,nd,7  ,0.5f , 0.5f );break;

			// Adds a move step to the slot, creating it if absent. A slot created here skips the
			// layer pivot, and a later sprite element for it will not apply the pivot either.
			case "BgSpriteM_0":	getAvgViewImageMoveData(searchViewImageData(stage.bgimage,0),nd,m_zero);break;
			case "BgSpriteM_1":	getAvgViewImageMoveData(searchViewImageData(stage.bgimage,1),nd,m_zero);break;
			case "BgSpriteM_2":	getAvgViewImageMoveData(searchViewImageData(stage.bgimage,2),nd,m_zero);break;
			case "BgSpriteM_3":	getAvgViewImageMoveData(searchViewImageData(stage.bgimage,3),nd,m_zero);break;
			case "BgSpriteM_4":	getAvgViewImageMoveData(searchViewImageData(stage.bgimage,4),nd,m_zero);break;
			case "BgSpriteM_5":	getAvgViewImageMoveData(searchViewImageData(stage.bgimage,5),nd,m_zero);break;
			case "BgSpriteM_6":	getAvgViewImageMoveData(searchViewImageData(stage.bgimage,6),nd,m_zero);break;
			case "BgSpriteM_7":	getAvgViewImageMoveData(searchViewImageData(stage.bgimage,7),nd,m_zero);break;

			// Main sprites default to a bottom-centered pivot (0.5, 0), unlike the centered
			// background and sub layers.
			case "Sprite_0":	SetViewImageData(stage.mainimage,nd,0 ,0.5f , 0f );break;
			case "Sprite_1":	SetViewImageData(stage.mainimage,nd,1 ,0.5f , 0f );break;
			case "Sprite_2":	SetViewImageData(stage.mainimage,nd,2 ,0.5f , 0f );break;
			case "Sprite_3":	SetViewImageData(stage.mainimage,nd,3 ,0.5f , 0f );break;
			case "Sprite_4":	SetViewImageData(stage.mainimage,nd,4 ,0.5f , 0f );break;
			case "Sprite_5":	SetViewImageData(stage.mainimage,nd,5 ,0.5f , 0f );break;
			case "Sprite_6":	SetViewImageData(stage.mainimage,nd,6 ,0.5f , 0f );break;
			case "Sprite_7":	SetViewImageData(stage.mainimage,nd,7 ,0.5f , 0f );break;
			case "Sprite_8":	SetViewImageData(stage.mainimage,nd,8 ,0.5f , 0f );break;
			case "Sprite_9":	SetViewImageData(stage.mainimage,nd,9 ,0.5f , 0f );break;

			case "SpriteM_0":	getAvgViewImageMoveData(searchViewImageData(stage.mainimage,0),nd,m_zero);break;
			case "SpriteM_1":	getAvgViewImageMoveData(searchViewImageData(stage.mainimage,1),nd,m_zero);break;
			case "SpriteM_2":	getAvgViewImageMoveData(searchViewImageData(stage.mainimage,2),nd,m_zero);break;
			case "SpriteM_3":	getAvgViewImageMoveData(searchViewImageData(stage.mainimage,3),nd,m_zero);break;
			case "SpriteM_4":	getAvgViewImageMoveData(searchViewImageData(stage.mainimage,4),nd,m_zero);break;
			case "SpriteM_5":	getAvgViewImageMoveData(searchViewImageData(stage.mainimage,5),nd,m_zero);break;
			case "SpriteM_6":	getAvgViewImageMoveData(searchViewImageData(stage.mainimage,6),nd,m_zero);break;
			case "SpriteM_7":	getAvgViewImageMoveData(searchViewImageData(stage.mainimage,7),nd,m_zero);break;
			case "SpriteM_8":	getAvgViewImageMoveData(searchViewImageData(stage.mainimage,8),nd,m_zero);break;
			case "SpriteM_9":	getAvgViewImageMoveData(searchViewImageData(stage.mainimage,9),nd,m_zero);break;

			case "SubSprite_0":	SetViewImageData(stage.subimage,nd,0 ,0.5f , 0.5f );break;
			case "SubSprite_1":	SetViewImageData(stage.subimage,nd,1 ,0.5f , 0.5f );break;
			case "SubSprite_2":	SetViewImageData(stage.subimage,nd,2 ,0.5f , 0.5f );break;
			case "SubSprite_3":	SetViewImageData(stage.subimage,nd,3 ,0.5f , 0.5f );break;
			case "SubSprite_4":	SetViewImageData(stage.subimage,nd,4 ,0.5f , 0.5f );break;
			case "SubSprite_5":	SetViewImageData(stage.subimage,nd,5 ,0.5f , 0.5f );break;
			case "SubSprite_6":	SetViewImageData(stage.subimage,nd,6 ,0.5f , 0.5f );break;
			case "SubSprite_7":	SetViewImageData(stage.subimage,nd,7 ,0.5f , 0.5f );break;
			case "SubSprite_8":	SetViewImageData(stage.subimage,nd,8 ,0.5f , 0.5f );break;
			case "SubSprite_9":	SetViewImageData(stage.subimage,nd,9 ,0.5f , 0.5f );break;

			// Camera position and rotation take no depth offset, unlike sprites.
			case "CameraPos":
				valueSetterVec(stage.camrrapos.transform.position,"pos",nd,0);
				valueSetterVec(stage.camrrapos.transform.rotation,"rot",nd,0);
				break;
			case "CameraPosM":	getAvgViewImageMoveData(stage.camrrapos,nd,0);break;

			case "FollowCamera":
				stage.followCamera = valueSetter(stage.followCamera , "enable" , nd);
				break;

			// Each light element targets one fixed light; see getavgViewLightData for how a
			// missing "val" disables it.
			case "DirectLight":	getavgViewLightData(stage.lights.direct,nd);break;
			case "PointLight":	getavgViewLightData(stage.lights.point,nd);break;
			case "SpotLightLeft":	getavgViewLightData(stage.lights.spotL,nd);break;
			case "SpotLightRight":	getavgViewLightData(stage.lights.spotR,nd);break;

			case "FixImage":
				{

				stage.window.fiximage = valueSetter(stage.window.fiximage , "file" , nd);
				// An empty file attribute keeps the previous image, so the enable flag then stays
				// as it was.
				stage.window.fiximage_enable = stage.window.fiximage != string.Empty;
				}break;
			case "FaceImage":
				{

				stage.window.faceimage = valueSetter(stage.window.faceimage , "file" , nd);
				stage.window.faceimage_enable = stage.window.faceimage != string.Empty;
				}break;
			case "WindowImage":
				{

				stage.window.windowimage = valueSetter(stage.window.windowimage , "file" , nd);
				}break;
			case "WindowEnable":
				{

					stage.window_enable = valueSetter(stage.window_enable , "enable" , nd);
				}break;
			case "Name"	:
				{
				// Setting isname only for non-empty names lets execParsing clear the inherited
				// name otherwise.
				stage.window.name = valueSetterInner(nd);
				if(stage.window.name != string.Empty)isname = true;}break;
			case "Text"	:
				{
				// A non-empty Text turns the window on. Trailing whitespace, then trailing commas
				// and semicolons are removed: "Hello;; " becomes "Hello". Whitespace-only text
				// still counts as set and leaves an empty line.
				string s = valueSetterInner(nd);
				if(s != string.Empty){
					stage.window_enable = true;
					s = nd.InnerText.TrimEnd();
					if(s.Length > 0)
					{
						s = s.TrimEnd(splitchar);
					}
					istext = true;
					stage.window.text = s;
				}}break;
			case "String0"	:
				{
					// Same trimming as Text, but neither enables the window nor marks text as set.
					string s = valueSetterInner(nd);
				if(s != string.Empty){
					s = nd.InnerText.TrimEnd();
					if(s.Length > 0)
					{
						s = s.TrimEnd(splitchar);
					}
					stage.window.str[0] = s;
				}}break;
			case "String1"	:
				{
					string s = valueSetterInner(nd);
				if(s != string.Empty){
					s = nd.InnerText.TrimEnd();
					if(s.Length > 0)
					{
						s = s.TrimEnd(splitchar);
					}
					stage.window.str[1] = s;
				}}break;
			case "String2"	:
				{
					string s = valueSetterInner(nd);
				if(s != string.Empty){
					s = nd.InnerText.TrimEnd();
					if(s.Length > 0)
					{
						s = s.TrimEnd(splitchar);
					}
					stage.window.str[2] = s;
				}}break;

			case "Trans":
				{

					stage.effect.fixdis_enabled = valueSetter(stage.effect.fixdis_enabled , "enable" , nd);
				}break;
			case "TransTime":
				{

					stage.effect.fixdis_time = valueSetter(stage.effect.fixdis_time , "time" , nd);
				}break;
			case "TransImage":
				{

					stage.effect.fixeffect = valueSetter(stage.effect.fixeffect , "file" , nd);
				}break;

			case "LabelName":
				{

					stage.labelname = valueSetter(stage.labelname , "name" , nd);
				}break;
			case "JumpLabel":
				{

					stage.jumplabel = valueSetter(stage.jumplabel , "name" , nd);
				}break;
			case "JumpFile":
				{

					stage.jumpfile = valueSetter(stage.jumpfile , "name" , nd);
				}break;
			case "JumpOption":
				{

					stage.jumpOtption = valueSetter(stage.jumpOtption , "name" , nd);
				}break;
			case "PreEventTxt":
				{

					stage.preEvent.func = valueSetter(stage.preEvent.func , "func" , nd);
					// Options come from the element text split on commas; without text the
					// previous options stay.
					if(nd.InnerText!=string.Empty){
						stage.preEvent.option = new List<string>(nd.InnerText.Split(','));
					}
					stage.preEvent.returnType = false;
				}break;
			case "PreEvent":
				{
					string s;
					stage.preEvent.func = valueSetter(stage.preEvent.func , "func" , nd);
					// arg is read with an empty default, so a missing arg keeps the previous
					// option list rather than clearing it.
					s = valueSetter(string.Empty , "arg" , nd);
					if(s!=string.Empty){
						stage.preEvent.option = new List<string>(s.Split(','));
					}

					// A label turns the event into a branching one with its comma-separated labels
					// and test; without one the event returns nothing.
					s = valueSetter(string.Empty , "label" , nd);
					if(s!=string.Empty){
						stage.preEvent.returnType = true;
						stage.preEvent.label = new List<string>(s.Split(','));
						stage.preEvent.testMode = valueSetter(stage.preEvent.testMode , "test" , nd);
					}
					else
					{	stage.preEvent.returnType = false;}
				}break;
			case "SelectEvent":
				{
					// Like PreEvent without labels, but the test attribute is read in all cases.
					string s;
					stage.preEvent.func = valueSetter(stage.preEvent.func , "func" , nd);
					s = valueSetter(string.Empty , "arg" , nd);
					if(s!=string.Empty){
						stage.preEvent.option = new List<string>(s.Split(','));
					}
						
					stage.preEvent.returnType = false;

					stage.preEvent.testMode = valueSetter(stage.preEvent.testMode , "test" , nd);
				}break;

			case "PreWait":
				{

					stage.preWait = valueSetter(stage.preWait , "time" , nd);
				}break;
			case "PostWait":
				{

					stage.postWait = valueSetter(stage.postWait , "time" , nd);
				}break;
			case "Bgm":
				{

					stage.audio.bgm.file = valueSetter(stage.audio.bgm.file , "file" , nd);
				}break;
			case "Voice":
				{
					stage.audio.voice.file = valueSetter(stage.audio.voice.file , "file" , nd);
					string s = valueSetter(string.Empty , "back" , nd);
					if(s!=string.Empty){
						// "back" must be true or false in any letter case; it decides whether the
						// voice survives the next cut's reset.
						stage.audio.voice.next = bool.Parse(s);
					}else{
						stage.audio.voice.next = false;
					}
				}break;
			// The number in the name is not stored; every Sound element appends a new entry in
			// document order.
			case "Sound_0":	SetSoundData(stage.audio.sound,nd);break;
			case "Sound_1":	SetSoundData(stage.audio.sound,nd);break;
			case "Sound_2":	SetSoundData(stage.audio.sound,nd);break;
			case "Sound_3":	SetSoundData(stage.audio.sound,nd);break;
			case "Sound_4":	SetSoundData(stage.audio.sound,nd);break;

			case "Atoms":
				{

					stage.audio.atoms.file = valueSetter(stage.audio.atoms.file , "file" , nd);
				 	// A non-empty file marks the atoms entry to carry into the next cut.
				 	stage.audio.atoms.next = stage.audio.atoms.file != string.Empty;
				}break;

			case "CameraFxEnable":
				{

					stage.effect.cam_efx_enable = valueSetter(stage.effect.cam_efx_enable , "enable" , nd);
				}break;
			case "Camfx_blur":
				{

					stage.effect.cam_efx_blur = valueSetter(stage.effect.cam_efx_blur , "enable" , nd);
				}break;
			case "Camfx_gray":
				{

					stage.effect.cam_efx_gray = valueSetter(stage.effect.cam_efx_gray , "enable" , nd);
				}break;
			case "Camfx_sepia":
				{

					stage.effect.cam_efx_sepia = valueSetter(stage.effect.cam_efx_sepia , "enable" , nd);
				}break;
			case "Camfx_glow":
				{

					stage.effect.cam_efx_glow = valueSetter(stage.effect.cam_efx_glow , "enable" , nd);
				}break;

			// Entries are appended in document order with the id from the element name, so ids can
			// repeat or arrive out of order.
			case "Select_0":{stage.select.Add(valueSetterSelecter(nd,0));}break;
			case "Select_1":{stage.select.Add(valueSetterSelecter(nd,1));}break;
			case "Select_2":{stage.select.Add(valueSetterSelecter(nd,2));}break;
			case "Select_3":{stage.select.Add(valueSetterSelecter(nd,3));}break;
			case "Select_4":{stage.select.Add(valueSetterSelecter(nd,4));}break;
			case "Select_5":{stage.select.Add(valueSetterSelecter(nd,5));}break;
			case "Select_6":{stage.select.Add(valueSetterSelecter(nd,6));}break;
			case "Select_7":{stage.select.Add(valueSetterSelecter(nd,7));}break;
			}
	}

		/// <summary>
		/// Finds the entry with id n or appends a new one with default settings; -1 yields null.
		/// </summary>
		public avgViewImageData searchViewImageData(List<avgViewImageData> d,int n){
			if(n==-1)return null;
			avgViewImageData l = d.Find((avgViewImageData a)=>{return a.id == n;});
			if(l == null){
				l = new avgViewImageData();
				l.id = n;
				d.Add(l);
			}
			return l;
		}

		/// <summary>
		/// Finds or creates slot n, applying the layer pivot (pw, ph) only on creation, then
		/// overlays the element's attributes.
		/// </summary>
		public void SetViewImageData(List<avgViewImageData> d,XmlNode nd,int n , float pw , float ph){
			avgViewImageData l = d.Find((avgViewImageData a)=>{return a.id == n;});
			if(l == null){
				l = new avgViewImageData();
				l.pivot.x = pw;
				l.pivot.y = ph;
				l.id = n;
				d.Add(l);
			}
			getAvgViewImageData(l,nd);
		}
		/// <summary>
		/// Always appends a new entry; missing file or delay keep the new entry's defaults.
		/// </summary>
		public void SetSoundData(List<avgViewAudioData.ValueData> d , XmlNode nd){
			avgViewAudioData.ValueData a = new avgViewAudioData.ValueData();
			a.file = valueSetter(a.file,"file",nd);
			a.delay = valueSetter(a.delay,"delay",nd);
			d.Add(a);
		}
		/// <summary>
		/// Without a "val" attribute the light is switched off and its other fields are left as
		/// they were; with one, only the attributes present are read.
		/// </summary>
		public void getavgViewLightData (avgViewLightData.ValueData d , XmlNode nd)
		{
			if(nd.Attributes["val"] == null)
			{
				d.enable = false;
			}else{
				d.enable = true;
				d.intensity = valueSetter(d.intensity,"val",nd);
				valueSetterVec(d.position,"pos",nd,m_zero);
				valueSetterColor(d.color,"color",nd);
				valueSetterVec(d.rotation,"rot",nd,0);
				d.range = valueSetter(d.range,"range",nd);
				d.angle = valueSetter(d.angle,"angle",nd);
			}
		}

		/// <summary>
		/// Pads or truncates to exactly 20 entries: three inputs give three values followed by 17
		/// nulls.
		/// </summary>
		public string[] getDataStringArray(string[] t)
		{
			var s = new string[20];
			for(int i = 0 ; i < 20 ; i++)
			{
				if(i < t.Length)
				{
					s[i] = t[i];
				}else{
					s[i] = null;
				}
			}
			return s;
		}

		/// <summary>
		/// True for any value except null, empty, "null" or "*".
		/// </summary>
		private bool checkSplitText(string s)
		{
			return s!=null && s!=string.Empty && s!="null" && s!="*";
		}

		/// <summary>
		/// Needs at least two "x"-separated numbers; extra ones are ignored.
		/// </summary>
		public void valueSetterVec2d(Vector2Serializer d , string tg , XmlNode n)
		{
			if(n.Attributes[tg]!=null && n.Attributes[tg].Value != string.Empty){
				float[] a = getXparse(n.Attributes[tg].Value);
				d.x = a[0];
				d.y = a[1];
			}
		}

		/// <summary>
		/// Needs at least three "x"-separated numbers. zOffset is added to z, so sprites given "0x0x0"
		/// get z = 989.092.
		/// </summary>
		public void valueSetterVec(Vector3Serializer d , string tg , XmlNode n , float zOffset)
		{
			if(n.Attributes[tg]!=null && n.Attributes[tg].Value != string.Empty){
				float[] a = getXparse(n.Attributes[tg].Value);
				d.x = a[0];
				d.y = a[1];
				d.z = a[2] + zOffset;
			}
		}
		/// <summary>
		/// When the third number is 0, x and y come from depth: z / m_zero with the sign of the
		/// given x and y, and z becomes 1. With pos "0x0x0" (z = 989.092), scale "-2x1x0" gives
		/// (-1, 1, 1); only the sign of each given value is kept.
		/// </summary>
		public void valueSetterVecScale(Vector3Serializer d , string tg , XmlNode n , float z)
		{
			if(n.Attributes[tg]!=null && n.Attributes[tg].Value != string.Empty){
				float[] a = getXparse(n.Attributes[tg].Value);
			 	if(a[2] == 0 )
				{
					d.x = z/m_zero;
					d.y = z/m_zero;
					d.z = 1f;
					if(a[0] < 0) d.x *= -1;
					if(a[1] < 0) d.y *= -1;
				}else{
					d.x = a[0];
					d.y = a[1];
					d.z = a[2];
				}
			}
		}
		/// <summary>
		/// Needs three or four numbers; alpha defaults to 1, so "1x0x0" is opaque red.
		/// </summary>
		public void valueSetterColor(ColorSerializer d , string tg , XmlNode n)
		{
			if(n.Attributes[tg]!=null && n.Attributes[tg].Value != string.Empty){
				float[] a = getXparse(n.Attributes[tg].Value);
				d.r = a[0];
				d.g = a[1];
				d.b = a[2];
				d.a = a.Length > 3? a[3]:1;
			}
		}
		/// <summary>
		/// Depth offset added to sprite, sprite-move and light positions, and the divisor for
		/// depth-derived scale, so z = 0 in a script means unit scale.
		/// </summary>
		private float m_zero = 989.092f;
		public void getAvgViewImageData(avgViewImageData d , XmlNode nd){
			// A present but empty file attribute disables the image; a missing one leaves image
			// and enable as they were.
			if(nd.Attributes["file"] != null )
			{
				d.image = nd.Attributes["file"].Value;
				d.enable = d.image != string.Empty;
			}
			valueSetterVec(d.transform.position,"pos",nd,m_zero);
			valueSetterVec(d.transform.rotation,"rot",nd,0);
			// Position must be read before scale, because depth-derived scale uses the z just set.
			valueSetterVecScale(d.transform.scale,"scale",nd,d.transform.position.z);
			valueSetterColor(d.color,"color",nd);
			d.bill = valueSetter(d.bill,"bill",nd);
			d.addimage[0] = valueSetter(d.addimage[0],"add0",nd);
			d.addimage[1] = valueSetter(d.addimage[1],"add1",nd);
			d.abs = valueSetter(d.abs,"abs",nd);
			valueSetterVec2d(d.pivot,"pivot",nd);
			d.flip = valueSetter(d.flip,"flip",nd);
		}

		public enum loopString{none,loop,pingPong}
		/// <summary>
		/// Each call appends a new move step to m and returns m; ex is the depth offset, m_zero for
		/// sprites and 0 for the camera.
		/// </summary>
		public avgViewImageData getAvgViewImageMoveData(avgViewImageData m, XmlNode nd , float ex){
			avgViewImageMoveData d = new avgViewImageMoveData();
			string s;
			if(nd.Attributes["int"]!=null){
				s = nd.Attributes["int"].Value;
				try{
					// Case-sensitive name lookup into typeString, so "EaseInCubic" falls back to
					// easeOutQuad; Enum.Parse also takes numeric strings, so "3" stores 3. Without
					// an "int" attribute the mode keeps its default.
					d.moveMode= ((int)Enum.Parse(typeof(typeString), s, false));
				}catch
				{
					d.moveMode= (int)typeString.easeOutQuad;
				}
			}

			// Depth-derived scale below uses this step's own position z, not the sprite's.
			valueSetterVec(d.transform.position,"pos",nd,ex);
			valueSetterVec(d.transform.rotation,"rot",nd,0);
			valueSetterVecScale(d.transform.scale,"scale",nd,d.transform.position.z);
			valueSetterColor(d.color,"color",nd);
			d.moveTime = valueSetter(d.moveTime,"time",nd);
			d.moveDelay = valueSetter(d.moveDelay,"delay",nd);
			d.moveLoop = valueSetter(d.moveLoop,"loop",nd);
			d.moveNext = valueSetter(d.moveNext,"next",nd);

			m.moveData.Add(d);

			return m;
		}

		/// <summary>
		/// Splits on 'x' and parses each part with the invariant culture: "1.5x-2x0" gives [1.5,
		/// -2, 0]. Null or empty input yields null, and a non-numeric part throws.
		/// </summary>
		public float[] getXparse(string s)
		{
			if(s == string.Empty || s==null)
			{
				return null;
			}

			string[] ss = s.Split('x');
			var v = new float[ss.Length];
			for(int i=0 ; i < ss.Length ; i++)
			{
				v[i] = float.Parse(ss[i], System.Globalization.CultureInfo.InvariantCulture);
			}
			return  v;
		}

}

}//AvgSystem
