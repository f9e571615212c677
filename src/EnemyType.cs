/*
 * Declares enemy difficulty tiers and the states an enemy can be in.
 */
using UnityEngine;

public enum EnemyType
{
    easy = 0,
    normal = 1,
    hard = 2,
}

public enum StateId
{//运行小怪，攻击，死亡
    NullStateId = 0,
    Run = 1,
    Catch = 2,
    Fly = 3,
    Death = 4,
}
