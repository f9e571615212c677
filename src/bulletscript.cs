/*
 * Projectile that moves right at 10 per second and goes back to the pool past x = 10. Start sets
 * power 2 and applies "tf3": slots 3 and 5 each add 1, and slot 4 makes hits on hard enemies deal
 * 5 instead.
 */
using UnityEngine;


public class bulletscript : BulletBase
{
    private bool AttackKill;//攻击致死实现
    void Start()
    {
        Speed = 10;
        power = 2;
        ApplyUpgrades();
    }

    void Update()
    {
        transform.Translate(Vector3.right * Speed * Time.deltaTime);
        if (transform.position.x > 10)
        {
            DestroyBullet();
        }
    }

    /// <summary>
    /// 强化
    /// </summary>
    public override void ApplyUpgrades()
    {
        base.ApplyUpgrades();
        string grade = PlayerPrefs.GetString("tf3");
        char[] charArray = grade.ToCharArray();
        for (int i = 0; i < charArray.Length; i++)
        {
            //技能cd/攻击类型/攻击力/攻击速度
            if (charArray[i] == '1')
            {
                switch (i)
                {
                    case 3: power++; ; break;
                    case 4: AttackKill = true; break;
                    case 5: power++;break;
                }
            }
        }
    }
    public override void Effect(GameObject Enemy)
    {
        //斩捕实现
        if (AttackKill == true && Enemy.GetComponent<EnemyControl>().mType == EnemyType.hard)
        {
            Enemy.GetComponent<EnemyControl>().Damage(0, 5);
            // This branch returns the bullet itself instead of calling base.Effect, so power is
            // not applied.
            pool.instance.Return(gameObject);
        }
        else
        {
            base.Effect(Enemy);
        }
    }
}
