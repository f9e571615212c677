/*
 * Container page with three tab buttons that switch between talent tree pages. Each switch
 * disables the button for the page being shown, pops the page on top of the stack and pushes the
 * chosen one.
 */
using UnityEngine;

public class TFPanel : BasePanel {

    public UIButton tf1Button;
    public UIButton tf2Button;
    public UIButton tf3Button;

	public override void OnEnter()//调出页面
    {
        gameObject.SetActive(true);
        // The first page opens together with the container, so its tab starts disabled.
        UIManager.Instance.PushPanel(UIPanelType.TF1Panel);
        tf1Button.enabled = false;
        tf2Button.enabled = true;
        tf3Button.enabled = true;
    }

    public override void OnPause()
    {
        
    }

    public override void OnResume()
    {
        
    }

    public override void OnExit()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The two pops remove the shown talent page and then this container, which resumes the panel
    /// below.
    /// </summary>
    public void ReturnMenu()
    {
        UIManager.Instance.PopPanel();
        UIManager.Instance.PopPanel();
    }
    public void SetTF1Panle()//点击切换页面
    {
        tf1Button.enabled = false;
        tf2Button.enabled = true;
        tf3Button.enabled = true;
        UIManager.Instance.PopPanel();
        UIManager.Instance.PushPanel(UIPanelType.TF1Panel);
    }

    public void SetTF2Panle()//点击切换页面
    {
        tf1Button.enabled = true;
        tf2Button.enabled = false;
        tf3Button.enabled = true;
        UIManager.Instance.PopPanel();
        UIManager.Instance.PushPanel(UIPanelType.TF2Panel);
    }

    public void SetTF3Panle()//点击切换页面
    {
        tf1Button.enabled = true;
        tf2Button.enabled = true;
        tf3Button.enabled = false;
        UIManager.Instance.PopPanel();
        UIManager.Instance.PushPanel(UIPanelType.TF3Panel);
    }
}
