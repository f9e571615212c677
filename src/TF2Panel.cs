/*
 * A talent-tree panel that restores its state when it opens and saves it again when it closes,
 * using the PlayerPrefs key "tf2". While open, it listens for gold-sufficiency events, which set
 * GoldEnough. Clicking a toggle picks the current index and shows that talent's description and
 * price. Levelup unlocks the talent at that index, and ReSkill resets every talent.
 */
using UnityEngine;

public class TF2Panel : BasePanel {

    public Transform TFPanel;

    public UIToggle[] skilltree;
    private int skill = 1;
    public string prefeb;
    public UILabel label;
    public UIButton button;

    public override void OnEnter()
    {
        // GameObject.Find returns null when no object has this name, so the panel must be entered
        // only after that clone exists.
        TFPanel = GameObject.Find("TFPanel(Clone)").transform;


        gameObject.SetActive(true);
        gameObject.transform.SetParent(TFPanel);
        button = GetComponentInChildren<UIButton>();
        prefeb = PlayerPrefs.GetString("tf2");
        prefeb = Init(prefeb, skilltree, button);

        // These handlers are removed in OnExit using the same delegates, so each OnEnter must be
        // paired with one OnExit.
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
        // The state is turned back into a string and saved before the panel is deactivated, so it
        // is there for the next Init.
        prefeb = EndInit(prefeb, skilltree, button);
        PlayerPrefs.SetString("tf2", prefeb);
        RoleEventManagerText.GlobalSingleton().UnRegisterHandler((int)RoleEventType.RET_NotEnough, NoEnough);
        RoleEventManagerText.GlobalSingleton().UnRegisterHandler((int)RoleEventType.RET_IsEnough, IsEnough);

        gameObject.SetActive(false);
    }
    //点击任何一个天赋树按钮发生的事件
    public void UpdateChecked()
    {
        button.GetComponentInChildren<UILabel>().text = string.Empty;
        // Because the loop does not stop, index ends on the highest-numbered checked toggle; if
        // none is checked, index keeps its previous value.
        for (int i = 0; i < skilltree.Length; i++)
        {
            if (skilltree[i].value)
            {
                index = i;
            }
        }
        switch (index)
        {
            // For example, toggle 2 shows the CdReduce description, then four line breaks, then
            // "40$".
            case 0: label.text = UIManager.Instance.GetDescribe(SkillType.CdReduce) + "\n\n\n\n20$"; break;
            case 1: label.text = UIManager.Instance.GetDescribe(SkillType.CdReduce) + "\n\n\n\n30$"; break;
            case 2: label.text = UIManager.Instance.GetDescribe(SkillType.CdReduce) + "\n\n\n\n40$"; break;
            case 3: label.text = UIManager.Instance.GetDescribe(SkillType.Frozen) + "\n\n\n\n60$"; break;
            case 4: label.text = UIManager.Instance.GetDescribe(SkillType.ICE) + "\n\n\n\n80$"; break;
            case 5: label.text = UIManager.Instance.GetDescribe(SkillType.ICEBoom) + "\n\n\n\n80$"; break;
            case 6: label.text = UIManager.Instance.GetDescribe(SkillType.DoubleKill) + "\n\n\n\n80$"; break;
            case 7: label.text = UIManager.Instance.GetDescribe(SkillType.Guidance) + "\n\n\n\n80$"; break;
            case 8: label.text = UIManager.Instance.GetDescribe(SkillType.CdReduce) + "\n\n\n\n60$"; break;
            default: break;
        }
        IsActivation(index, skilltree, button);
    }

    public void Levelup()
    {
        if (!CanLevelUp(index, skilltree, button))//如果等级不可以提升，那么不执行
        {
            return;
        }
        button.GetComponent<AudioSource>().Play();    
        // Once a talent is unlocked, its lock graphic is hidden by setting its alpha to zero, and
        // the button's collider is disabled so it ignores further clicks.
        skilltree[index].GetComponent<Item>().activation = true;
        button.state = UIButtonColor.State.Disabled;
        button.GetComponent<BoxCollider>().enabled = false;
        skilltree[index].GetComponent<Item>().suo.alpha = 0;    
    }

    public void ReSkill()
    {
        for (int i = 0; i < skilltree.Length; i++)
        {
            // Each talent is cleared and then refreshed with IsActivation, one toggle at a time.
            skilltree[i].GetComponent<Item>().activation = false;
            IsActivation(i, skilltree, button);
        }
    }
    void IsEnough(object Temp)
    {
        GoldEnough = true;
    }

    void NoEnough(object temp)
    {
        GoldEnough = false;
    }
}
