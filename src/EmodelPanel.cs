/*
 * Endless-mode menu panel: it shows the stored maxLevel and a level worked out from each skill
 * string tf1, tf2 and tf3, and its button writes the endless settings to PlayerPrefs before
 * tearing down the UI and loading the battle scene.
 */
using UnityEngine;

public class EmodelPanel : BasePanel
{
    public UILabel MaxLevel;
    public UILabel casterLevel;
    public UILabel BatteryLevel;
    public UILabel StoneLevel;
    public int max;

    private string skill1;
    private string skill2;
    private string skill3;
   
    public override void OnEnter()//进入，显示界面，并将label显示兵种的最大等级
    {

        gameObject.SetActive(true);
        max = PlayerPrefs.GetInt("maxLevel");
        UpdateSkillLabel();
        MaxLevel.text = max.ToString();
    }
    public override void OnPause()
    {
    }

    public override void OnResume()
    {
        UpdateSkillLabel();
      }

    public override void OnExit()
    {
        this.gameObject.SetActive(false);
    }

    public void EnterEndless()//设置参数进入Endless模式
    {
        // GameManager.Start reads these keys back once Scence1 loads.
        PlayerPrefs.SetInt("Endless", 1);
        PlayerPrefs.SetInt("level", 3);
        PlayerPrefs.SetInt("maxLevel", max);
        RoleEventManagerText.GlobalSingleton().NotifyEvent((int)RoleEventType.RET_GoldSettleOver, 1);
        UIManager.Instance.Destroy();
        UIManager.Instance.PushPanel(UIPanelType.LoadPanel);
        GameRoot.OpenLoadSceneHelper();
        LoadScenceHelper.instance.LoadNextScence("Scence1");

    }

    /// <summary>
    /// Each '1' at index 0 to 2 sets level index+1, at index 3 or 8 sets 4, and elsewhere sets 5
    /// and ends the scan, so later '1's override earlier ones; "110100000" gives 1, 2, then 4,
    /// ending at 4.
    /// </summary>
    private int GetLevel(string talents)//获得兵种等级
    {
        int TFlevel = 0;
        if(talents == null) return 0;
        char[] s = talents.ToCharArray();
        for (int i = 0; i < talents.Length; i++)
        {
            if (s[i] == '1')
            {
                if (i < 3) TFlevel = i + 1;
                else if ( i == 3 || i==8 ) TFlevel = 4;
                else
                {
                    TFlevel = 5;
                    break;
                }
            }
        }
        return TFlevel;
    }

    private void UpdateSkillLabel()//设置标签
    {
        skill1 = PlayerPrefs.GetString("tf1");
        skill2 = PlayerPrefs.GetString("tf2");
        skill3 = PlayerPrefs.GetString("tf3");
        int level1 = GetLevel(skill1);
        int level2 = GetLevel(skill2);
        int level3 = GetLevel(skill3);
        // tf1 feeds casterLevel, tf2 StoneLevel and tf3 BatteryLevel.
        casterLevel.text = "lv." + level1;
        StoneLevel.text = "lv." + level2;
        BatteryLevel.text = "lv." + level3;
    }

}
