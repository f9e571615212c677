/*
 * Default moving state of an enemy. Entry makes the box collider a trigger and clears "catch".
 * Each update calls EnemyRun, then moves to the catch state when IsCatch is set, or to death when
 * Hp is negative. Nothing is undone on leaving.
 */
using UnityEngine;

public class EnemyRunState : FSMState
{
    private EnemyControl mControl;
    //控制碰撞
    private BoxCollider mCollider;

    //为了准备鸡哥现象
    private Animator mAnimator;
    public EnemyRunState(GameObject enemy)
    {
        stateid = StateId.Run;
        mControl = enemy.GetComponent<EnemyControl>();
        mCollider = enemy.GetComponent<BoxCollider>();
        mAnimator = enemy.GetComponent<Animator>();
    }
    public override void BeforeEntering()
    {
        mCollider.isTrigger = true;
        mAnimator.SetBool("catch", false);
    }
    public override void BeforeLeaving()
    {
       
    }
    public override void DoUpdate()
    {
        RunMove();
        CheckTransition();
    }
    private void CheckTransition()
    {
        if (mControl.IsCatch == true)
        {
            fsm.PerformTransition(Transition.BeCatch);
        }
        // Hp of 0 is not death here; only values below 0 are.
        if (mControl.Hp < 0)
        {
            fsm.PerformTransition(Transition.IsDead);
        }
    }
    /// <summary>
    /// 奔跑捕获
    /// </summary>
    private void RunMove()
    {
        mControl.EnemyRun();
    }
}
