/*
 * Lists the game states: running, paused, settlement and over.
 */
using UnityEngine;

public enum StateType
{
    Run,
    Pause,
    Settlement,
    Over
}
