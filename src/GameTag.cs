using System;

/// <summary>
/// 关于Unity中GameObject标签的常量静态变量
/// </summary>
public class GameTag
{
    /// <summary>
    /// 召唤陨石的怪物
    /// </summary>
    public const String CreateAsteroid = "CreateAsteroid";
    /// <summary>
    /// 同时召唤陨石的左侧怪物
    /// </summary>
    public const String BothCreateAsteroidL = "BothCreateAsteroidL";
    /// <summary>
    /// 同时召唤陨石的右侧怪物
    /// </summary>
    public const String BothCreateAsteroidR = "BothCreateAsteroidR";

    /// <summary>
    /// 第一种陨石
    /// </summary>
    public const String AsteroidA = "AsteroidA";
    /// <summary>
    /// 第二种陨石
    /// </summary>
    public const String AsteroidB = "AsteroidB";
    /// <summary>
    /// 第三种陨石
    /// </summary>
    public const String AsteroidC = "AsteroidC";

    /// <summary>
    /// 能量
    /// </summary>
    public const String Energy = "Energy";

    /// <summary>
    /// 随机事件的触发物体
    /// </summary>
    public const String EventObj = "EventObj";

    /// <summary>
    /// 左移动按钮
    /// </summary>
    public const String LeftMoveButton = "LeftMoveButton";
    /// <summary>
    /// 右移动按钮
    /// </summary>
    public const String RightMoveButton = "RightMoveButton";
    /// <summary>
    /// 波动移动按钮
    /// </summary>
    public const String FluctuationMoveButton = "FluctuationMoveButton";
    /// <summary>
    /// 技能按钮
    /// </summary>
    public const String SkillButton = "SkillButton";
    /// <summary>
    /// 摇杆
    /// </summary>
    public const String JoyStick = "JoyStick";
    /// <summary>
    /// J键的技能按钮用于第五个角色
    /// </summary>
    public const String SkillButtonJ = "SkillButtonJ";
    /// <summary>
    /// 技能鼠标点击的父物体(所有能点击触发技能的按钮)
    /// </summary>
    public const String SkillObj = "SkillObj";

    /// <summary>
    /// 角色技能冷却的CD时间
    /// </summary>
    public const String SkillCDSprite = "SkillCDSprite";

    /// <summary>
    /// J键角色技能冷却的CD时间
    /// </summary>
    public const String SkillJCDSprite = "SkillJCDSprite";

    /// <summary>
    /// 玩家飞机A
    /// </summary>
    public const String PlaneA = "PlaneA";
    /// <summary>
    /// 玩家飞机B
    /// </summary>
    public const String PlaneB = "PlaneB";
    /// <summary>
    /// 玩家飞机C
    /// </summary>
    public const String PlaneC = "PlaneC";
    /// <summary>
    /// 玩家飞机D
    /// </summary>
    public const String PlaneD = "PlaneD";
    /// <summary>
    /// 玩家飞机E
    /// </summary>
    public const String PlaneE = "PlaneE";

    /// <summary>
    /// 玩家角色E技能创造左黑洞
    /// </summary>
    public const String BlackHoleL = "BlackHoleL";

    /// <summary>
    /// 玩家角色E技能创造右黑洞
    /// </summary>
    public const String BlackHoleR = "BlackHoleR";

    /// <summary>
    /// 游戏中的背景星球，行星
    /// </summary>
    public const String BackGround = "BackGround";
    /// <summary>
    /// 游戏中的背景音乐
    /// </summary>
    public const String GameBGAudio = "GameBGAudio";

}
