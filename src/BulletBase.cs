/*
 * Base for projectiles. Subclasses set speed and power. OnTriggerEnter hands any collider tagged
 * "enemy" whose Hp is not negative to the virtual Effect, which by default deals power as damage
 * and returns the bullet to pool.instance.
 */
using UnityEngine;

public class BulletBase : MonoBehaviour
{
    private float speed;//子弹速度

    protected float power;//子弹攻击力
    public float Speed
    {
        get
        {
            return speed;
        }
        set
        {
            speed = value;
        }
    }
    //强化数值加成手动实现
    public virtual void ApplyUpgrades()
    {

    }

    /// <summary>
    /// 缓存池销毁子弹!!!!很重要
    /// </summary>
    public void DestroyBullet()
    {
        pool.instance.Return(gameObject);
    }

    /// <summary>
    /// 子弹碰撞后敌人受到伤害
    /// 依据功能子弹类型实现效果
    /// </summary>
    /// <param name="Enemy"></param>
    public virtual void Effect(GameObject Enemy)
    {

        Enemy.GetComponent<EnemyControl>().Damage(0, power);
        DestroyBullet();
    }

    /// <summary>
    /// 碰撞逻辑
    /// </summary>
    /// <param name="cl"></param>
    private void OnTriggerEnter(Collider cl)
    {
        // An Hp of 0 still takes hits; only negative Hp is skipped.
        if (cl.gameObject.tag == "enemy" && cl.gameObject.GetComponent<EnemyControl>().Hp >= 0)
        {
            Effect(cl.gameObject);
        }
    }
}
