using UnityEngine;

public class SimpleMoveSlider : MonoBehaviour {

   

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        Vector2 pos = GetComponent<RectTransform>().anchoredPosition;
        // Moves one unit per frame and wraps at 31, so x cycles through 0 to 30 at frame-rate
        // speed.
        pos.x++;
        if (31F <= pos.x)
        {
            pos.x = 0;
        }

        GetComponent<RectTransform>().anchoredPosition = pos;

    }

    
}
