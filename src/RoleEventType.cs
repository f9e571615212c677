/*
 * Lists the event ids; cast to int, they key handlers in the role event manager.
 */
using UnityEngine;

enum RoleEventType//在游戏所有阶段可能存在的事件
{
    RET_Attack,
    RET_HpChange,
    RET_UpdateScore,
    RET_UpdateHp,
    RET_UpdateWave,
    RET_AddWave,
    RET_UpdateSettle,
    RET_SetSettle,
    RET_SetSettleOver,
    RET_GoldSettleOver,
    RET_ScoreIFEnough,
    RET_NotEnough,
    RET_IsEnough,
}
