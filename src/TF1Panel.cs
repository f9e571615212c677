/*
 * Skill-tree panel for the tf1 skill string: on entry it attaches itself under the open TFPanel
 * clone, loads tf1 from PlayerPrefs through Init and listens for the gold answers, and on exit it
 * stores EndInit's result back to tf1. Selecting a toggle shows that skill's description and
 * price, Levelup activates the selected skill, and ReSkill deactivates all of them.
 */
using UnityEngine;

public class TF1Panel : BasePanel
{
    public Transform TFPanel;
    public UIToggle[] skilltree;
    public string prefeb;
    public UILabel label;
    public UIButton button;
    int skill = 1;

    public override void OnEnter()
    {
        // The TFPanel clone must already exist in the scene, or Find returns null and reading its
        // transform throws.
        TFPanel = GameObject.Find("TFPanel(Clone)").transform;
        this.gameObject.SetActive(true);
        this.gameObject.transform.SetParent(TFPanel);
        button  = GetComponentInChildren<UIButton>();
        prefeb = PlayerPrefs.GetString("tf1");
        prefeb = Init(prefeb, skilltree, button);
        // The gold-answer handlers set GoldEnough; they are registered on every entry and
        // removed on exit.
        RoleEventManagerText.GlobalSingleton().RegisterMessageHandle((int)RoleEventType.RET_NotEnough, NoEnough);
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
        // Runs on each exit, so leaving the panel is what stores the tree in tf1.
        prefeb = EndInit(prefeb, skilltree, button);
        PlayerPrefs.SetString("tf1", prefeb);
        RoleEventManagerText.GlobalSingleton().UnRegisterHandler((int)RoleEventType.RET_NotEnough, NoEnough);
        RoleEventManagerText.GlobalSingleton().UnRegisterHandler((int)RoleEventType.RET_IsEnough, IsEnough);
        this.gameObject.SetActive(false);
    }

    public void UpdateChecked()
    {
        button.GetComponentInChildren<UILabel>().text = string.Empty;

        // The last toggle whose value is true sets index; with none checked, index keeps its
        // previous value.
        for (int i = 0; i < skilltree.Length; i++)
            if (skilltree[i].value == true) index = i;

        // Indexes 0 to 2 share the MaxHpUp text at 20, 30 and 40, and any index above 8 leaves the
        // label unchanged.
        switch (index)
        {
            case 0:
                label.text = UIManager.Instance.GetDescribe(SkillType.MaxHpUp) + "\n\n\n\n20$"; break;
            case 1:
                label.text = UIManager.Instance.GetDescribe(SkillType.MaxHpUp) + "\n\n\n\n30$"; break;
            case 2:
                label.text = UIManager.Instance.GetDescribe(SkillType.MaxHpUp) + "\n\n\n\n40$"; break;
            case 3:
                label.text = UIManager.Instance.GetDescribe(SkillType.LeveloverReciver) + "\n\n\n\n60$"; break;
            case 4:
                label.text = UIManager.Instance.GetDescribe(SkillType.MaxHpUpMove) + "\n\n\n\n80$"; break;
            case 5:
                label.text = UIManager.Instance.GetDescribe(SkillType.Perfect) + "\n\n\n\n80$"; break;
            case 6:
                label.text = UIManager.Instance.GetDescribe(SkillType.TimeReduce) + "\n\n\n\n80$"; break;
            case 7:
                label.text = UIManager.Instance.GetDescribe(SkillType.Counterattack) + "\n\n\n\n80$"; break;
            case 8:
                label.text = UIManager.Instance.GetDescribe(SkillType.Nemesis) + "\n\n\n\n60$"; break;
        }
        IsActivation(index, skilltree, button);
    }

    public void Levelup()
    {
        // Stops unless CanLevelUp allows the purchase.
        if (!CanLevelUp(index, skilltree, button))
        {
            return;
        }

        button.GetComponent<AudioSource>().Play();
        skilltree[index].GetComponent<Item>().activation = true;//激活技能
        button.state = UIButtonColor.State.Disabled;
        button.GetComponent<BoxCollider>().enabled = false;

        // suo is the first UISprite found under the toggle by Item.Awake.
        skilltree[index].GetComponent<Item>().suo.alpha = 0;
    }

    public void ReSkill()
    {
        for(int i =0;i<skilltree.Length;i++)
        {
            skilltree[i].GetComponent<Item>().activation = false;
            IsActivation(i, skilltree,button);
        }
    }

    private void IsEnough(object Temp)//不缺钱的委托事件的注册
    {
        GoldEnough = true;
    }

    private void NoEnough(object temp)//缺钱的委托事件的注册
    {
        GoldEnough = false;
    }

}
