using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using System.Reflection;
using System.Collections.Generic;

/// <summary>
/// コンポーネントベースクラス.
/// コンポーネントの根底処理
/// member modalControl ModalControlクラス取得用プロパティ(ユーザー不要）
/// member soundManager SoundManegerクラス取得用プロパティ
/// member storPosition Vector2型 (GetSet)
/// </summary>
public abstract class ComponentsBase : MonoBehaviour
{

    /// <summary>
    /// 保存座標
    /// </summary>
    protected Vector2 m_storPosition;


    /// <summary>
    /// 表示状況.
    /// </summary>
    public bool isShow;


    /// <summary>
    /// モーションフラグ
    /// </summary>
    protected bool isMotion;



    /// <summary>
    /// ルート CanvasGroup を保持
    /// </summary>
    private CanvasGroup m_canvasGroup;

    /// <summary>
    /// ルート RectTransfoem を保持
    /// </summary>
    private RectTransform m_rectTransform;

    /// <summary>
    /// ルート Image を保持
    /// </summary>
    private Image m_canvasImage;

    /// <summary>
    /// ルート GraphicRaycaster を保持
    /// </summary>
    private GraphicRaycaster m_raphicRaycaster;


    /// <summary>
    /// sprite renderer
    /// </summary>
    private SpriteRenderer m_spriteRenderer;

    /// <summary>
    /// text
    /// </summary>
    private Text m_uiText;


    /// <summary>
    /// 保存位置 setter/getter
    /// <remarks>
    /// 通常の位置をこちらに保存し、後に再生成する時に戻すためのプロパティ
    /// </remarks>
    /// </summary>
    /// <value>The stor position.</value>
    public Vector2 storPosition
    {
        get { return m_storPosition; }
        set { m_storPosition = value; }
    }



    /// <summary>
    /// EventSystem を保持
    /// </summary>
    /// <value>The event system.</value>
    public EventSystem eventSystem
    {
        get { return  EventSystem.current; }
    }
    

    /// <summary>
    /// CanvasGroup を保持
    /// </summary>
    /// <value>The canvas.</value>
    public CanvasGroup canvasGroup 
    {
        get
        {
            m_canvasGroup = m_canvasGroup ?? GetComponent<CanvasGroup>();
            return m_canvasGroup ; 
        }
    }


    /// <summary>
    /// RectTransform
    /// </summary>
    /// <value>The rect transform.</value>
    public RectTransform rectTransform
    {
        get {
            m_rectTransform = m_rectTransform ?? GetComponent<RectTransform>();
            return m_rectTransform;
        }  

    }


    /// <summary>
    /// Image
    /// </summary>
    /// <value>The canvas image.</value>
    public Image canvasImage
    {
        get {
            m_canvasImage = m_canvasImage ?? GetComponent<Image>();
            return m_canvasImage;}
    }


    /// <summary>
    /// SoundManeger ショートカットアクセス用プロパティ
    /// </summary>
    /// <value>The sound maneger.</value>
    public CoreSystem.SoundManager5 soundManager
    {
        get { return  CoreSystem.SoundManager5.Instance ; }
    }


    /// <summary>
    /// GraphicsRaycaster を保持
    /// </summary>
    /// <value>The graphic raycaster.</value>
    public GraphicRaycaster graphicRaycaster
    {
        get
        {
            m_raphicRaycaster = m_raphicRaycaster ?? GetComponent<GraphicRaycaster>();
            return m_raphicRaycaster; 
        }
    }



    public SpriteRenderer spriteRenderer
    {
        get
        {
            m_spriteRenderer = m_spriteRenderer ?? GetComponent<SpriteRenderer>();
            return m_spriteRenderer;
        }
    }


    public Text uiText
    {
        get
        {
            m_uiText = m_uiText ?? GetComponent<Text>();
            return m_uiText;
        }
    }



    /// <summary>
    /// CoreModalControl を保持
    /// </summary>
    /// <value>The modal control.</value>
    public CoreModalControl modalControl
    {
        get { return CoreModalControl.Instance ; }
    }



