/*
 * Base class for stack-managed UI panels, whose lifecycle hooks are empty for subclasses to
 * override. It also holds talent-tree helpers that work on an array of toggles whose Item
 * components carry an activation flag. Init loads those flags from a '0'/'1' string and EndInit
 * writes them back. CanLevelUp checks prerequisites and exclusive branches, then requests a gold
 * check by event and reads the GoldEnough flag that subclass handlers set.
 */
using UnityEngine;

public class BasePanel : MonoBehaviour
{
    public int index;

    public virtual void OnEnter()
    {
    }

    public virtual void OnPause()
    {
    }

    public virtual void OnResume()
    {
    }

    public virtual void OnExit()
    {
    }


    /// <summary>
    /// Clears UIManager's stack and panel cache without calling OnExit, so the PushPanel that
    /// follows instantiates a fresh LoadPanel as the only stack entry; all event handlers are
    /// unregistered before that.
    /// </summary>
    public virtual void Return()
    {
        pool.instance.Destroy();
        StateMechine.GetSingle().Resume();
        RoleEventManagerText.GlobalSingleton().UnRegisterAllMessageHandle();
        UIManager.Instance.Destroy();
        GameRoot.OpenLoadSceneHelper();
        UIManager.Instance.PushPanel(UIPanelType.LoadPanel);
    }

    public bool GoldEnough;

    /// <summary>
    /// The button is shared by all items, so each call overwrites it: an activated item disables
    /// the button and hides the lock sprite, otherwise the button is enabled and the lock shown at
    /// 0.8 alpha.
    /// </summary>
    public void IsActivation(int index, UIToggle[] skilltree, UIButton button)//设置按钮是否可按下
    {
        if (skilltree[index].GetComponent<Item>().activation)
        {
            button.state = UIButtonColor.State.Disabled;
            button.GetComponent<BoxCollider>().enabled = false;
            skilltree[index].GetComponent<Item>().suo.alpha = 0;
        }
        else
        {
            button.state = UIButtonColor.State.Normal;
            button.GetComponent<BoxCollider>().enabled = true;
            skilltree[index].GetComponent<Item>().suo.alpha = 0.8f;
        }


    }

    /// <summary>
    /// '0' clears the matching item's activation and any other character sets it, so "101"
    /// activates items 0 and 2; null becomes empty and touches no item. The final call sets the
    /// shared button for the selected item.
    /// </summary>
    public string Init(string talents, UIToggle[] skilltree, UIButton button)
    {
        if (talents == null)
        {
            talents = string.Empty;
        }
        char[] talentChars = talents.ToCharArray();
        for (int i = 0; i < talents.Length; i++)
        {
            if (talentChars[i] == '0')
            {
                skilltree[i].GetComponent<Item>().activation = false;
            }
            else
            {
                skilltree[i].GetComponent<Item>().activation = true;
            }
            IsActivation(i, skilltree, button);
        }
        IsActivation(index, skilltree, button);
        return talents;
    }

    /// <summary>
    /// Ignores the incoming string and rebuilds one character per item, so items on, off, on give
    /// "101".
    /// </summary>
    public string EndInit(string talents, UIToggle[] skilltree, UIButton button)
    {
        talents = string.Empty;
        for (int i = 0; i < skilltree.Length; i++)
        {
            if (skilltree[i].GetComponent<Item>().activation)
            {
                talents += "1";
            }
            else
            {
                talents += "0";
            }
        }
        return talents;
    }

    /// <summary>
    /// Item 0 has no prerequisite, 1 and 2 need the previous item, 3 and 8 need 2, 4 and 5 need 3,
    /// and 6 and 7 need 8; each of those pairs is exclusive. Gold is checked last.
    /// </summary>
    public bool CanLevelUp(int index, UIToggle[] skilltree, UIButton button)//判断是否满足升级条件
    {
        if (index < 3 && index > 0)
        {
            if (!skilltree[index - 1].GetComponent<Item>().activation)
            {
                button.GetComponentInChildren<UILabel>().text = "请先升级前置天赋!";
                return false;
            }
        }
        if (index == 4 || index == 5)
        {
            if (!skilltree[3].GetComponent<Item>().activation)
            {
                button.GetComponentInChildren<UILabel>().text = "请先升级前置天赋!";
                return false;
            }
            if (!BranchJudgment(4, 5, index, skilltree, button))
            {
                return false;
            }
        }
        if (index == 6 || index == 7)
        {
            if (!skilltree[8].GetComponent<Item>().activation)
            {
                button.GetComponentInChildren<UILabel>().text = "请先升级前置天赋!";
                return false;
            }
            if (!BranchJudgment(6, 7, index, skilltree, button))
            {
                return false;
            }
        }
        if (index == 8 || index == 3)
        {
            if (!skilltree[2].GetComponent<Item>().activation)
            {

                button.GetComponentInChildren<UILabel>().text = "请先升级前置天赋！";
                return false;
            }
            if (!BranchJudgment(3, 8, index, skilltree, button))
            {
                return false;
            }
        }
        if (!GoldIfEnough(index))
        {
            button.GetComponentInChildren<UILabel>().text = "金币不足！";
            return false;
        }
        return true;
    }

    /// <summary>
    /// 判断是否为分支天赋
    /// </summary>
    private bool BranchJudgment(int left, int right, int temp, UIToggle[] skilltree, UIButton button)
    {
        if (temp == left)
        {
            if (skilltree[right].GetComponent<Item>().activation)
            {
                button.GetComponentInChildren<UILabel>().text = "分支天赋只能选一种！";
                return false;
            }
        }
        else
        {
            if (skilltree[left].GetComponent<Item>().activation)
            {
                button.GetComponentInChildren<UILabel>().text = "分支天赋只能选一种！";
                return false;
            }
        }

        return true;

    }

    /// <summary>
    /// Cost by index: 0 to 2 cost (index + 2) * 10, so index 2 costs 40; 3 and 8 cost 60; 4 to 7
    /// cost 80.
    /// </summary>
    private bool GoldIfEnough(int temp)
    {
        int cost = 0;
        if (temp < 3)
        {
            cost = (temp + 2) * 10;
        }
        if (temp == 3 || temp == 8)
        {
            cost = 60;
        }
        if (temp == 4 || temp == 5 || temp == 6 || temp == 7)
        {
            cost = 80;
        }

        RoleEventManagerText.GlobalSingleton().NotifyEvent((int)RoleEventType.RET_ScoreIFEnough, cost);
        return GoldEnough;
    }
}
