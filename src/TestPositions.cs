/*
 * Debug overlay: F12 toggles a panel that prints mouse and touch input state each frame while
 * shown, and F11 asks the EventSystem to refresh its input modules.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TestPositions : MonoBehaviour
{
    public bool show;

    [SerializeField]
    private GameObject _image;
    [SerializeField]
    private Text _text;

    // Use this for initialization
    void Start()
    {
        // Panel visibility follows the inspector value of show at start.
        _image.SetActive( this.show );
    }

    // Update is called once per frame
    void Update()
    {
        if ( Input.GetKeyUp( KeyCode.F12 ) )
        {
            this.show = !this.show;
            _image.SetActive( this.show );
        }

        if ( this.show )
        {
            UpdateDraw();
        }
        if ( Input.GetKeyUp( KeyCode.F11 ) )
        {
            OnResets();
        }
    }

    public void OnResets()
    {
        EventSystem.current.UpdateModules();
    }

    public void OnResets2()
    {
        // Clears the current UI selection; no key is bound to it here.
        EventSystem.current.SetSelectedGameObject( null );
    }

    private void UpdateDraw()
    {
        // Mouse position prints as x and y joined by 'x', for example 640x360.
        _text.text = string.Format( "mousePresent={0}\nmousePosition={1}x{2}\ntouchSupported={3}\nmultiTouchEnabled={4}\ntouchCount={5}",
                                    Input.mousePresent, Input.mousePosition.x, Input.mousePosition.y, Input.touchSupported, Input.multiTouchEnabled, Input.touchCount );
    }
}
