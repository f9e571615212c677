/*
 * Runs a turret that fires on its own and also has a volley the player starts with a tap. Start
 * calls Init, which sets interval, delay and distance before PropControl.Init, and that applies
 * the "tf3" upgrades. Each Update first tries a normal shot. While shottime is above zero it
 * counts down; otherwise ShotALL is set and CdRun advances the regular cooldown. While ShotALL
 * holds, cdtime climbs until it passes 10 and sets CDover. InputShotAll needs CDover and skillopen
 * before it starts ShotAllEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BatteryScript : PropControl
{
    private float shottime;//齐射持续时长
    public float cdtime;//cd时长 
    public bool ShotALL;//齐射
    public bool CDover;//cd结束
    private bool skillopen;//技能开启
    void Start()
    {
        ///初始数值
        Init();
    }

    void Update()
    {
        ///cd设定
        if (CanShoot())
        {
            Shot();
        }
        // shottime only becomes positive in InputShotAll, which adds 2, so the regular cooldown in
        // CdRun pauses for about 2 seconds of volley.
        if (shottime > 0)//开启技能
        {
            shottime -= Time.deltaTime;
        }
        else
        {
            ShotALL = true;
            CdRun();
        }
        if (ShotALL)//技能cd部分
        {
            // cdtime starts at 10 after Init, so CDover is set on the first frame and the volley
            // is ready at once. After a volley cdtime restarts at 0 and must pass 10 seconds
            // again.
            cdtime += Time.deltaTime;
            if (cdtime > 10)
            {
                CDover = true;
            }
        }
    }

    /// <summary>
    /// 初始化参数
    /// </summary>
    public override void Init()
    {
        //cd设定
        interval = 6f;
        //基础初始化
        base.Init();
        //设定开火延迟
        delay = 0.2f;
        //设定距离
        distance = 10f;
        //技能齐射
        ShotALL = true;
        shottime = 0;
        //冷却时间
        cdtime = 10f;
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
        Grade = PlayerPrefs.GetString("tf3");
        // Each character is one upgrade slot, taken when it is '1'. ReduceCD works on the interval
        // of 6 set before base.Init, so '1' in slots 0, 1 and 2 gives 3. Slots 3 to 5 are read by
        // bulletscript from the same key.
        char[] charArray = Grade.ToCharArray();
        for (int i = 0; i < charArray.Length; i++)
        {
            //技能cd减少/攻击力增幅/武器发射两颗子弹/技能开启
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
                    case 7: skillopen = true; break;
                    case 8: ReduceCD(1); break;
                }
            }
        }
    }

    public override void Shot()
    {
        base.Shot();
    }

    protected override bool IsClose(GameObject enemy)
    {
        if (Vector3.Distance(transform.position, enemy.transform.position) < distance)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 技能齐射
    /// </summary>
    public void InputShotAll()
    {
        //控制开关
        if (!skillopen)
        {
            return;
        }
        // ShotALL means no volley is running, and CDover means cdtime has passed 10.
        if (ShotALL && CDover)
        {
            //进行齐射
            ShotALL = false;
            CDover = false;
            //技能持续时间
            shottime += 2;
            //cd重置
            cdtime = 0;
            //动画转换
            anim.SetInteger("Input", 1);
            shotaudio.Play();

            StartCoroutine(ShotAllEnd(delay));
        }
    }

    /// <summary>
    /// 协程齐射实现
    /// </summary>
    IEnumerator ShotAllEnd(float delay)
    {
        //延迟启动
        yield return new WaitForSeconds(delay);
        // Update sets ShotALL back to true once shottime runs out, which ends this loop of one
        // bullet every 0.3 s.
        while (!ShotALL)
        {
            //pool拿子弹
            GameObject bt = pool.instance.Get(bullet.name, Fsq.transform.position, Fsq.transform.rotation);
            bt.transform.SetParent(btlist);
            yield return new WaitForSeconds(0.3f);
        }
        //结束后重置动画
        anim.SetInteger("Input", 0);
    }
}
