/*
 * Pause state between spawn rounds; each frame it calls GameManager.Detect, which moves the game
 * on once no enemy remains.
 */
using UnityEngine;

public  class PauseState : state 
{
    public StateType pStateName;

    public PauseState(StateType varType)
        : base(varType)
    {
        pStateName = varType;
    }


    public override void Begin()
    {
        base.Begin();

    }
    public override void Update()
    {
        base.Update();
        GameManager.instance.Detect();
    }
    public override void End()
    {
        base.End();
    }

}
