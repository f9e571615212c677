/*
 * Names the talents; UIManager maps each one to its description text for the talent panels.
 */
using UnityEngine;

public enum SkillType//技能顺序和Itemlist宇宙相同
{
    MaxHpUp,
    LeveloverReciver,
    MaxHpUpMove,
    Perfect,

    TimeReduce,
    Counterattack,
    Nemesis,

    CdReduce,
    Frozen,
    ICE,
    ICEBoom,

    DoubleKill,
    Guidance,
    AttackUp,
    TitanKiller,
    FireOpen
}
