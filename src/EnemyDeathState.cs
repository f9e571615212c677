/*
 * Holds a dead enemy until EnemyDying reports true. Entry sets the "catch" animation flag and
 * makes the box collider a trigger. Leaving calls EnemyReborn, returns the object to pool.instance
 * and makes the rigidbody non-kinematic again, undoing what the catch state set.
 */
using UnityEngine;

public class EnemyDeathState : FSMState
{
    private GameObject enemy;

    private Rigidbody rb;
    private BoxCollider bc;
    private EnemyControl mControl;
    private Animator mAnimator;

    public EnemyDeathState(GameObject enemy)
    {
        stateid = StateId.Death;
        this.enemy = enemy;
        mControl = enemy.GetComponent<EnemyControl>();
        rb = enemy.GetComponent<Rigidbody>();
        bc = enemy.GetComponent<BoxCollider>();
        mAnimator = enemy.GetComponent<Animator>();
    }
    public override void BeforeEntering()
    {
        mAnimator.SetBool("catch", true);
        bc.isTrigger = true;
    }
    /// <summary>
    /// 进行重置，返回pool池
    /// </summary>
    public override void BeforeLeaving()
    {
        // The enemy is reset through EnemyReborn before it is handed back to the pool.
        mControl.EnemyReborn();
        //进行pool池存储
        pool.instance.Return(enemy.gameObject);
        rb.isKinematic = false;
    }
    public override void DoUpdate()
    {
        DeadAlive();
        CheckTransition();
    }

    /// <summary>
    /// 有存活的敌人退出
    /// </summary>
    private void CheckTransition()
    {
        // Leaves the death state when EnemyDying returns true, which sends it back to the pool.
        if (mControl.EnemyDying())
        {
            fsm.PerformTransition(Transition.IsLive);
        }
    }
    private void DeadAlive()
    {

    }
}
