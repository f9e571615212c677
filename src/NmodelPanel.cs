/*
 * Normal-mode level picker: pass records level1 to level3 from PlayerPrefs set each level button's
 * sprite and lock state. Pressing a button saves the chosen level and the records, then loads the
 * battle scene behind the loading panel. Records use 0 for locked, 1 for open and 2 for cleared,
 * and SettlePanel writes them after a win.
 */
using UnityEngine;

public class NmodelPanel : BasePanel
{//NormalMode界面

    public UIButton[] LevelsButton;
  
    public int Leve1pass;
    public int Leve2pass;
    public int Leve3pass;//记录是否通过关卡
    void Awake()
    {
        Leve1pass = PlayerPrefs.GetInt("level1");
        Leve2pass = PlayerPrefs.GetInt("level2");
        Leve3pass = PlayerPrefs.GetInt("level3");

    }

    public override void OnEnter()
    {
        // Level one is opened if never recorded, and EnterLevel then saves it as 1.
        if (Leve1pass == 0)
        {
            Leve1pass = 1;
        }

        this.gameObject.SetActive(true);
        // Buttons are indexed in child order, and SpriteUpdate uses indexes 0 to 2, so the first
        // three child buttons stand for levels one to three.
        LevelsButton = this.gameObject.GetComponentsInChildren<UIButton>();//获取三个控件

        SpriteUpdate(Leve1pass, 0);
        SpriteUpdate(Leve2pass, 1);
        SpriteUpdate(Leve3pass, 2);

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

    private void SpriteUpdate(int pass,int i)
    {//根据记录改变UIbutton的图案表示已经通过
        switch (pass)
        {
            case 0:
                LevelsButton[i].GetComponent<UISprite>().spriteName = "button3";
                LevelsButton[i].GetComponent<UIButton>().enabled = false;
                break;
            case 1:
                LevelsButton[i].GetComponent<UISprite>().spriteName = "button2";
                break;
            case 2:
                LevelsButton[i].GetComponent<UISprite>().spriteName = "button1";
                break;
        }

    }

    public void EnterLevel(UIButton temp)
    {
        int level = 0;
        // The level is the pressed button's index plus one; a button not in the array leaves it at
        // 0.
        for (int i = 0; i < LevelsButton.Length; i++)
        {//遍历数组，获取按下的按钮下标
            if (LevelsButton[i] == temp)
            {
                level = i + 1;
            }
        }
        PlayerPrefs.SetInt("Endless", 0);
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetInt("level1", Leve1pass);
        PlayerPrefs.SetInt("level2", Leve2pass);
        PlayerPrefs.SetInt("level3", Leve3pass);
        RoleEventManagerText.GlobalSingleton().NotifyEvent((int)RoleEventType.RET_GoldSettleOver, 1);
        UIManager.Instance.Destroy();
        GameRoot.OpenLoadSceneHelper();
        UIManager.Instance.PushPanel(UIPanelType.LoadPanel);
        LoadScenceHelper.instance.LoadNextScence("Scence1");
    }



}
