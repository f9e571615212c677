/*
 * State for an enemy that was released at Hp 0 from the catch state. Entry makes the collider a
 * trigger, sets Speed back to 1 and clears "catch2". Each update calls EnemyFly and then checks
 * for a new catch or for death. Leaving resets rigidbody drag to 0.
 */
using UnityEngine;

public class EnemyFlyState : FSMState
{
    private Rigidbody rb;
    private EnemyControl mControl;
    private Animator mAnimator;
    //碰撞组件
    private BoxCollider mCollider;

    public EnemyFlyState(GameObject enemy)
    {
        stateid = StateId.Fly;
        mControl = enemy.GetComponent<EnemyControl>();
        rb = enemy.GetComponent<Rigidbody>();
        mAnimator = enemy.GetComponent<Animator>();
        mCollider = enemy.GetComponent<BoxCollider>();
    }
    public override void BeforeEntering()
    {
        mCollider.isTrigger = true;
        //还原抓取推进数据
        mControl.Speed = 1;
        mAnimator.SetBool("catch2", false);
    }
    public override void BeforeLeaving()
    {
        //还原drag
        rb.drag = 0;
    }
    public override void DoUpdate()
    {
        FlyMove();
        CheckTransition();
    }
    private void CheckTransition()
    {
        // The catch check runs before the death check, and both can request a transition in the
        // same frame.
        if (mControl.IsCatch == true)
        {
            fsm.PerformTransition(Transition.BeCatch);
        }

        //死亡
        if (mControl.Hp < 0 )
        {
            fsm.PerformTransition(Transition.IsDead);
        }
    }
    /// <summary>
    /// 飞行敌人处理
    /// </summary>
    private void FlyMove()
    {
        mControl.EnemyFly();
    }
}
