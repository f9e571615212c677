/*
 * Shows hit points in a label and refreshes it whenever an HP-change event arrives through the
 * role event manager.
 */
using UnityEngine;

public class HpView : MonoBehaviour {

    private UILabel HpText;

    void Awake()
    {

        HpText = GetComponent<UILabel>();
        RoleEventManagerText.GlobalSingleton().RegisterMessageHandle((int)RoleEventType.RET_HpChange, UpdateHp);

    }

    /// <summary>
    /// 初始化血量
    /// </summary>
    public void Init()
    {

    }
    /// <summary>
    /// 刷新血量
    /// </summary>
    public void UpdateHp(object temp)
    {
        // The payload must be a boxed int; negative values display as 0, so -3 shows "0".
        int HpTemp = (int)temp;
        if (HpTemp<0)
        {
            HpTemp = 0;
        }
        HpText.text = HpTemp.ToString();
    }

}
