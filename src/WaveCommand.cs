/*
 * Tracks the wave number and the best endless result. Awake finds the PlayerControl on "Castle",
 * loads "maxLevel", starts at wave 1 and registers handlers for setting, adding and settling
 * waves. AddWave also applies the castle's upgrades: regeneration when Recive is above 0, and gold
 * when GoldAdd holds and hp is full.
 */
using UnityEngine;

public class WaveCommand : MonoBehaviour
{
    public WaveView waveview { get; set; }//波数ui

    public WaveView Killview { get; set; }//击杀数ui

    public WaveModel wavemodel { get; set; }//波数
    public int MaxWave;//记录了完成的最大的波数
    public PlayerControl Player;

    private void Awake()
    {
        //获得角色信息
        Player = GameObject.Find("Castle").GetComponent<PlayerControl>();
        //通过记录完成的最大波数，初始化无尽记录
        MaxWave = PlayerPrefs.GetInt("maxLevel");
        waveview = GetComponent<WaveView>();
        RoleEventManagerText.GlobalSingleton().RegisterMessageHandle((int)RoleEventType.RET_SetSettleOver, SetSettleOver);
        wavemodel = new WaveModel();
        //波数初始化
        wavemodel.Wave = 1;
        //绑定更新波数信息
        RoleEventManagerText.GlobalSingleton().RegisterMessageHandle((int)RoleEventType.RET_UpdateWave, UpdateWave);
        RoleEventManagerText.GlobalSingleton().RegisterMessageHandle((int)RoleEventType.RET_AddWave, AddWave);
    }

    public void UpdateWave(object temp)
    {
        wavemodel.Wave = (int)temp;
        waveview.UpdateWave(wavemodel.Wave);
    }


    /// <summary>
    /// 波数自加
    /// 被绑定调用
    /// </summary>
    public void AddWave(object temp)
    {
        wavemodel.Wave += (int)temp;
        //绿色模块被强化 波数增加时触发回血
        if (Player.Recive > 0)
        {
            Player.HpRecive();
        }
        //青色模块被强化 满血时波数每增加一波获得10*wave个金币
        if (Player.GoldAdd == true && Player.hp == Player.MaxHp)
        {
            // HpRecive runs first, so a heal that fills hp in this call also earns the reward. For
            // example, reaching wave 4 at full hp gives 40 gold.
            RoleEventManagerText.GlobalSingleton().NotifyEvent((int)RoleEventType.RET_UpdateScore, wavemodel.Wave * 10);
        }
        waveview.UpdateWave(wavemodel.Wave);
    }

    /// <summary>
    /// 游戏结束无尽模式wave-1实际克服的个数
    /// 绑定使用
    /// </summary>
    public void SetSettleOver(object temp)
    {
        int resWave = wavemodel.Wave - 1;
        if (resWave > MaxWave)
        {
            MaxWave = resWave;
        }
        PlayerPrefs.SetInt("maxLevel", MaxWave);
    }
}
