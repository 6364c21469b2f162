/// <summary>
/// Scene singleton holding the level and upgrade table assets, which other code reads through
/// Instance.
/// </summary>
public class ConfigManager : MonoSingleton<ConfigManager>
{
    public GameLvConfig gameLvConfig;              //游戏关卡配置
    public UpLVConfig upLVConfig;                 //升级配置
}
