/*
 * Game-over state: entering it opens the death panel through GameManager.SetSettleOver, and
 * leaving it sets timeScale back to 1 after the death panel froze it.
 */
using UnityEngine;

public class OverState:state
    {   //重载一个结束游戏界面的状态

        public StateType pStateName;

        public OverState(StateType value):base(value)
        {
            pStateName = value;
        }
        public override void Begin()
        {
            base.Begin();
            GameManager.instance.SetSettleOver();
        }
        public override void Update()
        {
            base.Update();
        }
        public override void End()
        {
            base.End();
            Time.timeScale = 1;
        }
    }
