/*
 * Holds small extra-menu handlers. GoNodes starts the given root node, and returning to title
 * clears the recollection flag, fades BGM out over one second and calls StopAllwoBgm.
 */
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;

public class ExtraMainControl : MonoBehaviour
{

    // Use this for initialization

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetPages( int n )
    {

    }

    public void SetMode( int n )
    {

    }

    public void GoNodes( int n )
    {
        RootManagers.RootManager.startRootNode( n, string.Empty );
    }
    public void OnReturnTitle()
    {
        AvgSystem.AvgDataControl.sceneRecollectionMode = false;
        Hide();
    }

    public void Hide()
    {
        SoundManager5.Instance.SetFadeOutPlayBgm( 1.0f );
        SoundManager5.Instance.StopAllwoBgm();
    }
}
