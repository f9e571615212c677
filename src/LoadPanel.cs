/*
 * Loading-screen panel that does nothing on entry and destroys its own object when popped.
 */
using UnityEngine;

public class LoadPanel : BasePanel
{
    
    public override void OnEnter()
    {
    }
    public override void OnPause()
    {
    }

    public override void OnResume()
    {

    }

    public override void OnExit()
    {
        Destroy(gameObject);
    }
}
