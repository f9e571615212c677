/*
 * Win panel: it loads the level pass records on wake. Its exit button updates and saves them
 * before returning to the menu scene, while its restart button reloads the battle scene with the
 * records untouched.
 */
using UnityEngine;

public class SettlePanel : BasePanel {
	//结算界面的脚本

    public int level1;
    public int level2;
    public int level3;//记录通关

	void Awake ()
    {
        level1 = PlayerPrefs.GetInt("level1");
        level2 = PlayerPrefs.GetInt("level2");
        level3 = PlayerPrefs.GetInt("level3");
	}
        
    public override void Return()//退出
    {//根据关卡存储通关记录
        // Clearing level 1 or 2 marks it 2 and opens the next one as 1, unless the next is already
        // cleared; records 1, 0, 0 after a win on level 1 become 2, 1, 0. Level 3 only marks
        // itself cleared.
        switch (GameManager.instance.level)
        {
            case 1:
                if(level2 != 2) {
                    level1 = 2;
                    level2 = 1;
                }
                break;
            case 2:
                if (level3 != 2)
                {
                    level2 = 2;
                    level3 = 1;
                }
                break;
            case 3:
                level3 = 2;
                break;
        }
        PlayerPrefs.SetInt("level1", level1);
        PlayerPrefs.SetInt("level2", level2);
        PlayerPrefs.SetInt("level3", level3);

         base.Return();//把信息传到谷底界面展示本次战斗所得金额

        LoadScenceHelper.instance.LoadNextScence("Scence0");
        Destroy(this.gameObject);
    }

    public void Restart()//继续游戏
    {
        base.Return();//把信息传到谷底界面展示本次战斗所得金额

        LoadScenceHelper.instance.LoadNextScence("Scence1");
        Destroy(this.gameObject);
    }
}
