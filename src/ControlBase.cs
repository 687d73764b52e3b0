using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// コントロールベースクラス ( IEvenSystemHandler を継承)
/// control base class.
/// Eventイベント、モーダル制御等の機能を継承したスーパークラスです。
///  member modalControl ModalControlクラス取得用プロパティ(ユーザー不要）
///  member soundManager SoundManegerクラス取得用プロパティ
/// </summary>
[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(CanvasGroup))]
public abstract class ControlBase : ComponentsBase , IEventSystemHandler
{


  /// <summary>
  /// This is the object selected when input is unlocked through OnUnlockInputFirst().
  /// </summary>
  public GameObject firstSelected ;

  /// <summary>
  /// Fucus.
  /// </summary>
  public bool focusActive;

  /// <summary>
  /// Dialog.
  /// </summary>
  private DialogControl m_dialogControl;



  /// <summary>
  /// Raises the open event.
  /// </summary>
  public abstract void OnOpen() ;

  
  
  /// <summary>
  /// Raises the close event.
  /// </summary>
  public abstract void OnClose() ;
  

  
  
  /// <summary>
  /// Raises the event system set selected event.
  /// <remarks>モーダルパネルに追加される時に呼び出されます</remarks>
  /// </summary>
  public virtual void OnAddModal() {
  }

  
  /// <summary>
  /// Raises the right click event.
  /// </summary>
  public virtual void OnRightClick() {
  }
  
  /// <summary>
  /// Raises the click event.
  /// </summary>
  public virtual void OnClick() {
  }


  /// <summary>
  /// Raises the key update event.
  /// <remarks>パネルがoperateStart中に呼び出されます</remarks>
  /// </summary>
  public abstract void OnKeyUpdate() ;



  /// <summary>
  /// モーダルを終了イベントを開始
  /// <remarks>通常は CoreModalControl の SetStandby</remarks>
  /// </summary>
  protected void EndModelEvent()
  {
    modalControl.SetStandby();
  }
    

  /// <summary>
  /// ダイアログコントローラー
  /// <remarks>ダイアログがシーンにある場合設定されます。
  /// なければ Null </remarks>
  /// <value>The dialogcontrol.</value>
  /// </summary>
  public DialogControl dialogcontrol
  {
    get {
        // Unity's bool conversion also treats a destroyed component as missing, so it is looked up
        // again. A scene with no "Dialog" modal looks again on every access.
        if(!m_dialogControl)
        {
            var g = CoreModalControl.Instance.GetModal("Dialog");
            if(g)
            {
                m_dialogControl = g.GetComponent<DialogControl>();
            }
        }

      return m_dialogControl;
    }
  }


  /// <summary>
  /// OnUnlockInput.
  /// </summary>
  protected void OnUnlockInputFirst()
  {
     
    // The firstSelected value, even if null, is passed on for selection. It is kept as the backup
    // select target only when it is set.
    modalControl.setLock(true,this.firstSelected);
    if(this.firstSelected)
      CoreSystem.coreExpanderEventBase.backupSelectTarget = this.firstSelected;
  }

  /// <summary>
  /// OnUnlockInput.
  /// </summary>
  protected void OnUnlockInputFirst(GameObject g)
  {
     
    modalControl.setLock(true,g);
  }


  /// <summary>
  /// OnUnlockInput.
  /// </summary>
  protected void OnUnlockInput()
  {
    // Here true means unlock and false means lock, as the names of these two methods show.
    modalControl.setLock(true);
  }

  /// <summary>
  /// OnlockInput.
  /// </summary>
  protected void OnlockInput()
  {
    modalControl.setLock(false);
  }



  

}
