/*
 * Turret that runs its cooldown every frame and fires whenever CanShoot allows. Init sets interval
 * 8, delay 0.1 and distance 8 before PropControl.Init, which calls ApplyUpgrades to read "tf2".
 * Without the slot-7 upgrade it only targets normal enemies at Hp 0 within range. With it, every
 * tagged enemy within 15 counts.
 */
using UnityEngine;

public class StoneScript : PropControl
{
    private bool guidance;//修改描述不适用*子弹有制导效果*
    void Start()
    {
        Init();
    }


    void Update()
    {
        CdRun();
        if (CanShoot())
        {
            Shot();
        } 
    }
    /// <summary>
    /// 初始化参数
    /// </summary>
    public override void Init()
    {
        interval = 8f;
        delay = 0.1f;
        distance = 8f;
        base.Init();
    }

    public override bool CanShoot()
    {
        return base.CanShoot();
    }

    /// <summary>
    /// 进行强化设置
    /// </summary>
    public override void ApplyUpgrades()
    {
        base.ApplyUpgrades();
        Grade = PlayerPrefs.GetString("tf2");
        // Slots 3, 4 and 5 are read by bullet2script from the same key. For example, '1' in slots
        // 0 and 8 lowers interval from 8 to 6.
        char[] charArray = Grade.ToCharArray();
        for (int i = 0; i < charArray.Length; i++)
        {
            //炮台cd减少/穿透子弹/发出两颗子弹
            //持续减速的穿透子弹（实现）/攻击范围增幅/打击回血（实现）
            //自动追踪子弹（实现）/技能cd减少
            if (charArray[i] == '1')
            {
                switch (i)
                {
                    case 0: ReduceCD(1); break;
                    case 1: ReduceCD(1); break;
                    case 2: ReduceCD(1); break;
                    case 3: break;
                    case 4: break;
                    case 5: break;
                    case 6: DoubleShot(); break;
                    case 7: guidance = true;distance = 15f;  break;
                    case 8: ReduceCD(1); break;
                }
            }
        }
    }
    public override void Shot()
    {
        base.Shot();
    }
    /// <summary>
    /// 敌人是否靠近*需要制导就打飞行的不需要直接打击*
    /// </summary>
    /// <param name="enemy"></param>
    /// <returns></returns>
    protected override bool IsClose(GameObject enemy)
    {
        if (Vector3.Distance(transform.position, enemy.transform.position) < distance)
        {
            return IsNormalEnemy(enemy);
        }
        return false;
    }

    public bool IsNormalEnemy(GameObject enemy)
    {
        if (guidance)
        {
            return true;
        }
        EnemyControl enemyrec = enemy.GetComponent<EnemyControl>();
        // Hp 0 on a normal enemy is the condition EnemyCatchState uses to send it into flight.
        if (enemyrec.mType == EnemyType.normal && enemyrec.Hp == 0)
        {
            return true;
        }
        return false;
    }
}
