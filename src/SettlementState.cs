/*
 * Win state: entering it shows the win panel through GameManager.SetSettle, and its empty Update
 * keeps it there until another state is requested.
 */
using UnityEngine;

public class SettlementState:state
    {//重载一个结算战斗界面的状态

        public StateType pStateName;


        public SettlementState(StateType value):base(value)
        {
            pStateName = value;
        }

        public override void Begin()
        {
            base.Begin();
            GameManager.instance.SetSettle();
        }
        public override void Update()
        {
        }
        public override void End()
        {
            base.End();
        } 
    }
