/*
 * Help page: entering or exiting only shows or hides it, and Continue pops it from the UIManager
 * stack back to the menu.
 */
using UnityEngine;

public class HelpPanel : BasePanel
{
    public override void OnEnter()
    {
        this.gameObject.SetActive(true);
    }
    public override void OnPause()
    {
    }

    public override void OnResume()
    {
    }

    public override void OnExit()
    {
      this.gameObject.SetActive(false);
    }

    public void Continue()//点击后返回主菜单
    {
        UIManager.Instance.PopPanel();
    }

}
