/*
 * Keeps the player's gold in a score model and mirrors it to ScoreView. Start registers three
 * handlers, then seeds the score with the saved "Gold" through UpdateScore, so scoremodel must
 * exist before that call. IfEnough answers a shop request with NotEnough when the price exceeds
 * the score, otherwise with IsEnough, and subtracts the price. GoldSettleOver writes the score
 * back to "Gold".
 */
using UnityEngine;

public class ScoreCommand : MonoBehaviour
{
    public ScoreView scoreview { get; set; }//得分ui

    public ScoreModel scoremodel { get; set; }//积分
    // Start is called before the first frame update
    void Start()
    {
        scoreview = GetComponent<ScoreView>();
        //捕获到敌人执行获得积分操作绑定
        RoleEventManagerText.GlobalSingleton().RegisterMessageHandle((int)RoleEventType.RET_UpdateScore, UpdateScore);
        RoleEventManagerText.GlobalSingleton().RegisterMessageHandle((int)RoleEventType.RET_ScoreIFEnough, IfEnough);
        RoleEventManagerText.GlobalSingleton().RegisterMessageHandle((int)RoleEventType.RET_GoldSettleOver, GoldSettleOver);
        scoremodel = new ScoreModel();
        //通过通存储积分初始化金币数值
        UpdateScore(PlayerPrefs.GetInt("Gold"));

    }

    public void UpdateScore(object temp)
    {
        //积分获得
        scoremodel.Score += (int)temp;
        scoreview.UpdateScore(scoremodel.Score);
    }

    /// <summary>
    /// 商店积分变动处理
    /// </summary>
    /// <param name="temp"></param>
    public void IfEnough(object temp)
    {
        int gold = (int)temp;
        if (gold > scoremodel.Score)
        {
            RoleEventManagerText.GlobalSingleton().NotifyEvent((int)RoleEventType.RET_NotEnough, 1);
        }
        else
        {
            RoleEventManagerText.GlobalSingleton().NotifyEvent((int)RoleEventType.RET_IsEnough, 1);
            // The price is negated and added, so a price of 30 on a score of 100 leaves 70. A
            // price equal to the score is accepted and leaves 0.
            gold *= -1;
            UpdateScore(gold);
        }
    }

    /// <summary>
    /// 金币结算存储
    /// </summary>
    /// <param name="temp"></param>
    public void GoldSettleOver(object temp)
    {
        PlayerPrefs.SetInt("Gold", scoremodel.Score);
    }

    // The event hub outlives the scene, so the handlers go with this object.
    void OnDestroy()
    {
        RoleEventManagerText.GlobalSingleton().UnRegisterHandler((int)RoleEventType.RET_UpdateScore, UpdateScore);
        RoleEventManagerText.GlobalSingleton().UnRegisterHandler((int)RoleEventType.RET_ScoreIFEnough, IfEnough);
        RoleEventManagerText.GlobalSingleton().UnRegisterHandler((int)RoleEventType.RET_GoldSettleOver, GoldSettleOver);
    }
}
