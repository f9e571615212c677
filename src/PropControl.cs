/*
 * Shared turret logic for BatteryScript and StoneScript. Subclasses set interval, delay and
 * distance before calling Init, which fills the cooldown, finds the "Bullet" parent and applies
 * upgrades. CdRun adds frame time to elapsed; once that reaches interval it sets cd and scans for
 * enemies through IsClose. CanShoot needs both flags. Shot clears cd, zeroes elapsed and starts
 * fireover, which spawns one bullet, or two when Dble is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PropControl : MonoBehaviour
{
    protected float interval;//炮台的cd
    protected float delay;//开火延迟
    protected bool cd;//cd机制
    protected bool EnemyClose;//敌人是否靠近

    public GameObject Fsq;
    public GameObject bullet;//子弹
    protected Animator anim;//动画器
    protected AudioSource shotaudio;//开火声
    private float elapsed;//经过时间

    public GameObject[] enemys;

    public float distance;//发射范围判定距离
    public string Grade;//获得的强化
    protected bool Dble;//防止强化连续点击判断点击多次
    protected Transform btlist;

    public virtual void Init()
    {
        anim = GetComponent<Animator>();
        shotaudio = GetComponent<AudioSource>();
        // Starting elapsed at interval makes the first CdRun call ready, so a turret can fire as
        // soon as an enemy is in range.
        elapsed = interval;//进入战场就开始cd
        btlist = GameObject.Find("Bullet").transform;
        Dble = false;

        // With Endless at 0 the turret deactivates itself, yet ApplyUpgrades below still runs.
        if (GameManager.instance.Endless == 0)
        {
            gameObject.SetActive(false);
        }
        ApplyUpgrades();
    }

    /// <summary>
    /// 攻击
    /// </summary>
    public virtual void Shot()
    {
        cd = false;
        elapsed = 0;
        anim.SetInteger("Input", 1);
        shotaudio.Play();
        StartCoroutine(fireover(delay));
    }

    /// <summary>
    /// 攻击条件
    /// </summary>
    /// <returns></returns>
    public virtual bool CanShoot()
    {
        if (!cd)
        {
            return false;
        }
        if (!EnemyClose)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 协程等待射击状态
    /// </summary>
    /// <param name="delay"></param>
    /// <returns></returns>
    IEnumerator fireover(float delay)
    {
        yield return new WaitForSeconds(delay);
        //pool技术拿子弹
        GameObject bt = pool.instance.Get(bullet.name, Fsq.transform.position, Fsq.transform.rotation);
        bt.transform.SetParent(btlist);
        //双枪实现绑定调用
        if (Dble)
        {
            // The second bullet waits another delay, so with StoneScript's 0.1 s the pair leaves
            // 0.1 s and 0.2 s after Shot.
            yield return new WaitForSeconds(delay);
            GameObject bt2 = pool.instance.Get(bullet.name, Fsq.transform.position, Fsq.transform.rotation);
            bt2.transform.SetParent(btlist);
        }
        anim.SetInteger("Input", 0);
    }

    //强化实现
    public virtual void ApplyUpgrades()
    {

    }

    /// <summary>
    /// cd强化
    /// </summary>
    /// <param name="temp"></param>
    protected void ReduceCD(int temp)
    {
        // For example, four calls of 1 bring StoneScript's interval from 8 to 4.
        interval -= temp;
    }

    //双枪
    protected void DoubleShot()
    {
        Dble = true;
    }

    /// <summary>
    /// cd机制实现
    /// </summary>
    protected void CdRun()
    {
        elapsed += Time.deltaTime;
        if (elapsed >= interval)
        {
            cd = true;
            GetEnemies();
        }
    }

    protected void GetEnemies()
    {
        //获得*场上存活*的敌人数组
        enemys = GameObject.FindGameObjectsWithTag("enemy");
        // EnemyClose is reset first and the loop stops at the first enemy in range, so it stays
        // false when no enemy is in range.
        EnemyClose = false;
        foreach (var item in enemys)
        {
            //有敌人进入范围
            EnemyClose = IsClose(item);
            if (EnemyClose)
            {
                break;
            }
        }
    }

    /// <summary>
    /// 范围内检测敌人的具体实现方式
    /// </summary>
    /// <param name="enemy"></param>
    /// <returns></returns>
    protected virtual bool IsClose(GameObject enemy)
    {
        return false;
    }
}
