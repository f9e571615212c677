/*
 * Main menu panel: entry plays each sprite's position tween, restores timeScale to 1 and disables
 * the normal-mode button. Its buttons swap the normal and endless panels, open the skill or help
 * panels, or go back to the "newgame" scene.
 */
using UnityEngine;

public class MenuPanel : BasePanel
{
    public UISprite[] Spritelist;
    public UIButton ReturnButton;
    public UIButton NmodelButton;
    public UIButton EmodelButton;
   
    public override void OnEnter()
    {
        foreach (UISprite temp  in Spritelist)
        {
            temp.GetComponent<TweenPosition>().PlayForward();
        }
        Time.timeScale = 1;
        NmodelButton.enabled = false;
    }
    public override void OnPause()
    {
    }
    public override void OnResume()
    {

    }
    public override void OnExit()
    {
    }

    public void ReturnMain()
    {
        // Clears the UI stack before the loading panel is pushed for the scene change.
        UIManager.Instance.Destroy();
        GameRoot.OpenLoadSceneHelper();
        RoleEventManagerText.GlobalSingleton().NotifyEvent((int)RoleEventType.RET_GoldSettleOver, 1);
        UIManager.Instance.PushPanel(UIPanelType.LoadPanel);
        LoadScenceHelper.instance.LoadNextScence("newgame");
    }

    public void SetNmodelPanle()
    {
        // Pops the panel on top of the stack before pushing the other mode panel, then disables
        // the button for whichever mode is now shown.
        UIManager.Instance.PopPanel();
        UIManager.Instance.PushPanel(UIPanelType.NmodelPanel);
        NmodelButton.enabled = false;
        EmodelButton.enabled = true;
    }

    public void SetEmodelPanle()
    {
        UIManager.Instance.PopPanel();
        UIManager.Instance.PushPanel(UIPanelType.EmodelPanel);
        EmodelButton.enabled = false;
        NmodelButton.enabled = true;
    }

    public void SetShop()
    {
        UIManager.Instance.PushPanel(UIPanelType.TFPanel);
    }
    
    public void SetHelp()
    {
        UIManager.Instance.PushPanel(UIPanelType.HelpPanel);
    }

}
