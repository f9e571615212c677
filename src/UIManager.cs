/*
 * Lazily created singleton that owns the UI panel stack. Its constructor reads the UIPanelType
 * JSON resource into a table from panel type to prefab path and fills the talent description
 * table. PushPanel pauses the top panel, fetches the requested one from a cache or instantiates
 * its prefab under UI Root, pushes it and calls OnEnter. PopPanel calls OnExit on the removed
 * panel and OnResume on the new top. Destroy empties the stack and the cache without calling any
 * panel hooks.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIManager//管理每个面板
{
    //单例模式
    private static UIManager _instance;

    private Dictionary<UIPanelType, string> panelPathDic;//存储页面和页面对应路径

    private Dictionary<SkillType, string> SkillDecDic;//存储技能类型和描述

    private Transform canvastransform;//canvas的trans

    /// <summary>
    /// Caches one instance per panel type, so pushing a type again reuses the same object instead
    /// of instantiating another.
    /// </summary>
    private Dictionary<UIPanelType, BasePanel> panelDic;//存储ui界面的字典

    private Stack<BasePanel> StackPanel;//存储ui界面的容器

    private UIManager()//构造方法URL（页面名，页面路径）
    {
        ParseUIPanelTypeJson();

       

    }

    /// <summary>
    /// UIManager的单例
    /// </summary>
    public static UIManager Instance
    {
        get
        {
            // The first access runs the constructor, which loads the JSON resource.
            if (_instance == null)
            {
                _instance = new UIManager();

            }
            return _instance;
        }
    }

    /// <summary>
    /// Canvas属性
    /// </summary>
    private Transform Canvastransform
    {

        get
        {
            if (canvastransform == null)//第一次访问canvastransform值
            {
                canvastransform = GameObject.Find("UI Root").transform;//获取canvas的trans

            }
            return canvastransform;//返回trans
        }

    }

    /// <summary>
    /// 在堆栈里面返回对象
    /// </summary>
    private BasePanel GetPanel(UIPanelType type)
    {
        if (panelDic == null)
        {
            panelDic = new Dictionary<UIPanelType, BasePanel>();
        }

        // TryGet yields null for a type not yet cached, which triggers instantiation below.
        BasePanel panel = panelDic.TryGet(type);//查找相应页面

        //如果为空就把页面生成出来
        if (panel == null)
        {
            string path = panelPathDic.TryGet(type);//匹配页面和路径

            // Resources.Load takes its path from the JSON table, and the prefab must carry a
            // BasePanel component.
            GameObject go = Object.Instantiate(Resources.Load(path)) as GameObject;//生成页面

            // Passing false keeps the prefab's local position, rotation and scale instead of
            // preserving world values.
            go.transform.SetParent(Canvastransform, false);//设置父物体

            panelDic.Add(type, go.GetComponent<BasePanel>());//加入到ui界面的字典中

            panel = go.GetComponent<BasePanel>();//提取页面

        }
        return panel;
    }

    /// <summary>
    /// 切换到下一个UI页面
    /// </summary>
    public   void PushPanel(UIPanelType type)
    {
        if (StackPanel == null)
        {
            StackPanel = new Stack<BasePanel>();
        }

        // Only the panel directly below is paused; deeper panels get no call.
        if (StackPanel.Count > 0)
        {
            BasePanel topPanel = StackPanel.Peek();
            topPanel.OnPause();
        }


        BasePanel panel = GetPanel(type);

        StackPanel.Push(panel);

        panel.OnEnter();
    }

    /// <summary>
    /// 返回上一个UI界面
    /// </summary>
    public void PopPanel()
    {
        if (StackPanel == null)//检测
        {

            StackPanel = new Stack<BasePanel>();
        }
        if (StackPanel.Count <= 0)
        {
            // Popping an empty stack does nothing.
            return;
        }
        BasePanel topPanel = StackPanel.Pop();

        topPanel.OnExit();

        // If the removed panel was the last one, no panel is resumed.
        if (StackPanel.Count <= 0)
        {
            return;
        }

        BasePanel topPanelNext = StackPanel.Peek();

        topPanelNext.OnResume();
    }

    [System.Serializable]
    private class UIPanelTypeJson//用来对文件解析的类
    {
        public List<UIPanelInfo> infoList;//有多少个ui面板
    }

    /// <summary>
    /// 根据配表解析每个ui面板，其实就是把配表中的属性传入
    /// </summary>
    private void ParseUIPanelTypeJson()
    {
        panelPathDic = new Dictionary<UIPanelType, string>();

        SkillDecDic = new Dictionary<SkillType, string>();

        TextAsset UIPanelJson = Resources.Load<TextAsset>("UIPanelType");//读取ui面板配表
        // JsonUtility fills the list, and each UIPanelInfo turns its type string into the enum
        // after deserialization.
        UIPanelTypeJson UIPanelJsons = JsonUtility.FromJson<UIPanelTypeJson>(UIPanelJson.text);

        foreach (UIPanelInfo item in UIPanelJsons.infoList)//UIpanelinfo里面存储的是路径
        {
            // Add throws if the JSON repeats a panel type.
            panelPathDic.Add(item.panelType, item.path);
        }

        // Descriptions are keyed by talent, and callers append the price text to them.
        SkillDecDic.Add(SkillType.AttackUp, "优质火药\n\n\n大炮攻击力+1");
        SkillDecDic.Add(SkillType.CdReduce, "工艺升级\n\n\n攻击速度提升\n（攻击间隔-1s）");
        SkillDecDic.Add(SkillType.Counterattack, "反击时刻\n\n\n每波战斗结束回复5点生命值");
        SkillDecDic.Add(SkillType.DoubleKill, "双重打击\n\n\n每次发射两枚石块");
        SkillDecDic.Add(SkillType.FireOpen, "火力全开\n\n\n点击大炮，发射6枚炮弹\n（冷却10s）");
        SkillDecDic.Add(SkillType.Frozen, "冰冻弹\n\n\n赋予石块寒冰魔法\n攻击力变为0\n但对击中的敌人造成50%的减速");
        SkillDecDic.Add(SkillType.Guidance, "精确制导\n\n\n可以对地攻击");
        SkillDecDic.Add(SkillType.ICE, "寒冰弹\n\n\n冰冷的寒气可以直接消灭敌人");
        SkillDecDic.Add(SkillType.ICEBoom, "冰爆弹\n\n\n对击中的敌人造成90%的减速");
        SkillDecDic.Add(SkillType.LeveloverReciver, "活力之心\n\n\n每波战斗结束回复2点生命值");
        SkillDecDic.Add(SkillType.MaxHpUp, "上限提升\n\n\n血量上限 + 2");
        SkillDecDic.Add(SkillType.MaxHpUpMove, "永恒之心\n\n\n血量上限+10");
        SkillDecDic.Add(SkillType.Nemesis, "天罚\n\n\n点击城堡\n召唤一道毁灭激光消灭所有敌人\n（冷却60s）");
        SkillDecDic.Add(SkillType.Perfect, "完美无缺\n\n\n每波战斗结束\n若生命值为满\n则获得x + 10金币\n（x为当前波数）");
        SkillDecDic.Add(SkillType.TimeReduce, "时间回溯\n\n\n天罚的冷却时间缩短20s");
        SkillDecDic.Add(SkillType.TitanKiller, "巨人杀手\n\n\n给炮弹涂上针对巨人的毒药，对巨人的攻击直接消灭巨人");
    }
    /// <summary>
    /// 销毁时清空页面键值对
    /// </summary>
    public void Destroy()
    {
        StackPanel.Clear();
        panelDic.Clear();
    }

    /// <summary>
    /// 传入类型返回技能说明
    /// </summary>
    public string GetDescribe(SkillType type)
    {
        // Returns null for a talent that has no description.
        return SkillDecDic.TryGet(type);
    }
}
