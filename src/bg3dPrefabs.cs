using UnityEngine;

public class bg3dPrefabs : MonoBehaviour {

	// Use this for initialization


    void Awake() 
    {
        // Done in Awake so the "shops" prefab exists under this object, at its position, before
        // any Start runs.
        GameObject prefabs = Resources.Load("shops") as GameObject;
        GameObject shops = (GameObject)Instantiate(prefabs, transform.position, Quaternion.identity);
        shops.transform.parent = transform;
    }

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
