using UnityEngine;
using UnityEngine.EventSystems;

public class SpriteBillboard : MonoBehaviour {

    public Camera targetCamera;

	// Use this for initialization
	void Start () {
        // Camera.main is read once, so a later camera switch needs targetCamera set again.
        this.targetCamera = Camera.main;
	 
	}
	
	// Update is called once per frame
	void Update () {
        if (this.targetCamera != null && this.enabled)
        {
            transform.LookAt(this.targetCamera.transform.position);
        }
	}
}
