/*
 * Drives one pooled enemy sprite through a finite state machine of run, fly, catch and death
 * states, which call back into the public movement and dying methods here. Awake builds the
 * machine and caches components, and each OnEnable restarts it in Run with a random height and
 * speed. Update runs the current state and turns gravity off while the enemy runs on its ground
 * height or flies. Damage, touch dragging and trigger contacts change Hp, post score or attack
 * events, and return the enemy to the pool.
 */
using System;
using UnityEngine;

public class EnemyControl : MonoBehaviour
{
    public bool IsCatch;           //是否被抓
    public float Hp;           //敌人当前Hp
    public float MaxHp;      //敌人最大hp
    private BoxCollider bc;      //敌人盒子碰撞器
    public float translatey;       //飞行y
    public float hight; //敌人初始高度
    private AudioSource catchaudio;     //音效组件
    public float alpha;       //死亡淡出效果
    /// <summary>
    /// 敌人行动速度
    /// </summary>
    private float speed;
    public float Speed
    {
        get
        {
            return this.speed;
        }
        set
        {
            this.speed = value;
        }
    }

    public FSMSystem fsm;  //有限状态机
    /// <summary>
    /// 敌人刚体组件
    /// </summary>
    private Rigidbody rb;

    public EnemyType mType;//敌人类型

    // One generator for all enemies: two made at once from the clock would share a seed.
    private static System.Random rand = new System.Random();

    private void Awake()
    {
        this.InitFSM();
        // Every 20 seconds after Awake, ACC runs; only hard enemies gain MaxHp, and the new value
        // takes effect the next time Hp is reset to MaxHp.
        InvokeRepeating("ACC", 20f, 20f);
        this.rb = base.GetComponent<Rigidbody>();
        this.bc = base.GetComponent<BoxCollider>();
        this.catchaudio = base.GetComponent<AudioSource>();
    }

    private void ACC()
    {
        if (this.mType == EnemyType.hard)
        {
            MaxHp += 2;
        }
    }

    private void OnEnable()
    {
        // Awake runs before OnEnable on the same component, so fsm already exists here on the
        // first spawn.
        fsm.Start(StateId.Run);

        // Next's upper bound is exclusive, so SpawnHeight is 35 to 47 and Speed is 3 or 4.
        int SpawnHeight = rand.Next(35, 48);

        this.Speed = rand.Next(3, 5);

        // DyingComplete ramps alpha up from here, so it must restart at 0 on each spawn.
        this.alpha = 0;

        base.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1f);

        if (this.mType == EnemyType.hard)
        {
            SpawnHeight -= 10;
            this.Speed = 1;
        }

        // The ground height is negative: SpawnHeight 40 gives -4.0, and a hard enemy rolling 40
        // drops to 30 and gives -3.0.
        this.hight = (float)(-SpawnHeight * 0.1);

