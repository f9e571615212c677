/*
 * Projectile that moves right at 15 per second and goes back to the pool past x = 10. Unlike
 * BulletBase it stays after a hit, so it deals 5 to each enemy it passes through.
 */
using UnityEngine;

public class JgScript : BulletBase
{
    void Start()
    {
        Speed = 15;
        power = 5;
    }


    void Update()
    {
        transform.Translate(Vector3.right * Speed * Time.deltaTime);
        if (transform.position.x > 10)
        {
            DestroyBullet();
        }
    }

    public override void ApplyUpgrades()
    {
        base.ApplyUpgrades();
    }
    /// <summary>
    /// 鸡哥
    /// 直接造成伤害，不销毁
    /// </summary>
    /// <param name="Enemy"></param>
    public override void Effect(GameObject Enemy)
    {
        Enemy.GetComponent<EnemyControl>().Damage(0, power);
    }
}
