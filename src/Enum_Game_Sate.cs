/// <summary>
/// 游戏流程状态（取值同GameEnum，与Globe.Game_Sate比较）
/// </summary>
public enum Enum_Game_Sate
{
    Game_Scene = GameEnum.GAME_STATE_PLAY_START,//游戏开始
    Game_Pause = GameEnum.GAME_STATE_PLAY_PAUSE,//游戏暂停
    Game_Novice_Guide = GameEnum.GAME_STATE_START,//新手引导（开始界面）
    Game_Update_Plane = GameEnum.GAME_STATE_UPGRADE,//升级界面
}
