/*
 * Lost-battle screen: it freezes game time on start, and each button runs the base Return, loads
 * the menu or battle scene, then destroys the panel.
 */
using UnityEngine;

public class DeathPanel : BasePanel
{ 
   //继承抽象类的死亡界面脚本
    void Start()
    {
        Time.timeScale = 0;
    }


    public void PopPanel()//退出按钮
    {
        Return();//通知刷新谷底界面金额
        LoadScenceHelper.instance.LoadNextScence("Scence0");
        Destroy(this.gameObject);
    }

    public void Restart()//继续按钮
    {
        Return();//通知刷新谷底界面金额
        int level = GameManager.instance.level;
        // Capped at 3 because GameManager.Start reads "level" back once Scence1 loads; a level of
        // 5 is saved as 3.
        if (level > 3)
        {
            level = 3;
        }
        PlayerPrefs.SetInt("level", level);
        LoadScenceHelper.instance.LoadNextScence("Scence1");

        Destroy(this.gameObject);
    }
}
