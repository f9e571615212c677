/*
 * Base for one state of an FSMSystem. It holds the state's id, the owning machine, and a table
 * that maps each trigger to the id of the next state. Subclasses set stateid and implement
 * DoUpdate, and the machine calls the enter and leave hooks when it switches states.
 */
using System.Collections.Generic;
using UnityEngine;
/*
状态类
*/
public abstract class FSMState
{
    protected     StateId stateid;
    public StateId ID
    {
        get { return stateid; }
    }
    public FSMSystem fsm;

    /// <summary>
    /// Each trigger maps to exactly one target, and the same target may appear under several
    /// triggers.
    /// </summary>
    protected Dictionary<Transition, StateId> TransDic = new Dictionary<Transition, StateId>();
    /// <summary>
    /// 添加转换条件 
    /// </summary>
    public void AddTransition(Transition trans, StateId id)
    {
        // NullTransition and NullStateId mark "no transition", so they cannot be stored.
        if (trans == Transition.NullTransition || id == StateId.NullStateId)
        {
            Debug.LogWarning("Transition or id is not exits!!");
            return;
        }
        // The first mapping for a trigger is kept. To change it, call DeleteTransition first.
        if (TransDic.ContainsKey(trans))
        {
            Debug.LogWarning("Transition is in dic!!");
            return;
        }
        TransDic.Add(trans, id);
    }
    /// <summary>
    /// 注销转换条件
    /// </summary>
    public void DeleteTransition(Transition trans)
    {
        if (!TransDic.ContainsKey(trans))
        {
            Debug.LogWarning("Transition is not in dic!!");
            return;
        }
        TransDic.Remove(trans);
    }
    /// <summary>
    /// 获取状态
    /// </summary>
    public StateId GetPutOutState(Transition trans)
    {
        if (TransDic.ContainsKey(trans))
        {
            return TransDic[trans];
        }
        // An unknown trigger gives NullStateId, which FSMSystem.PerformTransition reads as a
        // transition that is not allowed.
        return StateId.NullStateId;
    }

    /// <summary>
    /// 状态更新
    /// </summary>
    public abstract void DoUpdate();
    /// <summary>
    /// 进入状态前处理
    /// </summary>
    public virtual void BeforeEntering()
    {
    }
    /// <summary>
    /// 离开状态先处理
    /// </summary>
    public virtual void BeforeLeaving()
    {
    }
}
