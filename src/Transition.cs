/*
 * Names the events that move an enemy between states.
 */
using UnityEngine;
public enum Transition
{
    NullTransition = 0,
    BeCatch = 1,
    OutCatch = 2,
    Tofly = 3,
    IsDead = 4,
    IsLive=5,
}
