/*
 * On Awake, pushes the menu panel and then NmodelPanel onto the UI stack. Also offers a static
 * helper that activates the LoadScene child under UI Root.
 */
using UnityEngine;

public class GameRoot : MonoBehaviour
{

    void Awake()
    {
        UIManager.Instance.PushPanel(UIPanelType.MenuPanel);
        UIManager.Instance.PushPanel(UIPanelType.NmodelPanel);

    }

    /// <summary>
    /// 打开LoadScene界面
    /// </summary>
    public static void OpenLoadSceneHelper()//静态方法，每个ui界面都会使用
    {
        GameObject UIRoot = GameObject.Find("UI Root");//返回所有ui界面的父级
        // Without a UI Root, nothing happens.
        if (UIRoot != null)
        {
            GameObject LoadGameObject = UIRoot.transform.FindChild("LoadScene").gameObject;//找到切换场景时的过渡界面 
            if (!LoadGameObject.activeInHierarchy)
            {
                LoadGameObject.SetActive(true);
            }

        }
    }

}
