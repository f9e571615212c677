using UnityEngine;

public class PausePanel : BasePanel
{

    /// <summary>
    /// Time scale is 0 on entry and 1 on exit, so Continue resumes play by popping this panel.
    /// </summary>
    public override void OnEnter()
    {
        Time.timeScale = 0;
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
        Time.timeScale = 1;
        this.gameObject.SetActive(false);
    }

    public override void Return()//从暂停界面退出（结束本次战斗）
    {
        // The gold is saved before the base Return runs; then the menu scene loads.
        RoleEventManagerText.GlobalSingleton().NotifyEvent((int)RoleEventType.RET_GoldSettleOver, 1);
        base.Return();
        LoadScenceHelper.instance.LoadNextScence("Scence0");

    }

    public void Continue()//继续战斗
   {
       UIManager.Instance.PopPanel();
   }

}