    /// <summary>
    /// Nulls the check components.
    /// </summary>
    /// <returns><c>true</c>, if check components was nulled, <c>false</c> otherwise.</returns>
    /// <param name="field">FieldInfo</param>
    protected bool NullCheckComponents(FieldInfo field)
    {
        var val = field.GetValue(this);
        var isNull = true;

        if (val != null)
            isNull = false;
        return isNull;
    }

    /// <summary>
    /// Attributes the check components.
    /// </summary>
    /// <param name="b">If set to <c>true</c> OverWrite.</param>
    protected void AttributeCheckComponents(bool b)
    {
        // Only fields declared on the concrete subclass are scanned; fields inherited from a base
        // class are never filled by this pass.
        var fields = GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);

        foreach(var f in fields)
        {
            Attribute[] attributes = Attribute.GetCustomAttributes(f, typeof(SetComponentAttribute));


            // A SetComponent attribute always assigns when its object is found, overwriting any
            // value already in the field. Several attributes on one field are tried in order, and
            // the first path that resolves wins.
            foreach(SetComponentAttribute att in attributes)
            {
                GameObject go = null;

                // "this" means this object, a "./" prefix searches the whole scene by the rest of
                // the path, and anything else is a path relative to this transform.
                if(att.path == "this")
                    go = this.gameObject;
                else
                if (att.path.IndexOf("./") == 0)
                {
                    go = GameObject.Find(att.path.Replace("./",string.Empty));
                }
                else
                {
                    Transform root = transform.Find(att.path);
                    go = root != null ? root.gameObject : null;
                }

                if(go != null)
                {
                    if(f.FieldType == typeof(GameObject))
                        f.SetValue(this, go);
                    else
                        f.SetValue(this, go.GetComponent(f.FieldType));
                    
                    break;
                }
            }


            // CheckComponent attributes act only as a fallback for fields still null, unless b
            // forces them to run and overwrite.
            if(NullCheckComponents(f) || b)
            {

                attributes = Attribute.GetCustomAttributes(f, typeof(CheckComponentAttribute));

                foreach(CheckComponentAttribute att in attributes)
                {
                    GameObject go = null;
                    if(att.path == "this")
                        go = this.gameObject;
                    else
                    if (att.path.IndexOf("./") == 0)
                    {
                        go = GameObject.Find(att.path.Replace("./",string.Empty));
                    }
                    else
                    {
                        Transform root = transform.Find(att.path);
                        go = root != null ? root.gameObject : null;
                    }
                    
                    
                    if(go != null)
                    {

                        if(f.FieldType == typeof(GameObject))
                            f.SetValue(this, go);
                        else
                            f.SetValue(this, go.GetComponent(f.FieldType));
                        
                        break;
                    }
                }
            }
        }
        return ;
    }
    


    /// <summary>
    /// Checks the root components.
    /// </summary>
    /// <returns>The root components.</returns>
    /// <param name="obj">Object.</param>
    /// <param name="s">S.</param>
    protected T CheckRootComponents<T>(T obj,string s)
    {
        // A null obj is resolved by a sibling named s under the parent. A root object with no
        // parent gets default(T).
        if(obj == null)
        {
            if(this.transform.parent != null)
            {
                // Find takes a path relative to the parent, so s may hold slashes to reach deeper
                // under a sibling.
                var o = this.transform.parent.Find(s);
                if(o != null)
                    return o.GetComponent<T>();
                return default(T);
            }
            return default(T);
        }
        return obj;
    }


    /// <summary>
    /// Checks the root components.
    /// </summary>
    /// <returns>The root components.</returns>
    /// <param name="obj">Object.</param>
    protected T CheckRootComponents<T>(T obj)
    {
        // Unlike the overload that takes a name, this one looks only on this object.
        if(obj == null)
        {
            if(gameObject != null)
                return gameObject.GetComponent<T>();
            return default(T);
        }
        return obj;
    }


    /// <summary>コンポーネントの有無チェック
    /// <remarks>有った場合返す。無い場合は自身から取得する</remarks>
    /// </summary>
    /// <returns>The components.</returns>
    /// <param name="obj">Object.</param>
    protected T CheckComponents<T>(T obj)
    {
        if(obj == null)
        {
            if(gameObject != null)
                return gameObject.GetComponent<T>();
        
            return default(T);
        }
        return obj;
    }
    protected T CheckComponents<T>(T obj, string s)
    {
        if(obj == null)
        {
            // s is a child path; for a GameObject field the child object itself is the answer.
            GameObject go = CheckGameObjects(null, s);
            if(go == null || typeof(T) == typeof(GameObject))
                return (T)(object)go;
            return go.GetComponent<T>();
        }
        return obj;
    }


    /// <summary>
    /// Check the component in parent.
    /// </summary>
    /// <returns>The component in root.</returns>
    /// <param name="obj">Object.</param>
    protected T CheckComponentInParent<T>(T obj)
    {
        if(obj == null)
        {
            // GetComponentInParent also checks this object itself before walking up through its
            // parents.
            return GetComponentInParent<T>();
        }
        return obj;
    }




    /// <summary>GameObject の有無チェック
    /// <remarks>あった場合はそのまま、なかった場合は自分の子から取得する。</remarks>
    /// </summary>
    /// <returns>The game objects.</returns>
    /// <param name="obj">Object.</param>
    /// <param name="s">S.</param>
    protected GameObject CheckGameObjects(GameObject obj, string s)
    {
        if(obj == null)
        {
            // This is a child path relative to this transform, not a scene-wide search.
            Transform root = transform.Find(s);
            
            if(root != null)
            {
                return root.gameObject;
            }
            return null;
        }
        return obj;
    }

    
    
    /// <summary>
    /// 自分の子のオブジェクトを保持する
    /// </summary>
    /// <returns>The check game objects.</returns>
    /// <param name="s">S.</param>
    protected GameObject SetCheckGameObjects(string s)
    {
        Transform root = transform.Find(s);
        if(root != null)
        {
            return root.gameObject;
        }
        return null;
        
    }


    /// <summary>
    /// Checks the hierarchy.
    /// </summary>
    /// <returns>The hierarchy.</returns>
    /// <param name="obj">Object.</param>
    /// <param name="s">S.</param>
    protected T CheckHierarchy<T>(T obj, string s)
    {
        if(obj == null)
        {
            // GameObject.Find searches the whole scene and skips inactive objects, so a hidden
            // target leaves the field at default.
            var g = GameObject.Find(s);
            if(g != null)
                return g.GetComponent<T>();
            return default(T);
        }
        return obj;
    }

    

    /// <summary>
    /// The name s is not used; the reference is passed through unchanged.
    /// </summary>
    protected GameObject CheckAttachPrefab(GameObject obj,string s)
    {

        return obj;
    }

    protected UnityEngine.Audio.AudioMixer CheckAttachAudio(UnityEngine.Audio.AudioMixer obj,string s)
    {

        return obj;
    }

    protected UnityEngine.Sprite CheckAttachSprite(UnityEngine.Sprite obj,string s)
    {

        return obj;
    }

    /// <summary>
    /// モーダルコントロールリセットとサウンドマネージャーリセット
    /// </summary>
    public virtual void ResetControlComponents()
    {
    }


    /// <summary>
    /// モーダルコントロールと、サウンドマネージャをセットする
    /// <remarks>主にオープン時のサウンド変更等に使用する。ユーザー定義</remarks>
    /// </summary>
    public virtual void SetControlComponents() 
    {
    }
    
    /// <summary>
    /// 位置の保存
    /// </summary>
    /// <param name="t">The T.</param>
    public void StorPosition(Vector2 t)
    {
        m_storPosition = t;
    }

    /// <summary>
    /// 位置の復元
    /// </summary>
    /// <returns>The position.</returns>
    public Vector2 RestorPosition()
    {
        return m_storPosition;
    }



    /// <summary>
    /// Stringをenumに変換する
    /// <example>
    /// enum TestEnum
    /// {
    /// 	eOne,eTwo,eThree
    /// };
    /// [...]
    /// string s = "eOne";
    /// TestEnum e;
    /// e = ComponentsBase.GetEnumEx<TestEnum>(s);
    /// </example>
    /// <code>
    /// string s = "eOne"
    /// TestEnum e;
    /// e = ComponentsBase.GetEnumEx<TestEnum>(s);
    /// </code>
    /// </summary>
    /// <returns>The enum ex.</returns>
    /// <param name="s">The enum name.</param>
    public static T GetEnumEx<T> ( string s ) where T : struct
    {
        // Enum.Parse is case-sensitive here and throws on a name that is not defined. For example,
        // "eone" fails for eOne.
        return ( T )Enum.Parse( typeof( T ),s);
    }
    
    /// <summary>
    /// int型の値をenum型に変換する
    /// <example>
    /// enum TestEnum2
    /// {
    /// 		eTen = 10,eTwenty = 20,eThirty=30
    /// }
    /// [...]
    /// int i = 20;
    /// TestEnum2 t;
    /// t =  ComponentsBase.GetEnumEx<TestEnum2>(i);
    /// </example>
    /// <code>
    /// int i = 20 ;
    /// TestEnum2 t;
    /// t = ComponentsBase.GetEnumEx<TestEnum2>(i);
    /// </code>
    /// </summary>
    /// <returns>The enum ex.</returns>
    /// <param name="i">The enum value.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static T GetEnumEx<T> ( int i ) where T : struct
    {
        // Enum.ToObject does not validate, so an int with no matching member still yields a value
        // of T. For example, 15 gives a TestEnum2 with no name.
        return ( T )Enum.ToObject( typeof( T ) , i );
    }
    
    
    /// <summary>
    /// Selectableイベントに上下制御を結び付ける
    /// </summary>
    /// <param name="sel">Sel.</param>
    /// <param name="up">Up.</param>
    /// <param name="down">Down.</param>
    public void SelectbleEventVerticalSetter(GameObject[] sel,GameObject up,GameObject down)
    {
        Selectable[] s = new Selectable[sel.Length];
        
        for (int i = 0 ; i < sel.Length;i++)
        {
            // Each entry must have a Selectable; otherwise s[i] is null and the navigation setter
            // below throws.
            s[i] = sel[i].GetComponent<Selectable>();

        }

        // With no up target, the first item's up wraps to the last item, and with no down target
        // the last item's down wraps to the first. For three items A, B and C, up from A goes to C
        // and down from C goes to A.
        var t = up != null ? up.GetComponent<Selectable>() : s[sel.Length -1];
        var d = down != null ? down.GetComponent<Selectable>() : s[0];
        SelectbleEventVerticalSetter(s,t,d);
    }
    
    /// <summary>
    /// Only selectOnUp and selectOnDown are written. The mode and left/right links are kept, so the
    /// Navigation mode must already be Explicit for these links to take effect.
    /// </summary>
    public void SelectbleEventVerticalSetter(Selectable[] sel,Selectable up,Selectable down)
    {
        // A single item or an empty array is left untouched, so the up and down targets are never
        // applied to it.
        if(sel.Length > 1)
        {
            for(int i = 0; i < sel.Length ; i++)
            {
                // Navigation is a struct, so it is copied, edited and written back; changing the
                // copy alone would have no effect.
                var nav = sel[i].navigation;
                if(i == 0)
                {
                    nav.selectOnUp = up;
                    nav.selectOnDown = sel[i+1];
                }
                else
                if(i == sel.Length - 1)
                {
                    
                    nav.selectOnUp = sel[i - 1];
                    nav.selectOnDown = down;
                }
                else
                {
                    nav.selectOnUp = sel[i - 1];
                    nav.selectOnDown = sel[i + 1];
                }
                sel[i].navigation = nav;
            }
        }
    }
    
    /// <summary>
    /// Selectableイベントに左右制御を結び付ける
    /// </summary>
    /// <param name="sel">Sel.</param>
    /// <param name="left">Left.</param>
    /// <param name="right">Right.</param>
    public void SelectbleEventHorizontalSetter(GameObject[] sel,GameObject left,GameObject right)
    {
        Selectable[] s = new Selectable[sel.Length];
        
        for (int i = 0 ; i < sel.Length;i++)
        {
            s[i] = sel[i].GetComponent<Selectable>();
            
        }
        
        // With no targets given, the row wraps from its first item to its last and back.
        var t = left != null ? left.GetComponent<Selectable>() : s[sel.Length -1];
        var d = right != null ? right.GetComponent<Selectable>() : s[0];
        SelectbleEventHorizontalSetter(s,t,d);
    }
    
    public void SelectbleEventHorizontalSetter(Selectable[] sel,Selectable left,Selectable right)
    {
        if(sel.Length > 1)
        {
            for(int i = 0; i < sel.Length ; i++)
            {
                var nav = sel[i].navigation;
                if(i == 0)
                {
                    nav.selectOnLeft = left;
                    nav.selectOnRight = sel[i+1];
                }
                else
                if(i == sel.Length - 1)
                {
                    
                    nav.selectOnLeft = sel[i - 1];
                    nav.selectOnRight = right;
                }
                else
                {
                    nav.selectOnLeft = sel[i - 1];
                    nav.selectOnRight = sel[i + 1];
                }
                sel[i].navigation = nav;
            }
        }
    }
    
    
    /// <summary>
    /// 上下、左右= 4 方向セレクトの設定
    /// </summary>
    /// <param name="sel">Sel.</param>
    /// <param name="columns">Column count.</param>
    public void SelectbleEventSetter(GameObject[] sel,int columns)
    {
        var tempSelects = new List<Selectable>();
        // The rows are the whole-number part of Length / columns, so trailing items that do not fill a
        // full row are ignored. For 7 items at 3 columns there are 2 rows and item 6 is left
        // unlinked. A column count of 0 throws DivideByZeroException.
        int max_y = sel.Length / columns;
        for(int y = 0; y < max_y;y++)
        {
            tempSelects.Clear();
            for(int x = 0 ; x < columns ; x++)
            {

                var index = ( y ) * columns + ( x );
                // Null slots are skipped, so the neighbours on either side of a gap link directly
                // to each other.
                if(sel[index] != null)
                    tempSelects.Add(sel[index].GetComponent<Selectable>());
                
            }

            // Null ends pass into the Selectable overload as they are, so the outer ends of each
            // row and column get no target and do not wrap, unlike the GameObject overload.
            SelectbleEventHorizontalSetter(tempSelects.ToArray(),null,null);
        }
        
        for(int x= 0 ; x < columns ; x++)
        {
            tempSelects.Clear();
            for(int y = 0; y < max_y;y++)
            {
                var index = ( y ) * columns + ( x );
                if(sel[index] != null)
                    tempSelects.Add(sel[index].GetComponent<Selectable>());
                
            }
            SelectbleEventVerticalSetter(tempSelects.ToArray(),null,null);
        }

    }
    
    
    
    
    /// <summary>
    /// Selectableのみ
    /// </summary>
    /// <param name="sel">Sel.</param>
    /// <param name="ss">Target.</param>
    /// <param name="sp">Direction.</param>
    public Selectable NavigationSetter(Selectable sel,Selectable ss, SelectPos sp)
    {
        // The copied struct is written back after the switch so the change is stored on sel.
        var tt = sel.navigation;
        
        switch(sp)
        {
        case SelectPos.Up: 
            tt.selectOnUp = ss;
            break;
        case SelectPos.Down: 
            tt.selectOnDown = ss;
            break;
        case SelectPos.Left:
            tt.selectOnLeft = ss;
            break;
        case SelectPos.Right:
            tt.selectOnRight = ss;
            break;

        }
        
        sel.navigation = tt;

        
        return sel;
        
    }
    
    
    public enum SelectPos
    {
        Up,
        Down,
        Left,
        Right
    }
    
    
    
    
    
    
    
}
