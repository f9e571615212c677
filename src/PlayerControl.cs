/*
 * Holds the castle's hit points and reads touch input. Start turns the upgrade string into extra
 * MaxHp, a regeneration amount, a gold flag and a cooldown, then registers BeAttacked for attack
 * events. A touch that begins is raycast: enemies are caught or, if hard, hit at once; "Weapon"
 * starts the volley; the Player-tagged object fires the skill when JGActive is set. When the touch
 * ends, the vertical swipe length decides whether the held enemy takes a hit.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    private GameObject hitObject;//从鼠标射线获得的物体预制件
    private EnemyControl eControl;//敌人控制脚本

    Vector2 mouseStartPos;//滑动起始点
    Vector2 mouseEndPos;//滑动终点
    public int MaxHp;//初始最大血量
    public int hp;//角色血量

    public GameObject Battey;
    public GameObject Stone;
    public GameObject JG;

    //被强化的模块
    public string Grade;

    private AudioSource damageaudio;//角色受击声

    //----被强化----
    public int Recive; //绿色被强化
    public bool GoldAdd;//青色被强化

    //--技能相关--
    private bool JGActive;//技能开启
    public float JGcd;
    private bool JGStart;//技能发动
    public float time;


    // Start is called before the first frame update
    void Start()
    {
        JGcd = 50f;
        Recive = 0;

        JG.SetActive(false);

        damageaudio = GetComponent<AudioSource>();
        if (GameManager.instance.Endless != 0)
        {
            Grade = PlayerPrefs.GetString("tf1");
        }
        // Slot i counts when character i is '1'. For example, "111010000" with MaxHp 10 gives 10 +
        // 2 + 2 + 2 + 10 = 26. Slot 7 comes after slot 3, so with both set Recive is 5.
        char[] charArray = Grade.ToCharArray();
        for (int i = 0; i < charArray.Length; i++)
        {
            //通过数据文件，强化角色最大血量/回血/金币奖励/技能
            if (charArray[i] == '1')
            {
                switch (i)
                {
                    case 0: MaxHp += 2; break;
                    case 1: MaxHp += 2; break;
                    case 2: MaxHp += 2; break;
                    case 3: Recive = 2; break;
                    case 4: MaxHp += 10; break;
                    case 5: GoldAdd = true; break;
                    case 6: CdReduce(); break;
                    case 7: Recive = 5; break;
                    case 8: JGActive = true; break;
                }
            }
        }
        //通过数据，初始化血量与血量UI
        hp = MaxHp;
        
        RoleEventManagerText.GlobalSingleton().NotifyEvent((int)RoleEventType.RET_HpChange, hp);
        //绑定接受伤害事件
        RoleEventManagerText.GlobalSingleton().RegisterMessageHandle((int)RoleEventType.RET_Attack, BeAttacked);

    }
    void Update()
    {
        // While JGStart holds, JGActive stays false and time grows. When time reaches JGcd (50 s,
        // or 30 s after CdReduce), the sprite is tinted, the skill is armed again and the timer is
        // cleared.
        if (JGStart)//开启与否
        {
            JGActive = false;//防止下次再放
            time += Time.deltaTime;//计时
        }
        if (time >= JGcd)//到规定时间
        {
            GetComponent<SpriteRenderer>().color = new Color(0f, 255f, 255f, 255f);
            JGActive = true;
            JGStart = false;//计时停止
            time = 0;//计时清零
        }
        MouseButton(); 
    }
    //捕获相关
    public void MouseButton()
    {
        if (Time.timeScale == 0)
        {
            return;
        }
        if (Input.touchCount == 0)
        {
            return;
        }
        if (Input.GetTouch(0).phase == TouchPhase.Began)
        {
            //ScreenPointToRay: 鼠标/触屏点击点(屏幕位置为二维坐标)到摄像机的一条射线
            Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.tag == "enemy") //碰撞检测tag
                {
                    hitObject = hit.collider.gameObject;
                    eControl = hitObject.GetComponent<EnemyControl>();
                    // Hard enemies are not caught; a tap does 0.2 damage straight away and only
                    // the swipe's start is kept.
                    if (eControl.mType == EnemyType.hard)
                    {
                        //区别攻击模式
                        eControl.Damage(0, 0.2f);
                        mouseStartPos = Input.GetTouch(0).position;
                        return;
                    }
                    else
                    {
                        eControl.IsCatch = true;
                        mouseStartPos = Input.GetTouch(0).position;
                    }


                }
                //攻击产生子弹
                else if (hit.collider.name == "Weapon")
                {
                    hitObject = hit.collider.gameObject;
                    BatteryScript batterySc = hitObject.GetComponent<BatteryScript>();
                    batterySc.InputShotAll();
                } //二代技能鸡哥发射
                else if (hit.collider.tag == "Player" && JGActive == true)
                {
                    // The pooled copy is requested by JG's name at JG's position, and JGStart then
                    // starts the cooldown in Update.
                    pool.instance.Get(JG.name, JG.transform.position, JG.transform.rotation);
                    JGStart = true;
                    GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255, 255);
                } 
            }
        }
        //检测滑动结束点
        if (Input.GetTouch(0).phase == TouchPhase.Ended && eControl != null)
        {
            mouseEndPos = Input.GetTouch(0).position;
            // Screen pixels, with positive meaning upward. Anything within 50 either way only
            // releases the enemy; for example, start y 200 and end y 320 gives 120, an upward
            // swipe.
            float directionVertical = mouseEndPos.y - mouseStartPos.y;
            //y轴正方向，攻击方式与区分
            if (directionVertical > 50)
            {
                // && binds tighter than ||, so this means hard enemies, or normal enemies with Hp
                // exactly 1.
                if (eControl.mType == EnemyType.hard || eControl.mType == EnemyType.normal && eControl.Hp == 1)
                {
                    eControl.Damage(directionVertical, 1);
                }
            }
            //飞行抓鸡推进
            else if (directionVertical < -50)
            {
                // This is the same normal-at-Hp-0 condition that EnemyCatchState uses to send an
                // enemy into flight.
                if (eControl.mType == EnemyType.normal && eControl.Hp == 0)
                {
                    eControl.Damage(directionVertical, 1);
                }
            }
            eControl.IsCatch = false;
            // The touch is over: a later touch that hits no enemy must not reuse this one.
            eControl = null;
        }

    }
    //角色受到攻击
    public void BeAttacked(object damage)
    {
        //如果不是受击的失败状态
        if (hp <= 0)
        {
            return;
        }
        // The event passes a boxed int. The first time hp reaches 0 or less the game changes to
        // Over, and later attacks are ignored by the check above.
        hp -= (int)damage;
        //通过事件管理机制通知ui血量显示
        RoleEventManagerText.GlobalSingleton().NotifyEvent((int)RoleEventType.RET_HpChange, hp);
        damageaudio.Play();
        if (hp <= 0)
        {
            //状态机相关
            StateMechine.GetSingle().ChangeState(StateType.Over);
        }
    }
    //未满血时回血
    public void HpRecive()
    {
        if (hp >= MaxHp)
        {
            return;
        }
        // Recive is 0, 2 or 5; for example, hp 9 of MaxHp 10 with Recive 5 gives 14, which is
        // clamped to 10.
        hp += Recive;
        if (hp > MaxHp)
        {
            hp = MaxHp;
        }
        RoleEventManagerText.GlobalSingleton().NotifyEvent((int)RoleEventType.RET_HpChange, hp);
    }

    public void CdReduce()
    {
        JGcd = 30f;
    }

}
