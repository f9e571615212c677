/*
 * Spawning state: entering it turns on the Spwan object and zeroes the timer, and after spawnTime
 * seconds of scaled time it asks GameManager to switch to Pause.
 */
using UnityEngine;

public class RunState : state 
{
  public StateType pStateName;
    public float timer;
    public float spawnTime = 20;
    public RunState(StateType varType)
        :base(varType)
    {
        pStateName = varType;
    }


    public override void Begin()
    {
        base.Begin();
  

        GameManager.instance.Spwan.SetActive(true);
        timer = 0;
    }
    public override void Update()
    {
        base.Update();
        // Uses scaled time, so a zero timeScale stops the count.
        timer += Time.deltaTime;
        if (timer >= spawnTime)
        {
            timer = timer - spawnTime*2;
            GameManager.instance.stateUpdate(false);

        }
    }
    public override void End()
    {
        base.End();
       
    }

}
