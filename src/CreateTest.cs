using UnityEngine;

public class CreateTest : MonoBehaviour {
    public GameObject start;
	// Use this for initialization
	void Start () {
        // Needs the controller's Awake to have run first, or Instance is null.
        CoreModalControl.Instance.activeModal(start);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
