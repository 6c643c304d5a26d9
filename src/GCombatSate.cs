/// <summary>
/// 战斗状态（与Globe.Game_Sate比较的int常量）
/// </summary>
public class GCombatSate
{
    public const int FIGHT = GameEnum.GAME_STATE_PLAY_START;//战斗中
    public const int GUIDE = GameEnum.GAME_STATE_START;//新手引导
}
