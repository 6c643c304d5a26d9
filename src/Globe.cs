/*
 * Static state shared by the whole game: server endpoints, the current game state, loaded plane
 * and upgrade data, and counters for score, energy, diamonds, skills and action points. Nothing
 * here belongs to an instance, so values persist across scene loads until the process ends, and
 * any script can read or overwrite them. Game_Sate starts at the introduction state, and
 * IntroductionScripts moves it to the start state before loading the next scene. Several counters
 * come in pairs with a separate _Show field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 数据存储类
/// </summary>
public class Globe
{
    #region 服务器交互网址
    /// <summary>
    /// The root is read from the GAME_SERVER environment variable once, when the class is first
    /// initialized, and falls back to a fixed address when that variable is unset. Static
    /// initializers run in textual order, so this field must stay above the paths built from it; if
    /// it were moved below them, they would concatenate a null root and lose the host.
    /// </summary>
    public static readonly String Game_Server_Root = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://203.0.113.10";
    public static readonly String Game_Server_Load_Data_Path = Game_Server_Root + "/mstk/index.php/Admin/index/loadData";
    public static readonly String Game_Server_Change_Data_Path = Game_Server_Root + "/mstk/index.php/Admin/index/changeData";
    public static readonly String Game_Server_Load_Upgrade_Data_Path = Game_Server_Root + "/mstk/index.php/Admin/index/readConfigData";
    public static readonly String Game_Server_Load_Action_Data_Path = Game_Server_Root + "/mstk/index.php/Admin/index/loadDataAction";
    public static readonly String Game_Server_Load_Score_Data_Path = Game_Server_Root + "/mstk/index.php/Admin/index/loadDataScore";
    public static readonly String Game_Server_Load_All_Data_Path = Game_Server_Root + "/mstk/index.php/Admin/index/loadDataAll";
    public static readonly String Game_Server_Check_ExchangeCode_Path = Game_Server_Root + "/mstk/index.php/Admin/index/checkExchangeCode";
    public static readonly String Game_Server_Down_ICON = Game_Server_Root + "/mstk/icon.png";
    /// <summary>
    /// These stay const and do not depend on the server root.
    /// </summary>
    public const String Game_Data_Eye_APP_ID = "YOUR_DATAEYE_APP_ID";
    public const String Game_Data_Eye_Channel_ID = "DANGLE";
    public const String Game_Share_Url_Path = "http://share.example/mishitaikong/";
    public const String Game_Share_Url_Image_Path = "http://img.share.example/netgame/hdlogo/logo.jpg";
    #endregion
    #region 全局控制游戏流程
    public static int Game_Sate = GameEnum.GAME_STATE_INTRODUCTION;
    public static GameObject ListPanel;
    public static int list_count;
    public static int list_offset;
    /// <summary>
    /// The collections start empty rather than null, so readers can iterate them before any data
    /// has been loaded.
    /// </summary>
    public static List<PlaneData> Game_Plane_Data_List = new List<PlaneData>();
    public static Dictionary<int, List<UpgradePlaneData>> Game_Upgrade_Plane_Data_Dic = new Dictionary<int, List<UpgradePlaneData>>();
    public static List<UpgradePlaneData> Game_Upgrade_Plane_Data_List = new List<UpgradePlaneData>();
    public static List<PlaneFixationData> Game_Plane_Fixation_Data_List = new List<PlaneFixationData>();
    /// <summary>
    /// Starts at -1, outside every valid list index.
    /// </summary>
    public static int list_currentIndex = -1;
    public static int JoyStickState = 0;
    public static float Game_Plane_Own_Armor = -1;
    public static int Game_Crypt = 0;
    public static int Game_Score_Show = 0;
    public static int Game_Score = 0;
    public static float Game_Scoring_Speed = 0;

    public static int Game_Add_Scoring_Speed_Score_Limit = 0;
    public static int Game_Add_Asteroid_Count_Score_Litmit = 0;
    public static int Game_Add_Asteroid_Speed_Score_Litmit = 0;
    public static int Game_Add_Asteroid_Move_Score_Litmit = 0;

    public static float Game_Asteroid_A_Sunder_Armor = 0;
    public static float Game_Asteroid_B_Sunder_Armor = 0;
    public static float Game_Asteroid_C_Sunder_Armor = 0;

    public static float Game_Min_Score_Create_Energy_Speed = 0f;
    public static float Game_Max_Score_Create_Energy_Speed = 0f;
    public static int Game_Min_Score_Create_Energy_Count = 0;
    public static int Game_Max_Score_Create_Energy_Count = 0;

    public static float Game_Collision_Asteroid = 0;
    public static float Game_Collision_Energy = 0;

    public static int Game_Energy_Count_Show = 0;
    public static int Game_Energy_Count = 0;
    public static int Game_Energy_Count_Dataeye_Gain = 0;
    public static int Game_Energy_Count_Dataeye_Lost = 0;
    public static int Game_Diamond_Count_Dataeye_Lost = 0;

    public static float Game_Asteroid_Slow_Down_Speed = 0;

    public static int Game_Plane_D_Cloak_Time = 0;
    public static float Game_Black_Hole_Distance = 0;


    public static float Game_Plane_E_Self_Heal_Time = 0;


    public static int Game_Skill_Count_Show = 0;
    public static int Game_Skill_Count = 0;

    public static int Game_Diamond_Count_Show = 0;
    public static int Game_Diamond_Count = 0;

    public static int Game_Recover_Count = 0;

    public static List<RankData> Game_Rank_Data = new List<RankData>();

    public static float Game_Recover_Count_Down_Time_Create_Asteroid = 0;

    public static int Game_Recover_Count_Down_Time = 0;
    public static string Game_Local_Top_Score_Name = string.Empty;

    public static int Game_Local_Top_Score = 0;

    public static float Game_Aduio_Volume = 1;

    public static string Game_Machine_ID = null;

    public static int Game_Action_Points_Show = 0;
    public static int Game_Action_Points = 0;
    /// <summary>
    /// Starts at a placeholder date in year 1000, earlier than any real server time.
    /// </summary>
    public static DateTime Game_Action_Points_Server_Time = new DateTime(1000, 1, 1, 1, 1, 1);

    /// <summary>
    /// A parameterless DateTime equals DateTime.MinValue, so the start time holds no real moment
    /// until it is assigned.
    /// </summary>
    public static DateTime Game_Start_Time = new DateTime();

    public static int Game_Asteroid_Follow_Score_Limit = 0;
    #endregion
    public static int Game_In_Black = 0;
    public static int Game_Is_New_Player = 0;

    public static int Game_Share_Counts = -1;

    /// <summary>
    /// Stays null until assigned, so readers must check it before use.
    /// </summary>
    public static GameParam Game_Param_Server = null;
    public static int Game_Novice_Guide_Plan = 0;
}
