/*
 * Static singleton state machine that holds one instance of each game state by type. ChangeState
 * only records the request, and the next Update ends the current state, begins the new one and
 * makes it current. GameManager builds the states with IniState and ticks the machine once per
 * frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class StateMechine
    {//状态机核心方法，用状态机来控制暂停和继续游戏

        public state mCurrentState;
        public state mNextState;
        public state mLastState;
        public Dictionary<StateType, state> StateDic = new Dictionary<StateType, state>();
        private static StateMechine Instance;

        public static StateMechine GetSingle()
        {
            if (Instance == null)
            {
                Instance = new StateMechine();
            }
            return Instance;
        }

        public void Update()
        {

            // The current state runs its Update before any switch, so a request made there takes
            // effect in the same call.
            if (mCurrentState != null)
            {
                mCurrentState.Update();
            }
            if (mNextState != null)
            {
                if (mCurrentState != null)
                    mCurrentState.End();
                mNextState.Begin();
                mCurrentState = mNextState;
            }
            mNextState = null;
        }

        public void IniState()
        {
            var Run = new RunState(StateType.Run);
            var Pause = new PauseState(StateType.Pause);
            var GameSettlementState = new SettlementState(StateType.Settlement);
            var GameOver = new OverState(StateType.Over);
            StateDic.Add(Run.pStateName, Run);
            StateDic.Add(Pause.pStateName, Pause);
            StateDic.Add(GameSettlementState.pStateName, GameSettlementState);
            StateDic.Add(GameOver.pStateName, GameOver);
        }

        public state GetStateForName(StateType varState)
        {
            state state;
            StateDic.TryGetValue(varState, out state);
            if (state != null)
            {
                return state;
            }
            return null;
        }

        /// <summary>
        /// An unregistered type gives null, so no switch happens; asking for the current state
        /// again runs its End and then its Begin.
        /// </summary>
        public void ChangeState(StateType vartype)
        {
            mNextState = GetStateForName(vartype);
            mLastState = mCurrentState;
        }
        public void Resume()
        {
            StateDic.Clear();
        }

    }