        base.transform.position = new Vector3(base.transform.position.x, this.hight, base.transform.position.z);

    }

    private void Update()
    {
        fsm.CurrentState.DoUpdate();

        // Clamping to hight with gravity off keeps a running enemy on its ground line; any other
        // state, or Run above that line, falls through and turns gravity on.
        if ((base.transform.position.y <= this.hight) && (fsm.CurrentState.ID == StateId.Run))
        {
            base.transform.position = new Vector3(base.transform.position.x, this.hight, base.transform.position.z);
            this.rb.useGravity = false;
            return;
        }
        else if (fsm.CurrentState.ID == StateId.Fly)
        {
            this.rb.useGravity = false;
            return;
        }

        this.rb.useGravity = true;

    }

    /// <summary>
    /// 初始化敌人AI
    /// </summary>
    private void InitFSM()
    {
        this.fsm = new FSMSystem();

        EnemyRunState enemyRunState = new EnemyRunState(base.gameObject);
        enemyRunState.AddTransition(Transition.BeCatch, StateId.Catch);
        enemyRunState.AddTransition(Transition.IsDead, StateId.Death);


        EnemyFlyState enemyFlyState = new EnemyFlyState(base.gameObject);
        enemyFlyState.AddTransition(Transition.BeCatch, StateId.Catch);
        enemyFlyState.AddTransition(Transition.IsDead, StateId.Death);


        EnemyCatchState enemyCatchState = new EnemyCatchState(base.gameObject);
        enemyCatchState.AddTransition(Transition.OutCatch, StateId.Run);
        enemyCatchState.AddTransition(Transition.Tofly, StateId.Fly);

        EnemyDeathState enemyDeadState = new EnemyDeathState(base.gameObject);
        enemyDeadState.AddTransition(Transition.IsLive, StateId.Run);



        this.fsm.AddState(enemyRunState);
        this.fsm.AddState(enemyCatchState);
        this.fsm.AddState(enemyDeadState);
        this.fsm.AddState(enemyFlyState);
    }


    /// <summary>
    /// 怪物奔跑
    /// </summary>
    public void EnemyRun()
    {
        base.transform.Translate(new Vector3(1f, 0, 0) * Time.deltaTime * -1f * this.Speed);
    }
    /// <summary>
    /// 怪物飞行
    /// </summary>
    public void EnemyFly()
    {
        // gravity is local and restarts at 0.1 every call, so each frame moves the enemy down by
        // (0.1 - deltaTime) * deltaTime: at deltaTime 0.02 that is 0.0016 units.
        float gravity = 0.1f;

        // Heights above 3 are snapped back to 3 before the frame's movement is applied.
        if (base.transform.position.y >= 3f)
        {
            base.transform.position = new Vector3(base.transform.position.x, 3f, base.transform.position.z);
        }
        gravity -= Time.deltaTime;
        base.transform.Translate(new Vector3(1f, 0, 0) * Time.deltaTime * -1f * speed);
        base.transform.Translate(new Vector3(0, 1f, 0) * Time.deltaTime * -gravity);

    }
    /// <summary>
    /// 怪物被抓
    /// </summary>
    public void EnemyBeCatch()
    {

        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            // deltaPosition is the finger's screen movement since the last frame, scaled here into
            // world movement.
            Vector3 translate = Input.GetTouch(0).deltaPosition;

            // A normal enemy at exactly 0 Hp follows the finger faster, and a downward swipe of
            // more than 8 per frame releases it and drops Hp to -1.
            if (this.mType == EnemyType.normal && Hp == 0)
            {
                base.transform.Translate(translate.x * 0.03f, translate.y * 0.03f, 0f);
                if (translate.y < -8f)
                {
                    this.IsCatch = false;
                    this.Damage(0, 1);

                    return;
                }
            }
            else
            {
                base.transform.Translate(translate.x * 0.020f, translate.y * 0.02f, 0f);
                return;
            }

        }
    }

    public void EnemyOutCatch()
    {
        this.rb.isKinematic = false;
        // translatey is set by Damage; a positive value throws the enemy upward once, and
        // resetting it to 0 keeps later calls from throwing again.
        if (this.translatey > 0)
        {
            catchaudio.Play();
            if (this.mType == EnemyType.normal)
            {
                this.rb.AddForce(new Vector3(100f, 1000f, 0f));
            }
            else
            {
                rb.AddForce(500f, 2000f, 0f);
            }

            this.translatey = 0f;

        }
    }

    /// <summary>
    /// 怪物死亡判断
    /// </summary>
    /// <returns></returns>
    public bool EnemyDying()
    {

        // Above its ground height the enemy is still falling, so the fade does not start and false
        // is returned.
        if ((base.transform.position.y <= this.hight))
        {
            this.rb.isKinematic = true;

            return this.DyingComplete();
        }
        return false;
    }
    //怪物死亡
    public bool DyingComplete()
    {

        // alpha grows by deltaTime per call, so the fade speeds up: each frame removes alpha *
        // deltaTime * 2 from the sprite's opacity.
        if (this.alpha < 1)
        {
            alpha += Time.deltaTime;

        }

        // True is returned only on the call after opacity has gone below zero, which is when the
        // death state can count the enemy as gone.
        if (base.GetComponent<SpriteRenderer>().color.a >= 0)
        {
            base.GetComponent<SpriteRenderer>().color = new Color(base.GetComponent<SpriteRenderer>().color.r, base.GetComponent<SpriteRenderer>().color.g, base.GetComponent<SpriteRenderer>().color.b, base.gameObject.GetComponent<SpriteRenderer>().color.a - alpha * Time.deltaTime * 2f);

        }
        else
        {
            return true;
        }

        return false;
    }

    //怪物重生
    public void EnemyReborn()
    {
        this.rb.isKinematic = true;
        this.bc.isTrigger = false;
        this.Hp = MaxHp;
    }

    public void Damage(float temp = 0, float attack = 1)
    {
        // Once Hp is below zero further hits are ignored, so the score event below is sent only
        // once per life.
        if (this.Hp < 0)
        {
            return;
        }
        this.Hp -= attack;
        // The default temp of 0 clears translatey, so only callers passing a positive temp arm the
        // throw in EnemyOutCatch.
        this.translatey = temp;
        if (this.mType == EnemyType.hard)
        {
            this.catchaudio.Play();
            this.rb.AddForce(40f, 0f, 0f);
        }
        // Hp must go below zero, not just reach it: a normal enemy at 0 Hp is still draggable in
        // EnemyBeCatch.
        if (this.Hp < 0)
        {
            int points = 1;

            switch (this.mType)
            {
                case EnemyType.easy:
                    points = 1;
                    break;
                case EnemyType.normal:
                    points = 2;
                    break;
                case EnemyType.hard:
                    points = 3;
                    break;
                default:
                    break;
            }
            RoleEventManagerText.GlobalSingleton().NotifyEvent((int)RoleEventType.RET_UpdateScore, points);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if ((this.mType == EnemyType.hard) && (other.tag == "enemy"))
        {
            EnemyControl ec = other.gameObject.GetComponent<EnemyControl>();
            if (ec == null)
            {
                return;
            }
            // Hp of exactly -1 matches a normal enemy released from a drag after reaching 0 Hp;
            // the hard enemy takes 1.5 damage and the normal one is knocked away.
            if ((ec.mType == EnemyType.normal) && (ec.Hp == -1f))
            {
                this.Damage(0, 1.5f);
                ec.GetComponent<Rigidbody>().AddForce(500f, 1000f, 0f);
                return;
            }
        }
        if (other.tag == "Player")
        {
            int attack = 1;
            if (this.mType == EnemyType.hard)
            {
                attack = 3;
            }
            RoleEventManagerText.GlobalSingleton().NotifyEvent((int)RoleEventType.RET_Attack, attack);

            // Reaching the player sends the attack, returns the object to the pool and restores
            // full Hp for its next spawn.
            pool.instance.Return(base.gameObject);
            this.Hp = this.MaxHp;
        }

    }
}
