/*
 * When its object is selected, invokes the configured event and moves the selection on to another
 * object on the next frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectedMover : MonoBehaviour , ISelectHandler, IDeselectHandler {

    [SerializeField]
    private GameObject to;
    [SerializeField]
    private UnityEngine.Events.UnityEvent call;

    private GameObject togo;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        if (this.togo != null)
        {
            // Deferred to Update because the EventSystem refuses a new selection while it is still
            // handling one. A null to leaves the selection where it is.
            EventSystem.current.SetSelectedGameObject(this.togo, null);
            this.togo = null;
        }
	}

    public void OnDeselect(BaseEventData eventData)
    {
        
    }

    public void OnSelect(BaseEventData eventData)
    {
        this.call.Invoke();
        this.togo = this.to;
    }
}
