/*
 * Base game state carrying a type tag, with empty Begin, Update and End hooks that StateMechine
 * calls on entry, each frame and on exit.
 */
using UnityEngine;

public class state
    {//状态设计接口

        public StateType StateName;

        public state(StateType varType)
        {
            StateName = varType;
        }

        public virtual void Begin()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void End()
        {
        }

    }
