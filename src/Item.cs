using UnityEngine;

/// <summary>
/// State of one skill-tree node. suo is the first UISprite on this object or its children, set to
/// alpha 0 once bought.
/// </summary>
public class Item : MonoBehaviour
{
    //科技界面所需的脚本，保存已激活的技能
    public bool activation;
    public UISprite suo;

    void Awake()
    {  
        suo = GetComponentInChildren<UISprite>();
    }

    // Update is called once per frame
    void Update () {
     
    }
}
