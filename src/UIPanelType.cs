/// <summary>
/// Lists every UI panel type; the names must match the JSON panel type strings.
/// </summary>
public enum UIPanelType
{
    MainPanel,//这些是ui页面的界面
    ShopPanel,
    PausePanel,
    SettlePanel,
    DeathPanel,
    MenuPanel,
    NmodelPanel,
    EmodelPanel,
    LoadPanel,
    TFPanel,
    TF1Panel,
    TF2Panel,
    TF3Panel,
    HelpPanel

}
