/*
 * Holds one integer score, which starts at zero and can be freely set.
 */
using UnityEngine;


public class ScoreModel
{
    public int Score { get; set; }

    public ScoreModel()
    {

    }
}
