/*
 * Keeps a selected list item in view by shifting its parent block's anchoredPosition.y so the
 * item's vertical span fits within a visible height taken from the block's parent.
 */
namespace CoreSystem {
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


//===========================================================================

public class coreListInnerExpander : ComponentsBase ,  ISelectHandler {

    private Rect m_target;
    private RectTransform m_block;
    private Vector2 m_area;
    /// <summary>
    /// The item's offset, size and visible area are cached once here, so later moves or resizes are
    /// not seen.
    /// </summary>
    private void Start() {
        m_block = gameObject.transform.parent.GetComponent<RectTransform>();
        m_target = new Rect(Mathf.Abs(this.rectTransform.anchoredPosition.x), 
                            Mathf.Abs(this.rectTransform.anchoredPosition.y),
                            this.rectTransform.sizeDelta.x,this.rectTransform.sizeDelta.y);
        RectTransform block_content = m_block.transform.parent.GetComponent<RectTransform>();
        m_area = new Vector2(block_content.sizeDelta.x, block_content.sizeDelta.y);

    }
    private void Update() {
    }
    public void OnSelect(UnityEngine.EventSystems.BaseEventData eventData) {
        Vector2 v = m_block.anchoredPosition;

        // E.g. target y 200, height 50, area 300: block y 250 becomes 200; block y -100 gives
        // -100+300 < 250, so y becomes 200-300+50 = -50.
        if (v.y > m_target.y) {
            v.y = m_target.y;
        } else if (v.y + m_area.y < m_target.y + m_target.height) {
            v.y = m_target.y -m_area.y + m_target.height;
        }

        Debug.Log("downdown= " + (v.y+m_area.y)+"/"+(m_target.y+m_area.y));
        m_block.anchoredPosition = v;
    }
}// end of component
}// end of namespace
