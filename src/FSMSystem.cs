/*
 * Finite state machine that stores states by their ID and tracks the current one. Start sets the
 * first state, and PerformTransition asks the current state's table for the target of a trigger
 * and switches to it. Start must run before PerformTransition, because PerformTransition reads
 * currentState without a null check.
 */
using System.Collections.Generic;
using UnityEngine;
/*
FSM套路类
*/
public class FSMSystem
{
    /// <summary>
    /// 拥有状态字典
    /// </summary>
    public Dictionary<StateId, FSMState> stateDic;
    private FSMState currentState;
    public FSMSystem()
    {
        stateDic = new Dictionary<StateId, FSMState>();
    }
    //得当前状态
    public FSMState CurrentState
    {
        get { return currentState; }
    }
    /// <summary>
    /// 添加状态
    /// </summary>
    public void AddState(FSMState state)
    {
        if (state == null)
        {
            return;
        }
        // The first state added for an ID wins. A later state with the same ID is ignored and its
        // fsm field is left unset.
        if (stateDic.ContainsKey(state.ID))
        {
            return;
        }
        stateDic.Add(state.ID, state);
        state.fsm = this;
    }
    /// <summary>
    /// 删除状态
    /// </summary>
    public void DeleteState(FSMState state)
    {
        if (state == null)
        {
            return;
        }
        if (!stateDic.ContainsKey(state.ID))
        {
            return;
        }
        // Removing a state does not touch currentState or the state's fsm field.
        stateDic.Remove(state.ID);

    }

    /// <summary>
    /// 状态改变，先判断转换条件，再切换状态
    /// </summary>
    public void PerformTransition(Transition trans)
    {
        if (trans == Transition.NullTransition)
        {
            Debug.LogError("Perform is error because trans is not exits!");
            return;
        }
        StateId id = currentState.GetPutOutState(trans);
        if (id == StateId.NullStateId)
        {
            Debug.LogError("Perform is error because id is not exits!"+trans);
            return;
        }
        FSMState state;
        stateDic.TryGetValue(id, out state);
        // For example, with current A and a trigger that maps to B, A.BeforeLeaving runs, then
        // currentState becomes B, then B.BeforeEntering runs.
        currentState.BeforeLeaving();
        currentState = state;
        currentState.BeforeEntering();
    }

    /// <summary>
    /// 启动状态
    /// </summary>
    public void Start(StateId id)
    {
        FSMState state;
        if (stateDic.TryGetValue(id, out state))
        {
            currentState = state;
            // Only the enter hook runs here. A state that was already current gets no
            // BeforeLeaving call.
            state.BeforeEntering();
        }
        else
        {
            Debug.Log("start error !the id is not exits");
        }
    }
}
