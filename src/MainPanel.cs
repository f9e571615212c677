/*
 * In-battle main panel whose button pushes the pause panel; its pause and resume hooks do nothing.
 */
using UnityEngine;

public class MainPanel : BasePanel
{
    //主界面的动画的控件
    private CanvasGroup CG;
    private CanvasGroup WhiteCG;
    void Start () 
    {
    }

    public void PushPausePanel()
    {
        UIManager.Instance.PushPanel(UIPanelType.PausePanel);
    }


    public override void OnPause()
    {
    }

    public override void OnResume()
    {
    }
}
