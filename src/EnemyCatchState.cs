/*
 * State an enemy is in while the player holds it. On entry the rigidbody becomes kinematic, the
 * box collider becomes a trigger and the "catch" animation flag is set. Each update calls
 * EnemyBeCatch and then checks whether the hold has ended. Leaving the state clears the flag,
 * restores the collider and calls EnemyOutCatch.
 */
using UnityEngine;

public class EnemyCatchState : FSMState
{
    private Rigidbody rb;

    private EnemyControl mControl;
    //碰撞组件
    private BoxCollider mCollider;

    //自身动画器
    private Animator mAnimator;

    public EnemyCatchState(GameObject enemy)
    {
        stateid = StateId.Catch;
        mControl = enemy.GetComponent<EnemyControl>();
        rb = enemy.GetComponent<Rigidbody>();
        mCollider = enemy.GetComponent<BoxCollider>();
        mAnimator = enemy.GetComponent<Animator>();
    }
    public override void BeforeEntering()
    {
        rb.isKinematic = true;
        mCollider.isTrigger = true;
        mAnimator.SetBool("catch", true);
    }
    public override void BeforeLeaving()
    {
        mAnimator.SetBool("catch", false);
        mCollider.isTrigger = false;
        mControl.EnemyOutCatch();
    }
    public override void DoUpdate()
    {
        CatchMove();
        CheckTransition();
    }
    /// <summary>
    /// A normal enemy released at Hp 0 goes to flight, and any other release goes to OutCatch.
    /// Negative Hp then also requests IsDead.
    /// </summary>
    private void CheckTransition()
    {
        //播放动画，跳出抓取
        if (mControl.IsCatch == false)
        {
            //飞行敌人转入
            if (mControl.mType == EnemyType.normal && mControl.Hp == 0)
            {
                fsm.PerformTransition(Transition.Tofly);
            }
            //其他方式转入
            else fsm.PerformTransition(Transition.OutCatch);
            //死亡
            if (mControl.Hp < 0)
            {
                fsm.PerformTransition(Transition.IsDead);
            }
        }
    }
    /// <summary>
    /// 捕获情况处理
    /// </summary>
    private void CatchMove()
    {
        mControl.EnemyBeCatch();
    }
}
