/// <summary>
/// Integer codes shared across the game for screen and play states, asteroid, plane and store item
/// kinds, and plane data types; all are plain const ints, so callers compare numbers and nothing
/// ties a value to its group.
/// </summary>
public class GameEnum
{
    /// <summary>
    /// 游戏状态
    /// </summary>
    #region gameState
    public const int GAME_STATE_PLAY_PAUSE = -1;//游戏暂停
    public const int GAME_STATE_PLAY_START = 1;//游戏开始
    public const int GAME_STATE_PLAY_OVER = 0;//游戏结束

    public const int GAME_STATE_PLAY_RECOVER = 2;//继续游戏

    public const int GAME_STATE_START = 3;//开始界面
    public const int GAME_STATE_UPGRADE = 4;//升级界面 
    public const int GAME_STATE_STORE = 5;//商店开始界面
    public const int GAME_STATE_RANK = 6;//排行界面
    public const int GAME_STATE_INTRODUCTION = 7;//先

    #endregion
    /// <summary>
    /// 小陨石种类
    /// </summary>
    #region Asteroid
    public const int ASTEROID_A = 1;
    public const int ASTEROID_B = 2;
    public const int ASTEROID_C = 3;
    #endregion

    #region Energy
    /// <summary>
    /// Energy takes 0 while the asteroid kinds take 1 to 3, so these two groups never share a
    /// value.
    /// </summary>
    public const int ENERGY = 0;
    #endregion

    #region Plane
    public const int PLANE_A = 1;
    public const int PLANE_B = 2;
    public const int PLANE_C = 3;
    public const int PLANE_D = 4;
    public const int PLANE_E = 5;
    #endregion
    #region Store
    public const int STORE_DIAMOND = 0;
    public const int STORE_ENERGY = 1;
    public const int STORE_SKILLCOUNT = 2;
    #endregion

    #region PlaneData_Type
    #region None
    /// <summary>
    /// The three plane data groups below reuse the same values 1 to 4, so an int alone cannot tell
    /// which group it came from.
    /// </summary>
    public const int PLANE_DATA_TYPE_ARMOR = 1;
    public const int PLANE_DATA_TYPE_SPEED = 2;
    public const int PLANE_DATA_TYPE_ISKILL = 3;
    public const int PLANE_DATA_TYPE_PSKILL = 4;
    #endregion
    #region 新手引导
    public const int PLANE_DATA_TYPE_ARMOR_NE = 1;
    public const int PLANE_DATA_TYPE_SPEED_NE = 2;
    public const int PLANE_DATA_TYPE_ISKILL_NE = 3;
    public const int PLANE_DATA_TYPE_PSKILL_NE = 4;
    #endregion
    #region 新手引导(临时数据库数据)
    public const int PLANE_DATA_TYPE_ARMOR_ND = 1;
    public const int PLANE_DATA_TYPE_SPEED_ND = 2;
    public const int PLANE_DATA_TYPE_ISKILL_ND = 3;
    public const int PLANE_DATA_TYPE_PSKILL_ND = 4;
    #endregion
    #endregion
}
