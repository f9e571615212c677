/*
 * Homing projectile. Each time it is enabled it resets speed 7, power 2 and a homing range of 8,
 * applies the "tf2" upgrades and schedules its return to the pool after 1.5 s. Each frame it steps
 * toward tagged enemies in range; only normal ones count unless the range exceeds 10. A hit lowers
 * the enemy's Speed by dec and then deals power.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bullet2script : BulletBase
{
    public GameObject[] enemys;
    private float dec;
    private float distance;//戏增追踪判定距离

    private void OnEnable()
    {
        // Resetting here matters because Deceleration can set power to 0 after a hit.
        Speed = 7;
        power = 2;
        distance = 8f;
        //数据传入 强化生效
        ApplyUpgrades();
        //销毁时间
        StartCoroutine(DestroyLater());
    }

    IEnumerator DestroyLater()
    {
        yield return new WaitForSeconds(1.5f);
        DestroyBullet();
    }

    void Update()
    {
        enemys = GameObject.FindGameObjectsWithTag("enemy");
        // A step is taken for each enemy in range, so two nearby enemies move the bullet twice as
        // far in that frame.
        foreach (var item in enemys)
        {
            if (Vector3.Distance(transform.position, item.transform.position) < distance)
            {
                // A range above 10 only comes from slot 7 (15), which lifts the type restriction.
                if (item.GetComponent<EnemyControl>().mType == EnemyType.normal||distance>10f)
                {
                    //achieve 方向
                    transform.position += (item.transform.position - transform.position).normalized * Speed * Time.deltaTime;
                    //achieve 旋转
                    transform.Rotate(0f, 0f, 90f * Time.deltaTime);
                }
            }
        }
    }
    public override void ApplyUpgrades()
    {
        base.ApplyUpgrades();
        string grade = PlayerPrefs.GetString("tf2");
        char[] charArray = grade.ToCharArray();
        for (int i = 0; i < charArray.Length; i++)
        {
            //持续减速的穿透子弹（实现）/攻击范围增幅/打击回血（实现）
            //自动追踪子弹（实现）/技能cd减少
            if (charArray[i] == '1')
            {
                switch (i)
                {
                    case 3: dec = 0.5f; break;
                    case 4: power = 4f; break;
                    // Slot 5 is checked after slot 3, so with both set dec is 0.8.
                    case 5: dec = 0.8f; break;
                    case 7: distance = 15f; break;
                }
            }
        }
    }

    /// <summary>
    /// 子弹若穿透则自带减速效果
    /// </summary>
    /// <param name="Enemy"></param>
    public override void Effect(GameObject Enemy)
    {
        Deceleration(Enemy);
        base.Effect(Enemy);
    }

    /// <summary>
    /// 描边减速功能
    /// </summary>
    /// <param name="Enemy"></param>
    private void Deceleration(GameObject Enemy)
    {
        EnemyControl control = Enemy.GetComponent<EnemyControl>();
        SpriteRenderer sprite = Enemy.GetComponent<SpriteRenderer>();
        control.Speed -= dec;
        if (dec > 0)
        {
            sprite.color = new Color(0f, sprite.color.g, sprite.color.b, sprite.color.a);
            // base.Effect runs after this, so a hit with a positive dec deals 0 damage. Clearing
            // the red channel marks the slowed enemy.
            power = 0;
        }
    }

}
