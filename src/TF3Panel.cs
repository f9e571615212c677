/*
 * Drives the third talent tree page. OnEnter attaches the panel under the TFPanel clone, loads the
 * saved "tf3" string into the items and subscribes to the two gold-result events. OnExit saves the
 * items back and unsubscribes, so each OnEnter needs a matching OnExit. Clicking an item runs
 * UpdateChecked to select it and show its description and price, and the button then runs Levelup.
 */
using UnityEngine;

public class TF3Panel : BasePanel {

    public Transform TFPanel;
    public UIToggle[] skilltree;
    public string prefeb;
    public UILabel label;
    public UIButton button;
    int skill = 1;
    

    public override void OnEnter()//调出页面
    {
        TFPanel = GameObject.Find("TFPanel(Clone)").transform;
        gameObject.SetActive(true);
        gameObject.transform.SetParent(TFPanel);
        button = GetComponentInChildren<UIButton>();//获取button组件
        prefeb = PlayerPrefs.GetString("tf3");//读取天赋树配置
        // A missing key yields an empty string, which leaves every item untouched.
        prefeb = Init(prefeb, skilltree, button);//获取ui界面天赋树的相关数据
        // These handlers set GoldEnough, which BasePanel.GoldIfEnough returns after sending its
        // request.
        RoleEventManagerText.GlobalSingleton().RegisterMessageHandle((int)RoleEventType.RET_NotEnough, NoEnough);//接受信息，金币观察者模式
        RoleEventManagerText.GlobalSingleton().RegisterMessageHandle((int)RoleEventType.RET_IsEnough, IsEnough);
    }

    public override void OnPause()
    {
        
    }

    public override void OnResume()
    {
        
    }

    public override void OnExit()
    {
        // Saving happens before the object is deactivated and writes one character per item.
        prefeb = EndInit(prefeb, skilltree, button);//保存天赋树控件自身数据
        PlayerPrefs.SetString("tf3", prefeb);
        RoleEventManagerText.GlobalSingleton().UnRegisterHandler((int)RoleEventType.RET_NotEnough, NoEnough);
        RoleEventManagerText.GlobalSingleton().UnRegisterHandler((int)RoleEventType.RET_IsEnough, IsEnough);

        gameObject.SetActive(false);
    }

    /// <summary>
    /// The last toggle whose value is set becomes index; if none is set, index keeps its previous
    /// value. Each price shown matches GoldIfEnough's cost, so index 4 shows 80.
    /// </summary>
    public void UpdateChecked()//点击后，获取当前天赋信息
    {
        button.GetComponentInChildren<UILabel>().text = string.Empty;
        for (int i = 0; i < skilltree.Length; i++)
        {
            if (skilltree[i].value)
            {
                index = i;
            }
        }
        switch (index)
        {
            case 0:
                label.text = UIManager.Instance.GetDescribe(SkillType.CdReduce)+ "\n\n\n\n20$";
                break;
            case 1:
                label.text = UIManager.Instance.GetDescribe(SkillType.CdReduce) + "\n\n\n\n30$";
                break;
            case 2:
                label.text = UIManager.Instance.GetDescribe(SkillType.CdReduce) + "\n\n\n\n40$";
                break;
            case 3:
                label.text = UIManager.Instance.GetDescribe(SkillType.AttackUp) + "\n\n\n\n60$";
                break;
            case 4:
                label.text = UIManager.Instance.GetDescribe(SkillType.TitanKiller) + "\n\n\n\n80$";
                break;
            case 5:
                label.text = UIManager.Instance.GetDescribe(SkillType.AttackUp) + "\n\n\n\n80$";
                break;
            case 6:
                label.text = UIManager.Instance.GetDescribe(SkillType.DoubleKill) + "\n\n\n\n80$";
                break;
            case 7:
                label.text = UIManager.Instance.GetDescribe(SkillType.FireOpen) + "\n\n\n\n80$";
                break;
            case 8:
                label.text = UIManager.Instance.GetDescribe(SkillType.CdReduce) + "\n\n\n\n60$";
                break;
        }
        // Refreshes the shared button so an item that is already activated cannot be bought again.
        IsActivation(index, skilltree, button);
    }

    /// <summary>
    /// Makes the same changes IsActivation makes for an activated item; the new state is saved only
    /// when OnExit runs.
    /// </summary>
    public void Levelup()//点击天赋按钮获取前置天赋是否满足条件
    {
        if (!CanLevelUp(index, skilltree, button))
        {
            return;
        }
        button.GetComponent<AudioSource>().Play();
        skilltree[index].GetComponent<Item>().activation = true;//更改控件源数据
        button.state = UIButtonColor.State.Disabled;//更改按钮
        button.GetComponent<BoxCollider>().enabled = false;
        skilltree[index].GetComponent<Item>().suo.alpha = 0;//去掉锁
    }

    /// <summary>
    /// Clears every item and re-enables the button, with no gold refunded here and nothing saved
    /// until OnExit.
    /// </summary>
    public void ReSkill()//重置科技树按钮
    {
        for (int i = 0; i < skilltree.Length; i++)
        {
            skilltree[i].GetComponent<Item>().activation = false;
            IsActivation(i, skilltree,button);
        }
    }

    private void IsEnough(object Temp)
    {
        GoldEnough = true;
    }

    private void NoEnough(object temp)
    {
        GoldEnough = false;
    }
}
