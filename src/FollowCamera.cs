/*
 * Turns its object each frame to face a target picked by index from a fixed list of scene object
 * names, where index 0 means no target.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {

    public Transform target;
    private string[] targetName = new[]{ 
        string.Empty, "bg3d", "bg_Sprite0" ,"bg_Sprite1" ,"bg_Sprite2" ,"bg_Sprite3" ,"bg_Sprite4","bg_Sprite5",
        "bg_Sprite6" ,"bg_Sprite7","Sprite0" , "Sprite1" , "Sprite2" , "Sprite3" , "Sprite4", "Sprite5", "Sprite6" , "Sprite7" , "Sprite8" , "Sprite9"};
    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
        if (target != null)
        {
            Vector3 look = target.transform.position;
            // Using this object's own height makes it turn only about the vertical axis.
            look.y = transform.position.y;
            transform.LookAt(look);
        }
    
    }

    public void setTarget(int n)
    {
        if (n != 0)
        {
            // n must be 1 to 19 and name an active object, since GameObject.Find returns null
            // otherwise and GetComponent then throws.
            target = GameObject.Find(targetName[n]).GetComponent<Transform>();
        }
        else
        {
            target = null;
        }
    }
}
