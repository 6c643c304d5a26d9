/*
 * Drives one Unity scene of an asteroid-dodging game: it loads server data on first launch, runs
 * the timed scoring loop, and moves the global game state through play, pause, revive and game
 * over. Most state lives in the static Globe class, which these methods read and write. Several
 * Globe counters are stored with Globe.Game_Crypt added, with a separate "_Show" value for
 * display. On first launch, OnLoadUpgradeDataArrived sets Game_Crypt before it sends the all-data
 * and action-point requests, because their handlers add that offset. A counter-driven loading
 * panel blocks input until the rank and action-point replies arrive.
 */
using UnityEngine;
using System;//调用序列化
using System.IO;
using System.Collections.Generic;
using System.Security.Cryptography;
using BestHTTP;
using MiniJSON;
using socket_Test.Gzip;
using anysdk;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

/// <summary>
/// Attached to a scene object that also carries NGUIEvent, which Awake uses directly; other scripts
/// are found by tag each time they are needed.
/// </summary>
public class Game : MonoBehaviour {
	
	public GameObject m_PauseBtn;				//暂停按钮预制体
	public GameObject m_HelpBtn;				//帮助按钮预制体
	public UILabel m_ScoreLabel;				//游戏分数NGUI画布组件
	public GameObject m_AgainBtn = null;		//“再来一局”按钮预制体
	
	public GameObject m_RecoverPanel = null;		//复活面板预制体
	public UILabel m_RecoverCountDownHintLabel;		//复活倒计时显示标签
	
	public GameObject m_LoadPanel = null;			//加载面板预制体
	public UISprite m_LoadIcon;						//加载图标预制体
	public GameObject m_RecordBreakPanel = null;	//刷新记录面板预制体

	/// <summary>
	/// Number of loading operations still pending. LoadCanNotDoAny raises and lowers it, and the
	/// loading panel closes only when it falls to zero or below.
	/// </summary>
	public int m_LoadCount = 0;
	
	public ChoosePlane m_ChoosePlane;				//选择飞机脚本预制体
	public RankScript m_RankScript;					//排行榜脚本预制体
	
	public GameObject m_BackGround;					//游戏背景预制体
	public GameObject m_GameBGAudio;				//游戏背景音乐预制体
	public AudioClip m_GameBGStartAudio;			//开始音乐
	public AudioClip m_GameBGPlayAudio;				//游戏中背景音乐
	
	/// <summary>
	/// Counts scoring ticks once the shown score has passed 100. When it reaches
	/// Globe.Game_Asteroid_Follow_Score_Limit, a follow asteroid is requested and the count
	/// restarts at 0.
	/// </summary>
	private int m_CreateFollowAsteroidScore;		//追踪陨石产生时的得分
	private CreateAsteroid m_CreateAsteroid;		//产生陨石脚本预制体
	private CreateAsteroid m_BothCreateAsteroidL;	//双陨石产生脚本预制体
	private CreateAsteroid m_BothCreateAsteroidR;	//双陨石产生脚本预制体
	
	private bool m_LoadIconRotate = false;			//加载图标是否转动

	/// <summary>
	/// m_isPause and m_isFocus form a small state machine so that repeated pause and focus
	/// callbacks pause or resume only once.
	/// </summary>
	private bool m_isPause;							//避免多次调用
	private bool m_isFocus;							//避免多次调用

	void OnEnable(){
		m_isPause = false;
		m_isFocus = false;
	}

	/// <summary>
	/// The first pause call pauses the game. A second pause call, while already paused, marks focus
	/// as pending.
	/// </summary>
	void OnApplicationPause(){
		if(!m_isPause){
			pauseTime();
		}else{
			m_isFocus = true;
		}
		m_isPause = true;
	}

	/// <summary>
	/// Resumes only on a focus call that arrives after focus was marked pending. For example, pause
	/// then focus sets m_isFocus; the next focus call runs resumeList and clears both flags.
	/// </summary>
	void OnApplicationFocus(){
		if(m_isFocus){
			resumeList();
			m_isPause = false;
			m_isFocus = false;
		}
		if(m_isPause){
			m_isFocus = true;
		}
	}

	/// <summary>
	/// Only a running game is paused, by sending the same input the on-screen pause button sends.
	/// </summary>
	void pauseTime(){
		if(Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_START){
			GameObject.FindGameObjectWithTag("EventObj").GetComponent<NGUIEvent>().InputPauseBtn();
		}
	}

	void resumeList(){

	}
	
	void AnySdkInit() {
		string appKey = "YOUR_ANYSDK_APP_KEY";
		string appSecret = "YOUR_ANYSDK_APP_SECRET";
		string privateKey = "YOUR_ANYSDK_PRIVATE_KEY";
		string oauthLoginServer = "http://oauth.anysdk.com/api/OauthLoginDemo/Login.php";
		AnySDK.getInstance().init(appKey, appSecret, privateKey, oauthLoginServer);
		AnySDK.getInstance().loadALLPlugin();
	}
	
    /// <summary>
    /// Callback registered in Awake through AnySDKUser.setListener. The message is parsed into a
    /// dictionary that must hold "code" and "msg"; Convert.ToInt32 throws if "code" is not numeric.
    /// Of the listed codes, only 7 has an effect: it quits the application.
    /// </summary>
    void UserExternalCall(string msg){
        Debug.Log("UserExternalCall(" + msg + ")");
        Dictionary<string, string> dict = AnySDKUtil.stringToDictionary(msg);
        int code = Convert.ToInt32(dict["code"]);
        string codeMsg = dict["msg"];
 		switch(code){
            case 0:
				break;
            case 1:
				break;
            case 2:
				break;
            case 3:
            case 5:
            case 6:
				break;
            case 7:
				Application.Quit();
				break;
            case 8:
				break;
            case 9:
				break;
            case 10:
				break;
            case 11:
				break;
            case 12:
				break;
            case 13:
				break;
            case 14:
				break;
            case 15:
				break;
            case 16:
            	break;
            case 17:
            	break;
        }
	}
	
	/// <summary>
	/// Runs on every scene load, and each step is gated by Globe.Game_Sate. Game_Param_Server is
	/// non-null only after an earlier load has parsed the server parameters, so later scenes
	/// re-initialise per-run values right away. On first launch, InitGame runs later, through
	/// OnLoadArrived and AssignmentGameParam.
	/// </summary>
	void Awake(){
		if(Globe.Game_Sate == GameEnum.GAME_STATE_INTRODUCTION){
			AnySdkInit();
		}

		if(Globe.Game_Param_Server != null){
			InitGame();
		}
		
		// This block is skipped while the server time's year is 1000. Points are compared with
		// Game_Crypt removed: below 10, the regeneration time is worked out; at 10 or above, the
		// display is only refreshed.
		if(Globe.Game_Sate == GameEnum.GAME_STATE_START && Globe.Game_Action_Points_Server_Time.Year != 1000){
			if(Globe.Game_Action_Points - Globe.Game_Crypt < 10){
				InitActionPointsTime();
			}else{
				m_ChoosePlane.UpdateActionPoints();
			}
		}
		
		// An empty plane list together with the start state marks the first open, so the network
		// load runs only then.
		if(Globe.Game_Plane_Data_List.Count == 0 && Globe.Game_Sate == GameEnum.GAME_STATE_START){		//如果是第一次打开游戏则联网获取数据
			LoadDadats();
		}
		
		// The background and music objects are created only when no tagged instance exists yet,
		// which avoids duplicates across scene loads.
		if(!GameObject.FindGameObjectWithTag("BackGround")){		//产生背景
			Instantiate( m_BackGround, new Vector3(0, 0, 200), Quaternion.identity );
		}
		
		if(!GameObject.FindGameObjectWithTag("GameBGAudio")){		//产生背景音乐
			GameObject BGACopy=(GameObject)Instantiate( m_GameBGAudio, new Vector3(0, 0, 0), Quaternion.identity );
			if(Globe.Game_Sate != GameEnum.GAME_STATE_PLAY_START){
				BGACopy.GetComponent<AudioSource>().clip = 	m_GameBGStartAudio;
				BGACopy.GetComponent<AudioSource>().Play();
			}else{
				BGACopy.GetComponent<AudioSource>().clip = 	m_GameBGPlayAudio;
				BGACopy.GetComponent<AudioSource>().Play();
			}
		}
		
		// The spawner references are needed by Scoring, so they are looked up only in the play
		// scene. New players do not start scoring here.
		if(Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_START){
			m_CreateAsteroid = GameObject.FindGameObjectWithTag("CreateAsteroid").GetComponent<CreateAsteroid>(); 		//一次产生陨石			
			m_BothCreateAsteroidL = GameObject.FindGameObjectWithTag("BothCreateAsteroidL").GetComponent<CreateAsteroid>(); 
			m_BothCreateAsteroidR = GameObject.FindGameObjectWithTag("BothCreateAsteroidR").GetComponent<CreateAsteroid>(); 
		
			if(Globe.Game_Scoring_Speed > 0 && Globe.Game_Is_New_Player != 1 ){
				OpenScoring();
			}
		}
		
		if(Globe.Game_Is_New_Player == 1){
			gameObject.GetComponent<NGUIEvent>().OpenNoviceGuide();
		}
		
		// The listener is registered by method name, so renaming UserExternalCall breaks the
		// callback.
		AnySDKUser.getInstance().setListener(this, "UserExternalCall");
	}

	// Use this for initialization
	void Start () {
	}
	
	
	void Update(){
		if(m_LoadIconRotate){
			// Turns the loading icon -90*2 = -180 degrees per second around the world Z axis while
			// loading.
			m_LoadIcon.transform.Rotate(0, 0, -90*Time.deltaTime*2, Space.World);
		}
	}
	
	/// <summary>
	/// InvokeRepeating fixes its interval when called, so a change of Globe.Game_Scoring_Speed
	/// takes effect only after CloseScoring and OpenScoring run again.
	/// </summary>
	public void OpenScoring(){
		InvokeRepeating("Scoring",Globe.Game_Scoring_Speed, Globe.Game_Scoring_Speed);
		GameObject.FindGameObjectWithTag("EventObj").GetComponent<NGUIEvent>().OpenRecordSlider();
	}
	
	private void CloseScoring(){
		CancelInvoke("Scoring");
		GameObject.FindGameObjectWithTag("EventObj").GetComponent<NGUIEvent>().CloseRecordSlider();
	}
	
	/// <summary>
	/// One scoring tick. It returns early in any state other than play, which includes the delay
	/// after a revive. Game_Score carries the Game_Crypt offset, so "Game_Score &gt; 100 + Crypt"
	/// means the shown score is above 100.
	/// </summary>
	private void Scoring(){
		if(Globe.Game_Sate != GameEnum.GAME_STATE_PLAY_START){
			return;
		}
		Globe.Game_Score_Show++;
		Globe.Game_Score++;
		
		if(Globe.Game_Score > 100+Globe.Game_Crypt){
			m_CreateFollowAsteroidScore++;
			if(m_CreateFollowAsteroidScore == Globe.Game_Asteroid_Follow_Score_Limit){
				GameObject.FindGameObjectWithTag("CreateAsteroid").GetComponent<CreateAsteroid>().m_CreateFollowAsteroid = true;
				m_CreateFollowAsteroidScore = 0;
			}
		}
		
		m_ScoreLabel.text = Globe.Game_Score_Show.ToString();
		
		// Each difficulty threshold works the same way. When the shown score reaches the limit,
		// all three spawners step up and the limit moves forward by the server step. For example,
		// with a step of 50, the spawners step up at 50, then 100, then 150.
		if(Globe.Game_Score_Show >= Globe.Game_Add_Asteroid_Count_Score_Litmit){
			m_CreateAsteroid.AddCreateAsteroidCount();
			m_BothCreateAsteroidL.AddCreateAsteroidCount();
			m_BothCreateAsteroidR.AddCreateAsteroidCount();
			Globe.Game_Add_Asteroid_Count_Score_Litmit += Globe.Game_Param_Server.m_addAsteroidCountSL;
		}
		
		if(Globe.Game_Score_Show >= Globe.Game_Add_Asteroid_Speed_Score_Litmit){
			m_CreateAsteroid.AddCreateAsteroidSpeed();
			m_BothCreateAsteroidL.AddCreateAsteroidSpeed();
			m_BothCreateAsteroidR.AddCreateAsteroidSpeed();
			Globe.Game_Add_Asteroid_Speed_Score_Litmit += Globe.Game_Param_Server.m_addAsteroidSpeedSL;
		}
		
		if(Globe.Game_Score_Show >= Globe.Game_Add_Asteroid_Move_Score_Litmit){
			m_CreateAsteroid.AddAsteroidMoveSpeed();
			m_BothCreateAsteroidL.AddAsteroidMoveSpeed();
			m_BothCreateAsteroidR.AddAsteroidMoveSpeed();
			Globe.Game_Add_Asteroid_Move_Score_Litmit += Globe.Game_Param_Server.m_addAsteroidMoveSL;
		}
		
		// Shortens the tick interval by 0.01 s and restarts the repeat so the new interval
		// applies. The guard checks the value before subtracting, so 0.15 still drops to 0.14 and
		// then stops.
		if(Globe.Game_Score_Show >= Globe.Game_Add_Scoring_Speed_Score_Limit && Globe.Game_Scoring_Speed >= 0.15f){
			Globe.Game_Scoring_Speed -= 0.01f;
			Globe.Game_Add_Scoring_Speed_Score_Limit += Globe.Game_Param_Server.m_addScoringSpeedSL;
			CloseScoring();
			OpenScoring();
		}
	}

	
	public void GameStart(){
		Globe.Game_Sate = GameEnum.GAME_STATE_PLAY_START;								// 游戏状态-游戏开始
		SetBtnActivat(true);
	}
	
	public void GamePause(){
		Globe.Game_Sate = GameEnum.GAME_STATE_PLAY_PAUSE;								// 游戏状态-暂停
		SetBtnActivat(false);
	}
	
	/// <summary>
	/// Starts the revive countdown at once with a 1-second period and opens the revive panel.
	/// Controls are disabled until the player revives or time runs out.
	/// </summary>
	public void GameWaitRecover(){
		Globe.Game_Sate = GameEnum.GAME_STATE_PLAY_RECOVER;								// 游戏状态- 等待玩家是否复活
		InvokeRepeating("RecoverCountDown",0,1);			//剩余复活时间倒计时
		GameObject.FindGameObjectWithTag("EventObj").GetComponent<NGUIEvent>().UpdateRecoverLabel();
		m_RecoverPanel.active = true;						//打开复活面板预制体
		m_PauseBtn.active = false;
		m_HelpBtn.active = false;
		SetBtnActivat(false);
	}
	
	/// <summary>
	/// Uses one revive, resets the countdown and skill counts, and restores armor to the value for
	/// the plane's current armor level. The state stays at revive until GameRecoverCountDown fires
	/// after the configured delay, so scoring stays suspended until then.
	/// </summary>
	public void GameRecover(){
		Globe.Game_Recover_Count--;
		Globe.Game_Recover_Count_Down_Time = Globe.Game_Param_Server.m_recoverCDTime;			//初始化复活倒计时
		
		Globe.Game_Skill_Count_Show = Globe.Game_Param_Server.m_skillCount;					// 初始化 玩家技能可用次数
		Globe.Game_Skill_Count = Globe.Game_Param_Server.m_skillCount + Globe.Game_Crypt;
		
		Globe.Game_Plane_Own_Armor = GetPlaneVData(Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_ARMOR, Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_ArmorLevel);
		GameObject.FindGameObjectWithTag("EventObj").GetComponent<NGUIEvent>().UpdateArmorSlider();
		
		GameObject.FindGameObjectWithTag("EventObj").GetComponent<NGUIEvent>().UpdateSkillCountLabel();
		
		m_RecoverPanel.active = false;									//隐藏复活面板预制体
		SetBtnActivat(true);
		
		InvokeRepeating("GameRecoverCountDown",Globe.Game_Recover_Count_Down_Time_Create_Asteroid,Globe.Game_Recover_Count_Down_Time_Create_Asteroid);
	}
	
	/// <summary>
	/// Runs once: it cancels its own repeat right after switching back to play and showing the
	/// pause and help buttons.
	/// </summary>
	void GameRecoverCountDown(){
		Globe.Game_Sate = GameEnum.GAME_STATE_PLAY_START;								// 游戏状态-游戏开始
		m_PauseBtn.active = true;
		m_HelpBtn.active = true;
		CancelInvoke("GameRecoverCountDown");
	}
	
	/// <summary>
	/// Resets skill uses and the revive timer for the next run. A new player always gets the again
	/// button. Otherwise, a shown score above the local best opens the record panel instead, and
	/// the panel's hint label is set only when the share count is 0.
	/// </summary>
	public void GameOver(){
		Globe.Game_Sate = GameEnum.GAME_STATE_PLAY_OVER;								// 游戏状态-结束
		SetBtnActivat(false);
		m_PauseBtn.active = false;							//隐藏暂停按钮预制体
		m_HelpBtn.active = false;
		
		Globe.Game_Skill_Count_Show = Globe.Game_Param_Server.m_skillCount;					// 初始化 玩家技能可用次数
		Globe.Game_Skill_Count = Globe.Game_Param_Server.m_skillCount + Globe.Game_Crypt;
		
		Globe.Game_Recover_Count_Down_Time = Globe.Game_Param_Server.m_recoverCDTime;			//初始化复活倒计时
		m_CreateFollowAsteroidScore = 0;
		
		if(Globe.Game_Is_New_Player == 1){			//新手直接显示重来
			m_AgainBtn.active = true;				//显示再来一局按钮预制体
		}else if(Globe.Game_Score-Globe.Game_Crypt > Globe.Game_Local_Top_Score ){		//此次玩家分数高于本地历史最高分
			
			GameObject.FindGameObjectWithTag("EventObj").GetComponent<NGUIEvent>().SetSubmitScoreNameLabel();
			
			m_RecordBreakPanel.active = true;			//打开刷新记录面板预制体
			if(Globe.Game_Share_Counts == 0){
				GameObject.FindGameObjectWithTag("EventObj").GetComponent<NGUIEvent>().m_SubmitScoreHintLabel.text = "首次分享微信或微信朋友圈，奖励300钻石";
			}
			
			m_AgainBtn.active = false;				//显示再来一局按钮预制体-隐藏
		}else{
			m_AgainBtn.active = true;				//显示再来一局按钮预制体
		}
	}
	
	/// <summary>
	/// Shows the value first, then decrements it. With a countdown of 5, the label shows 5, 4, 3,
	/// 2, 1, 0; on the sixth tick the value becomes -1 and the game ends on that same tick.
	/// </summary>
	void RecoverCountDown(){
		m_RecoverCountDownHintLabel.text = Globe.Game_Recover_Count_Down_Time.ToString();
		Globe.Game_Recover_Count_Down_Time--;
		if(Globe.Game_Recover_Count_Down_Time < 0){
			GameOver();											//倒计时结束，不复活	
			m_RecoverPanel.active = false;						//隐藏复活面板预制体
			Globe.Game_Recover_Count_Down_Time = Globe.Game_Param_Server.m_recoverCDTime;			//初始化复活倒计时
			CancelRecoverCountDown();
		}
		
	}
	
	public void CancelRecoverCountDown(){
		CancelInvoke("RecoverCountDown");
	}
	
	/// <summary>
	/// Restarts the countdown with a 0.5 s delay, unlike GameWaitRecover, which starts it at once.
	/// </summary>
	public void OpenRecoverCountDown(){
		InvokeRepeating("RecoverCountDown",0.5f,1);
	}
	
	/// <summary>
	/// Globe.JoyStickState selects the controls: 0 uses the move buttons, and any other value uses
	/// the joystick. The skill button is then forced off when the stored skill count is at or below
	/// Game_Crypt, meaning zero uses shown, even when _state is true.
	/// </summary>
	public void SetBtnActivat(bool _state){
		
		if(Globe.JoyStickState == 0){
			GameObject.FindGameObjectWithTag("LeftMoveButton").GetComponent<EasyButton>().isActivated = _state;					//位置左移按钮是否激活
			GameObject.FindGameObjectWithTag("RightMoveButton").GetComponent<EasyButton>().isActivated = _state;				//位置右移按钮是否激活
			GameObject.FindGameObjectWithTag("FluctuationMoveButton").GetComponent<EasyButton>().isActivated = _state;			//位置抖动按钮是否激活
			GameObject.FindGameObjectWithTag("SkillButton").GetComponent<UIButton>().isEnabled = _state;						//技能按钮是否激活
		}else{
			GameObject.FindGameObjectWithTag("JoyStick").GetComponent<EasyJoystick>().isActivated = _state;						//游戏界面中摇杆控制器是否激活
			GameObject.FindGameObjectWithTag("SkillButtonJ").GetComponent<UIButton>().isEnabled = _state;						//技能按钮是否激活
		}
		
		if(Globe.Game_Skill_Count <= Globe.Game_Crypt){		//技能次数为0
			if(Globe.JoyStickState == 0){
				GameObject.FindGameObjectWithTag("SkillButton").GetComponent<UIButton>().isEnabled = false;							//技能按钮是否激活
			}else{
				GameObject.FindGameObjectWithTag("SkillButtonJ").GetComponent<UIButton>().isEnabled = false;							//技能按钮是否激活
			}
		}
	}
	
	private void OnApplicationQuit(){		//程序关闭时触发
		DCAgent.onKillProcessOrExit();
	}
		
	/// <summary>
	/// Raises the loading counter once; OnLoadActionPointsDataArrived lowers it. UpdateLoadRankData
	/// raises it again and OnLoadRankDataArrived lowers it, so the panel closes only after both
	/// replies arrive. The icon is downloaded only when the file is missing, and the device
	/// identifier is stored for every later request.
	/// </summary>
	private void LoadDadats(){
		
		LoadCanNotDoAny(true);
		
		if (!File.Exists(Application.persistentDataPath+"/ICON/icon.png")){		//在Sd卡下创建文件，用于存储游戏中的图片
			Directory.CreateDirectory(Application.persistentDataPath+"/ICON/");
			BestHTTP.HTTPRequest request = new HTTPRequest(new Uri(Globe.Game_Server_Down_ICON), OnDownIconArrived);
			request.Send();
		}
		
		Globe.Game_Machine_ID = SystemInfo.deviceUniqueIdentifier;
		BestHTTP.HTTPRequest request1 = new BestHTTP.HTTPRequest(new Uri(Globe.Game_Server_Load_Upgrade_Data_Path), BestHTTP.HTTPMethods.Post, OnLoadUpgradeDataArrived);
		request1.Send();
		
		UpdateLoadRankData();			//连接数据库加载排行榜信息请求
		
		DCAgent.getInstance().initWithAppIdAndChannelId("YOUR_DCAGENT_APP_ID", "DANGLE");
		
		Globe.list_currentIndex = 0;
	}
	
	/// <summary>
	/// A null response is ignored, so no icon file is written.
	/// </summary>
	void OnDownIconArrived(HTTPRequest req, HTTPResponse resp){
		if(resp == null){
			return;
		}
		File.WriteAllBytes(Application.persistentDataPath+"/ICON/icon.png",resp.Data);		//把开发商图标先下载下来储存在手机里
	}
	
	/// <summary>
	/// Parses the '&amp;'-separated player record by position: 3 is the new-player flag, 4 the
	/// block flag, 5 diamonds, 6 energy and 12 the share count. From index 13, groups of 5 become
	/// PlaneData with ids from 1. The loop stops before the last two pieces, so a 25-piece reply
	/// yields 2 planes (x = 13 and 18).
	/// </summary>
	private void OnLoadArrived(HTTPRequest req, HTTPResponse resp) {
		string data = resp.DataAsText;									//从数据库获取字符串
		string[] strArray = data.Split('&');							//用分隔符将字符串分开，并存储在数组里
		
		//构建飞机数据容器List<PlaneData>
		int i = 1;
		for(int x=13; x<strArray.Length-2; x=x+5){			
			Globe.Game_Plane_Data_List.Add(new PlaneData(i,int.Parse(strArray[x]),int.Parse(strArray[x+1]),int.Parse(strArray[x+2]),int.Parse(strArray[x+3]),int.Parse(strArray[x+4])));
			i++;
		}
		
		if(int.Parse(strArray[3]) == 1){	//是否打开新手教程
			GameObject.FindGameObjectWithTag("EventObj").GetComponent<NGUIEvent>().OpenNoviceGuide();
			Globe.Game_Is_New_Player = 1;
		}
		
		Globe.Game_Diamond_Count_Show = int.Parse(strArray[5]);				//解析与实际和显示钻石数
		Globe.Game_Energy_Count_Show = int.Parse(strArray[6]);				//解析与实际和显示能量球数
		// With a zero Game_Crypt, the stored counts are set to -1 instead of being parsed.
		if(Globe.Game_Crypt != 0){
			Globe.Game_Diamond_Count = int.Parse(strArray[5])+Globe.Game_Crypt;				//解析与实际和显示钻石数
			Globe.Game_Energy_Count = int.Parse(strArray[6])+Globe.Game_Crypt;				//解析与实际和显示能量球数
		}else{
			Globe.Game_Diamond_Count = -1;				//解析与实际和显示钻石数
			Globe.Game_Energy_Count = -1;
		}

		Globe.Game_In_Black = int.Parse(strArray[4]);										//是否被封号
		// Calls IsBlackPlayer, which raises the loading counter without a matching decrement.
		if(Globe.Game_In_Black == 1){
			IsBlackPlayer();
		}
		
		Globe.Game_Share_Counts = int.Parse(strArray[12]);									//分享此次数

		GameObject.FindGameObjectWithTag("EventObj").GetComponent<NGUIEvent>().UpdateDiamondCountShow();
		GameObject.FindGameObjectWithTag("EventObj").GetComponent<NGUIEvent>().UpdateEnergyCountLabel();

		// Runs last, because AssignmentGameParam ends with InitGame, which needs the parameters
		// and the parsed data.
		AssignmentGameParam();
	}
	
	/// <summary>
	/// The first five '&amp;' pieces each hold one plane's upgrade table: text passed through
	/// ZipAndUnzipFile.jieya, then a JSON list of per-level objects. Piece 5 holds the game
	/// parameters. Both collections are cleared first, so a repeat load does not add the same keys
	/// twice.
	/// </summary>
	void OnLoadUpgradeDataArrived(HTTPRequest req, HTTPResponse resp) {
		
		string data = resp.DataAsText;									//从数据库获取字符串
		string[] strArray = data.Split('&');							//用分隔符将字符串分开，并存储在数组里
		
		float MaxArmor = 0;
		float MaxSpeed = 0;
		float MaxISkill = 0;
		float MaxPSkill = 0;
		
		string ISkill = string.Empty;								//初始化飞机的主动技能
		string PSkill = string.Empty;								//初始化飞机的被动技能
		string Name = string.Empty;									//初始化飞机名字
		string Author = string.Empty;								//初始化飞机作者
		
		Globe.Game_Upgrade_Plane_Data_Dic.Clear();					//再次加载时先清空，避免重复添加
		Globe.Game_Plane_Fixation_Data_List.Clear();
		
		//解析飞机强化值
		for(int i=0;i<5;i++){
			//解密强化值
			string UPD = ZipAndUnzipFile.jieya(strArray[i]);									//解密
			//将飞机升级属性从数据库中获取的json格式的数据转化为具体的升级列表
			List<object> UPDList =MiniJSON.Json.Deserialize(UPD) as List<object>;				//反序列化
			// One UpgradePlaneData per level, in JSON order. The getters later index this list
			// with level-1.
			List<UpgradePlaneData> tempList = new List<UpgradePlaneData>();

			for(int x=0; x<UPDList.Count; x++){
				Dictionary<string, object> TemmpUpgradeList = UPDList[x] as Dictionary<string, object>;
				
				int tempLevelV = int.Parse(TemmpUpgradeList["intLevel"].ToString());							//升级等级
				float tempArmorV = float.Parse(TemmpUpgradeList["intArmor"].ToString());						//装甲百分比增幅值
				int tempArmorCostV = int.Parse(TemmpUpgradeList["intArmorCost"].ToString());					//强化装甲所需能量球
				int tempArmorDiamondV = int.Parse(TemmpUpgradeList["intArmorDiamond"].ToString());				//强化装甲所需钻石
				
				float tempSpeedV = float.Parse(TemmpUpgradeList["decSpeed"].ToString());						//速度百分比增幅值
				int tempSpeedCostV = int.Parse(TemmpUpgradeList["intSpeedCost"].ToString());					//强化速度所需能量球
				int tempSpeedDiamondV = int.Parse(TemmpUpgradeList["intSpeedDiamond"].ToString());				//强化速度所需钻石

				float tempSkill_1_EffectV = float.Parse(TemmpUpgradeList["decSkill1"].ToString());				//主动技能效果值
				int tempSkill_1_CostV = int.Parse(TemmpUpgradeList["intSkill1Cost"].ToString());				//强化主动技能所需能量球
				int tempSkill_1_DiamondV = int.Parse(TemmpUpgradeList["intSkill1Diamond"].ToString());			//强化主动技能所需钻石

				float tempSkill_2_EffectV = float.Parse(TemmpUpgradeList["decSkill2"].ToString());				//被动技能效果值
				int tempSkill_2_CostV = int.Parse(TemmpUpgradeList["intSkill2Cost"].ToString());				//强化被动技能所需能量球
				int tempSkill_2_DiamondV = int.Parse(TemmpUpgradeList["intSkill2Diamond"].ToString());			//强化被动技能所需钻石
				
				tempList.Add(new UpgradePlaneData(tempLevelV, tempArmorV, tempArmorCostV, tempArmorDiamondV, tempSpeedV, tempSpeedCostV, tempSpeedDiamondV, tempSkill_1_EffectV, tempSkill_1_CostV, tempSkill_1_DiamondV, tempSkill_2_EffectV, tempSkill_2_CostV, tempSkill_2_DiamondV));
				
				// A speed or skill maximum is the value of the level just before the first level
				// whose next value is 0. For example, decSpeed values 0.05, 0.1, 0.15, 0 give
				// 0.15. The "== 0" check on each Max keeps the first match.
				if(x<UPDList.Count-1){
					Dictionary<string, object> TemmpUpgradeList1 = UPDList[x+1] as Dictionary<string, object>;
					if(float.Parse(TemmpUpgradeList1["decSpeed"].ToString()) == 0 && MaxSpeed == 0){		//获得最高时的强化速度值
						MaxSpeed = tempSpeedV;
					}
	
					if(float.Parse(TemmpUpgradeList1["decSkill1"].ToString()) == 0 && MaxISkill == 0){		//获得最高时的主动技能值
						MaxISkill = tempSkill_1_EffectV;
					}
	
					if(float.Parse(TemmpUpgradeList1["decSkill2"].ToString()) == 0 && MaxPSkill == 0){		//获得最高时的被动技能值
						MaxPSkill = tempSkill_2_EffectV;
					}
				}
					
				// The armor maximum is simply the last level's armor value.
				if(x == UPDList.Count-1 && MaxArmor == 0){		//获得最高时的强化装甲值
					MaxArmor = tempArmorV;
				}
			}
			
			// Sets the display name, author and skill names for plane index i, which runs 0 to 4.
			switch(i){
				case 0:												//设置初始化飞机的被动技能
					Name = "希望号";
					Author = "克里斯";
					ISkill = "护盾";
					PSkill = "厚甲";
					break;
				case 1:												//设置初始化飞机的被动技能
					Name = "银河号";
					Author = "巴克利";
					ISkill = "量子炮";
					PSkill = "吸收";
					break;
				case 2:												//设置初始化飞机的被动技能
					Name = "幻影号";
					Author = "雪莉";
					ISkill = "瞬移";
					PSkill = "急速";
					break;
				case 3:												//设置初始化飞机的被动技能
					Name = "时空号";
					Author = "莉莉丝";
					ISkill = "时空扭曲";
					PSkill = "隐形";
					break;
				case 4:												//设置初始化飞机的被动技能
					Name = "凤凰号";
					Author = "维多利亚";
					ISkill = "黑洞";
					PSkill = "修复";
					break;
			}

			// Fixed data uses 1-based ids (i+1), while the upgrade dictionary is keyed 0 to 4.
			Globe.Game_Plane_Fixation_Data_List.Add(new PlaneFixationData(i+1,Name,Author,MaxArmor,MaxSpeed,MaxISkill,MaxPSkill,ISkill,PSkill));
			
			// Reset so the next plane's maxima start from 0 again.
			MaxArmor = 0;				//清空
			MaxSpeed = 0;				//清空
			MaxISkill = 0;				//清空
			MaxPSkill = 0;				//清空
			
			Globe.Game_Upgrade_Plane_Data_Dic.Add(i, tempList);
		}

		//解密游戏参数
		string GPD = ZipAndUnzipFile.jieya(strArray[5]);									//解密
		//将游戏参数从数据库中获取的json格式的数据转化为具体的升级列表
		List<object> GPDList =MiniJSON.Json.Deserialize(GPD) as List<object>;				//反序列化
		// Only the first object of the parameter list is read. A missing key throws on lookup.
		Dictionary<string, object> PDList = GPDList[0] as Dictionary<string, object>;
		
		int crypt = int.Parse(PDList["crypt"].ToString());														//加密冲量
		float scoringSpeed = float.Parse(PDList["scoringSpeed"].ToString());									//计分速度
		int addScoringSpeedSL = int.Parse(PDList["addScoringSpeedSL"].ToString());								//增加计分速度 分数条件
		int addAsteroidCountSL = int.Parse(PDList["addAsteroidCountSL"].ToString());							//增加陨石产生数量 分数条件
		int addAsteroidSpeedSL = int.Parse(PDList["addAsteroidSpeedSL"].ToString());							//增加陨石产生速度 分数条件
		int addAsteroidMoveSL = int.Parse(PDList["addAsteroidMoveSL"].ToString());								//增加陨石移动速度 分数条件
		float asteroidASunderArmor = float.Parse(PDList["asteroidASunderArmor"].ToString());						//A级陨石降低飞船装甲值
		float asteroidBSunderArmor = float.Parse(PDList["asteroidBSunderArmor"].ToString());						//B级陨石降低飞船装甲值
		float asteroidCSunderArmor = float.Parse(PDList["asteroidCSunderArmor"].ToString());						//C级陨石降低飞船装甲值
		float createEnergyMinSpeedSL = float.Parse(PDList["createEnergyMinSpeedSL"].ToString());				//能量球产生最低速度分数界限
		float createEnergyMaxSpeedSL = float.Parse(PDList["createEnergyMaxSpeedSL"].ToString());				//能量球产生最高速度分数界限
		int createEnergyMinCount = int.Parse(PDList["createEnergyMinCount"].ToString());						//能量球产生数量下限
		int createEnergyMaxCount = int.Parse(PDList["createEnergyMaxCount"].ToString());						//能量球产生数量上限
		float collisionAsteroid = float.Parse(PDList["collisionAsteroid"].ToString());							//碰撞陨石降低飞船装甲值
		float collisionEnergy = float.Parse(PDList["collisionEnergy"].ToString());								//碰撞吸收能量球的增加飞船装甲值
		float skillDSlowDownSpeed = float.Parse(PDList["skillDSlowDownSpeed"].ToString());						//D飞船主动技能时空扭曲-陨石速度下降百分比
		int skillDCloakTime = int.Parse(PDList["skillDCloakTime"].ToString());									//隐形持续时间（秒）
		float skillEBlackHoleDistance = float.Parse(PDList["skillEBlackHoleDistance"].ToString());				//E飞船主动技能黑洞-吸引半径
		float skillESelfHealTime = float.Parse(PDList["skillESelfHealTime"].ToString());						//修复每次间隔时间
		int skillCount = int.Parse(PDList["skillCount"].ToString());											//玩家技能可用次数
		int recoverCount = int.Parse(PDList["recoverCount"].ToString());										//复活次数
		float recoverCDCreateAsteroid = float.Parse(PDList["recoverCDCreateAsteroid"].ToString());				//复活调速倒计时-陨石产生速度-减速比
		int recoverCDTime = int.Parse(PDList["recoverCDTime"].ToString());										//复活倒计时（秒）
		int asteroidFollowSL = int.Parse(PDList["asteroidFollowSL"].ToString());								//设置追击陨石产生条件
		
		Globe.Game_Param_Server = new GameParam(crypt, scoringSpeed, addScoringSpeedSL, addAsteroidCountSL, addAsteroidSpeedSL, addAsteroidMoveSL,
												asteroidASunderArmor, asteroidBSunderArmor, asteroidCSunderArmor, createEnergyMinSpeedSL,
												createEnergyMaxSpeedSL, createEnergyMinCount, createEnergyMaxCount, collisionAsteroid, collisionEnergy,
												skillDSlowDownSpeed, skillDCloakTime, skillEBlackHoleDistance, skillESelfHealTime, skillCount, recoverCount,
												recoverCDCreateAsteroid, recoverCDTime, asteroidFollowSL);
		
		// Game_Crypt is set here. Every later addition of the offset depends on it, which is why
		// the two requests below are sent only after this line.
		Globe.Game_Crypt = Globe.Game_Param_Server.m_crypt;
		
		// Adds the offset to action points that do not carry it yet, judged by the value being
		// below Crypt-1.
		if(Globe.Game_Action_Points < Globe.Game_Crypt-1){
			Globe.Game_Action_Points += Globe.Game_Crypt;
		}
		
		
		BestHTTP.HTTPRequest request = new HTTPRequest(new Uri(Globe.Game_Server_Load_All_Data_Path), BestHTTP.HTTPMethods.Post, OnLoadArrived);
		request.AddField("MachineID",Globe.Game_Machine_ID);		// set a field value to this request
		request.Send();												//do the request
		
		UpdateActionPointsData();		//请求服务器体力数据
	}
	
	/// <summary>
	/// A null response keeps the previous ranking and still lowers the loading counter. Pieces are
	/// read from the second-to-last down to the first, which reverses the server order and skips
	/// the piece after the final '&amp;'. In each comma-split entry, fields 0 and 1 are parsed as
	/// ints and field 2 is passed as a string.
	/// </summary>
	private void OnLoadRankDataArrived(HTTPRequest req, HTTPResponse resp) {
		
		if(resp == null){												//请求失败，保留原排行榜
			LoadCanNotDoAny(false);
			return;
		}
		
		Globe.Game_Rank_Data.Clear();
		
		string data = resp.DataAsText;									//从数据库获取字符串		
		string[] strArray = data.Split('&');							//用分隔符将字符串分开，并存储在数组里
		for(int i = strArray.Length-2; i >= 0 ; i--){
			string[] str = strArray[i].Split(',');
			Globe.Game_Rank_Data.Add(new RankData(int.Parse(str[0]),str[2],int.Parse(str[1]),int.Parse(str[3]),0,1));
		}

		m_RankScript.InitRank();										//排行榜数据准备完毕
		
		LoadCanNotDoAny(false);
	}
	
	/// <summary>
	/// _type is 1-based, matching the ids in the fixed plane data. An empty string is returned
	/// before upgrade data has loaded.
	/// </summary>
	public string JudgePlaneType(int _type){
		
		if(Globe.Game_Plane_Fixation_Data_List.Count == 0){
			return string.Empty;
		}
		
		return Globe.Game_Plane_Fixation_Data_List[_type-1].m_Name;
	}
	
	/// <summary>
	/// Defaults to white for any value that matches no plane constant.
	/// </summary>
	public Color GetPlaneTypeLabelColor(int _Param){
		Color color = new Color(1,1,1);
		switch(_Param){
			case GameEnum.PLANE_A:
				color = new Color(70/255f, 140/255f, 1);
				break;
			case GameEnum.PLANE_B:
				color = new Color(0/255f, 190/255f, 90/255f);
				break;			
			case GameEnum.PLANE_C:
				color = new Color(211/255f, 141/255f, 1);
				break;			
			case GameEnum.PLANE_D:
				color = new Color(1, 1, 1);
				break;			
			case GameEnum.PLANE_E:
				color = new Color(250/255f, 40/255f, 80/255f);
				break;
		}
		
		return color;
	}
	
	/// <summary>
	/// Piece 0 holds the points. Pieces 1 to 5 hold month, day, hour, minute and second; the year
	/// is fixed in the code.
	/// </summary>
	private void OnLoadActionPointsDataArrived(HTTPRequest req, HTTPResponse resp) {
		
		string data = resp.DataAsText;									//从数据库获取字符串
		string[] strArray = data.Split('&');							//用分隔符将字符串分开，并存储在数组里
		
		Globe.Game_Action_Points_Show = int.Parse(strArray[0]);
		Globe.Game_Action_Points = int.Parse(strArray[0])+Globe.Game_Crypt;
		Globe.Game_Action_Points_Server_Time = new DateTime(2015, int.Parse(strArray[1]), int.Parse(strArray[2]), int.Parse(strArray[3]), int.Parse(strArray[4]), int.Parse(strArray[5])); 	//用数据解析出时间
		
		if(Globe.Game_Action_Points-Globe.Game_Crypt >= 10){						//如果体力大于10
			m_ChoosePlane.UpdateActionPoints();
		}else{
			InitActionPointsTime();
		}
		
		LoadCanNotDoAny(false);
	}
	
	/// <summary>
	/// Regenerates action points, capped at 10 shown. A different month, or a later day, refills to
	/// 10. On the same day, each whole 600 s since the server time adds one point, and the server
	/// time advances only by whole 600 s chunks so the remainder carries over. For example, from
	/// 10:00:00 to 10:25:30, time is 1530, 2 points are added, and the server time moves to
	/// 10:20:00.
	/// </summary>
	private void InitActionPointsTime(){
		DateTime ClientTime = DateTime.Now;		//获取客户端时间
		
		//若果跨月或跨日，则体力值归满
		if(ClientTime.Month != Globe.Game_Action_Points_Server_Time.Month || ClientTime.Day > Globe.Game_Action_Points_Server_Time.Day){		//时间大于服务器端的时间，则更新数据库数据（在体力条件恢复体力情况下）
			Globe.Game_Action_Points_Show = 10;
			Globe.Game_Action_Points = 10 + Globe.Game_Crypt;
		}
		
		int time= 0;
		if(ClientTime.Month == Globe.Game_Action_Points_Server_Time.Month && ClientTime.Day == Globe.Game_Action_Points_Server_Time.Day){		//如果相等则根据时间计算体力
			time = (ClientTime.Hour - Globe.Game_Action_Points_Server_Time.Hour)*60*60 + (ClientTime.Minute - Globe.Game_Action_Points_Server_Time.Minute)*60 + (ClientTime.Second - Globe.Game_Action_Points_Server_Time.Second);	//计算差值（用秒计算）				
			// If the added points would go past the cap, the value is set to exactly 10 without
			// advancing the server time.
			if(Globe.Game_Action_Points+time/600 <=10 + Globe.Game_Crypt){				//如果时间结余大于10分钟则增加体力
				Globe.Game_Action_Points += time/600;
				Globe.Game_Action_Points_Show += time/600;
				Globe.Game_Action_Points_Server_Time = Globe.Game_Action_Points_Server_Time.AddSeconds(time/600*600);
			}else{
				Globe.Game_Action_Points_Show = 10;
				Globe.Game_Action_Points = 10 + Globe.Game_Crypt;
			}
		}		
		
		if(Globe.Game_Action_Points != Globe.Game_Crypt+10){			//如果体力不满10点，则开始恢复倒计时
			//体力剩余时间
			int time1 = ((10-(Globe.Game_Action_Points -Globe.Game_Crypt))*10*60 - time%600)%600;			//计算系统离散间隔时间
			
			m_ChoosePlane.OpenRecoverActionPoints(time1);					//打开恢复体力计时关卡脚本
		}
		
		m_ChoosePlane.UpdateActionPoints();								//更新体力
	}
	
	
	/// <summary>
	/// Raising always increments the counter and shows the panel. Lowering hides it only once the
	/// count reaches zero or below. With no panel assigned, the counter is not touched at all.
	/// </summary>
	public void LoadCanNotDoAny(bool _state){
		
		if(m_LoadPanel == null){
			return ;
		}
		
		if(_state){
			m_LoadCount++;
			m_LoadPanel.active = _state;				//贯彻前先把加载指示器预制体数量增1，墙面的指示器预制体做过处理，在游戏开始时会跳过加载。
			m_LoadIconRotate = _state;					//加载图片的旋转动作解除旋转指示
		}else{
			m_LoadCount--;
			if(m_LoadCount <= 0){
				m_LoadPanel.active = _state;				//加载指示器预制体数量为0时关闭加载指示器
				m_LoadIconRotate = _state;					//加载图片的旋转动作解除旋转指示
			}
		}
	}
	
	/// <summary>
	/// Each call raises the loading counter; OnLoadRankDataArrived lowers it on both success and
	/// failure.
	/// </summary>
	public void UpdateLoadRankData(){
		
		LoadCanNotDoAny(true);
		
		//让服务器发送排行榜信息
		BestHTTP.HTTPRequest request1 = new HTTPRequest(new Uri(Globe.Game_Server_Load_Score_Data_Path), BestHTTP.HTTPMethods.Post, OnLoadRankDataArrived);
		request1.AddField("MachineID",Globe.Game_Machine_ID);		// set a field value to this request
		request1.Send();												//do the request
	}
	
	/// <summary>
	/// Does not touch the loading counter, but its handler lowers it. LoadDadats raises it once for
	/// this request.
	/// </summary>
	public void UpdateActionPointsData(){
		
		//让服务器发送省体力的时间信息
		BestHTTP.HTTPRequest request2 = new HTTPRequest(new Uri(Globe.Game_Server_Load_Action_Data_Path), BestHTTP.HTTPMethods.Post, OnLoadActionPointsDataArrived);
		request2.AddField("MachineID",Globe.Game_Machine_ID);		// set a field value to this request
		request2.Send();
	}
	
	
	/// <summary>
	/// Copies server parameters into the Globe fields that gameplay scripts read, then resets the
	/// per-run values.
	/// </summary>
	private void AssignmentGameParam(){			
			
		Globe.Game_Asteroid_A_Sunder_Armor = Globe.Game_Param_Server.m_asteroidASunderArmor;											//A级陨石降低飞船装甲值
		Globe.Game_Asteroid_B_Sunder_Armor = Globe.Game_Param_Server.m_asteroidBSunderArmor;											//B级陨石降低飞船装甲值
		Globe.Game_Asteroid_C_Sunder_Armor = Globe.Game_Param_Server.m_asteroidCSunderArmor;											//C级陨石降低飞船装甲值
		Globe.Game_Min_Score_Create_Energy_Speed = Globe.Game_Param_Server.m_createEnergyMinSpeedSL;									//能量球产生最低速度分数界限
		Globe.Game_Max_Score_Create_Energy_Speed = Globe.Game_Param_Server.m_createEnergyMaxSpeedSL;									//能量球产生最高速度分数界限
		Globe.Game_Min_Score_Create_Energy_Count = Globe.Game_Param_Server.m_createEnergyMinCount;									//能量球产生数量下限
		Globe.Game_Max_Score_Create_Energy_Count = Globe.Game_Param_Server.m_createEnergyMaxCount;									//能量球产生数量上限
		Globe.Game_Collision_Asteroid = Globe.Game_Param_Server.m_collisionAsteroid;												//碰撞陨石降低飞船装甲值
		Globe.Game_Collision_Energy = Globe.Game_Param_Server.m_collisionEnergy;														//碰撞吸收能量球的增加飞船装甲值
		Globe.Game_Asteroid_Slow_Down_Speed = Globe.Game_Param_Server.m_skillDSlowDownSpeed;											//D飞船主动技能时空扭曲-陨石速度下降百分比
		Globe.Game_Plane_D_Cloak_Time = Globe.Game_Param_Server.m_skillDCloakTime;														//隐形持续时间（秒）
		Globe.Game_Black_Hole_Distance = Globe.Game_Param_Server.m_skillEBlackHoleDistance;												//E飞船主动技能黑洞-吸引半径
		Globe.Game_Plane_E_Self_Heal_Time = Globe.Game_Param_Server.m_skillESelfHealTime;												//修复每次间隔时间
		Globe.Game_Asteroid_Follow_Score_Limit = Globe.Game_Param_Server.m_asteroidFollowSL;
		
		InitGame();
	}
	
	/// <summary>
	/// Resets per-run values from Game_Param_Server. The score starts at Game_Crypt, so the shown
	/// score is 0. Local prefs come from XML entry 1; the saved plane index is applied only in the
	/// start state, so a running game keeps the current choice.
	/// </summary>
	private void InitGame(){
		Globe.Game_Score = Globe.Game_Crypt;																//玩家分数
		Globe.Game_Score_Show = 0;
		Globe.Game_Add_Asteroid_Count_Score_Litmit = Globe.Game_Param_Server.m_addAsteroidCountSL;		// 增加陨石产生数量 分数条件
		Globe.Game_Add_Asteroid_Speed_Score_Litmit = Globe.Game_Param_Server.m_addAsteroidSpeedSL;			// 增加陨石产生速度 分数条件
		Globe.Game_Add_Asteroid_Move_Score_Litmit = Globe.Game_Param_Server.m_addAsteroidMoveSL;			// 增加陨石移动速度 分数条件
		
		Globe.Game_Scoring_Speed = Globe.Game_Param_Server.m_scoringSpeed;									// 计分速度
		Globe.Game_Add_Scoring_Speed_Score_Limit  = Globe.Game_Param_Server.m_addScoringSpeedSL;			// 增加计分速度 分数条件
		
		Globe.Game_Skill_Count_Show = Globe.Game_Param_Server.m_skillCount;									// 初始化 玩家技能可用次数
		Globe.Game_Skill_Count = Globe.Game_Param_Server.m_skillCount + Globe.Game_Crypt;
		
		Globe.Game_Recover_Count = Globe.Game_Param_Server.m_recoverCount;									// 初始化 玩家当前玩局可以复活次数
		
		Globe.Game_Recover_Count_Down_Time_Create_Asteroid = Globe.Game_Param_Server.m_recoverCDCreateAsteroid;						//复活调速倒计时 陨石产生速度 减速比
		Globe.Game_Recover_Count_Down_Time = Globe.Game_Param_Server.m_recoverCDTime;						//初始化复活倒计时
		
		XMLScript.getInstance().LoadXML();		//重新读取XML文档
		
		Globe.Game_Local_Top_Score = XMLScript.getInstance().m_RankDataDic[1].m_ScoreV;		//初始化数据（每次打开游戏从程序内的XMLScript.cs内获取玩家预存数据）
		Globe.Game_Local_Top_Score_Name = XMLScript.getInstance().m_RankDataDic[1].m_NameV;	//初始化数据（每次打开游戏从程序内的XMLScript.cs内获取玩家预存数据）
		
		
		if(Globe.Game_Sate == GameEnum.GAME_STATE_START){
			Globe.list_currentIndex = XMLScript.getInstance().m_RankDataDic[1].m_UserPType;									//从本机XML中获取预购飞机类型编号
		}
		
		Globe.Game_Aduio_Volume = XMLScript.getInstance().m_RankDataDic[1].m_UserAudioV;	//从本机XML中获取上次游戏关闭时的声音大小
		GameObject.FindGameObjectWithTag("EventObj").GetComponent<NGUIEvent>().AdjustAudio(Globe.Game_Aduio_Volume);
		Globe.JoyStickState = XMLScript.getInstance().m_RankDataDic[1].m_UserControl;
	}
	
	/// <summary>
	/// Finds the upgrade list whose key equals _PlaneID and reads entry _Level-1, so levels are
	/// 1-based and level 0 is out of range. It returns 0 when the id is outside 0..Count-1 or the
	/// type matches no case.
	/// </summary>
	public float GetPlaneVData(int _PlaneID, int _Type, int _Level){
		
		for(int i=0; i<Globe.Game_Upgrade_Plane_Data_Dic.Count; i++){
			if(i == _PlaneID){
				List<UpgradePlaneData> tempList = Globe.Game_Upgrade_Plane_Data_Dic[i];
				switch(_Type){
					case GameEnum.PLANE_DATA_TYPE_ARMOR:
						return tempList[_Level-1].m_ArmorV;
					case GameEnum.PLANE_DATA_TYPE_SPEED:
						return tempList[_Level-1].m_SpeedV;
					case GameEnum.PLANE_DATA_TYPE_ISKILL:
						return tempList[_Level-1].m_ISkillEffect;
					case GameEnum.PLANE_DATA_TYPE_PSKILL:
						return tempList[_Level-1].m_PSkillEffect;
				}
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Same lookup as GetPlaneVData, but it returns the matching m_UG...NE field.
	/// </summary>
	public int GetPlaneUGNE(int _PlaneID, int _Type, int _Level){
		
		for(int i=0; i<Globe.Game_Upgrade_Plane_Data_Dic.Count; i++){
			if(i == _PlaneID){
				List<UpgradePlaneData> tempList = Globe.Game_Upgrade_Plane_Data_Dic[i];
				switch(_Type){
					case GameEnum.PLANE_DATA_TYPE_ARMOR:
						return tempList[_Level-1].m_UGArmorNE;
					case GameEnum.PLANE_DATA_TYPE_SPEED:
						return tempList[_Level-1].m_UGSpeedNE;
					case GameEnum.PLANE_DATA_TYPE_ISKILL:
						return tempList[_Level-1].m_UGISkillNE;
					case GameEnum.PLANE_DATA_TYPE_PSKILL:
						return tempList[_Level-1].m_UGPSkillNE;
				}
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Same lookup as GetPlaneVData, but it returns the matching m_UG...ND field.
	/// </summary>
	public int GetPlaneUGND(int _PlaneID, int _Type, int _Level){
		
		for(int i=0; i<Globe.Game_Upgrade_Plane_Data_Dic.Count; i++){
			if(i == _PlaneID){
				List<UpgradePlaneData> tempList = Globe.Game_Upgrade_Plane_Data_Dic[i];
				switch(_Type){
					case GameEnum.PLANE_DATA_TYPE_ARMOR:
						return tempList[_Level-1].m_UGArmorND;
					case GameEnum.PLANE_DATA_TYPE_SPEED:
						return tempList[_Level-1].m_UGSpeedND;
					case GameEnum.PLANE_DATA_TYPE_ISKILL:
						return tempList[_Level-1].m_UGISkillND;
					case GameEnum.PLANE_DATA_TYPE_PSKILL:
						return tempList[_Level-1].m_UGPSkillND;
				}
			}
		}
		return 0;
	}	
	
	/// <summary>
	/// _Type 1 selects the active skill; any other value selects the passive one. The switch uses
	/// list_currentIndex+1 because the plane constants are compared 1-based. Percentages are
	/// tempLevel*100 formatted with "G7", so 0.15f, which gives 15.0000002 after float
	/// multiplication, prints as "15".
	/// </summary>
	public string GetSkillDes(int _Type){
		
		string tempStr = string.Empty;
		float tempLevel = 0;
		if(_Type == 1){
			tempLevel = GetPlaneVData(Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_ISKILL, Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_ISkillLevel);
		}else{
			tempLevel = GetPlaneVData(Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_PSKILL, Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_PSkillLevel);
		}
		
		switch(Globe.list_currentIndex+1){
			case GameEnum.PLANE_A:
				if(_Type == 1){			//主动技能
					tempStr = "护盾：可产生持续"+(tempLevel)+"秒的护盾";
				}else{					//被动技能
					tempStr = "厚甲：永久提高自己的装甲值"+(tempLevel*100).ToString("G7")+"%";
				}
				break;
			case GameEnum.PLANE_B:
				if(_Type == 1){			//主动技能
					tempStr = "量子炮：向正前方释放能量强大的量子炮，毁灭一切，持续"+(tempLevel)+"秒";
				}else{					//被动技能
					tempStr = "吸收：吸收的能量增加"+(tempLevel*100).ToString("G7")+"%";
				}
				break;
			case GameEnum.PLANE_C:
				if(_Type == 1){			//主动技能
					tempStr = "瞬移：瞬间移动到一个绝对安全的区域，持续"+(tempLevel)+"秒";
				}else{					//被动技能
					tempStr = "急速：永久提高自己的速度"+(tempLevel*100).ToString("G7")+"%";
				}
				break;
			case GameEnum.PLANE_D:
				if(_Type == 1){			//主动技能
					tempStr = "时空扭曲：陨石速度骤降至50%，持续"+(tempLevel)+"秒";
				}else{					//被动技能
					int time = Globe.Game_Plane_D_Cloak_Time;
					tempStr = "隐形：每隔"+(time)+"秒飞船境进入隐形形态，持续"+(tempLevel)+"秒，持续循环";
				}
				break;
			case GameEnum.PLANE_E:
				if(_Type == 1){			//主动技能
					tempStr = "黑洞：机体两侧产生小型黑洞，所有陨石被吸入黑洞，持续"+(tempLevel)+"秒";
				}else{					//被动技能
					int time = (int)(Globe.Game_Plane_E_Self_Heal_Time);
					tempStr = "修复：持续不断地自我修复，每"+(time)+"秒修复"+(tempLevel)+"点护甲";
				}
				break;
		}
		return tempStr;
	}
	
	//更新玩家信息数据
	public void RequestActionPointsServer(){
		
		// Raises the loading counter; OnChangeActionPointsArrived lowers it and starts the game.
		LoadCanNotDoAny(true);
		
		string KeyValue = "actionpoints*actionpointstime";		//键名
		DateTime dt = DateTime.Now;								//获取当前时间
		string TimeStr = dt.Year.ToString()+"-"+dt.Month.ToString()+"-"+dt.Day.ToString()+" "+
						 dt.Hour.ToString()+":"+dt.Minute.ToString()+":"+dt.Second.ToString();
		
		// Key and value are both '*'-joined pairs. The value sends the points without the
		// Game_Crypt offset, plus the local time as "Y-M-D H:M:S" with no zero padding.
		string Str = (Globe.Game_Action_Points - Globe.Game_Crypt).ToString() + "*" + TimeStr;		//键值					
		
		
		BestHTTP.HTTPRequest request = new HTTPRequest(new Uri(Globe.Game_Server_Change_Data_Path), BestHTTP.HTTPMethods.Post, OnChangeActionPointsArrived);
		request.AddField("MachineID",Globe.Game_Machine_ID);		// set a field value to this request
		request.AddField("ChangeKey",KeyValue);		
		request.AddField("ChangeValue",Str);
		request.Send();												//do the request
	
		// Local prefs are saved as soon as the request is sent, without waiting for the reply.
		XMLScript.getInstance().SetRankData(Globe.Game_Local_Top_Score, Globe.Game_Local_Top_Score_Name, Globe.list_currentIndex, Globe.JoyStickState, Globe.Game_Aduio_Volume);
	}
	
	/// <summary>
	/// Lowers the loading counter, records the start time and starts the game once the server
	/// replies.
	/// </summary>
	private void OnChangeActionPointsArrived(HTTPRequest req, HTTPResponse resp){
		LoadCanNotDoAny(false);
		Globe.Game_Start_Time = System.DateTime.Now;									//游戏开始时间（回传至友盟统计用）
		GameObject.FindGameObjectWithTag("EventObj").GetComponent<NGUIEvent>().StartGame();
	}
	
	/// <summary>
	/// Raises the loading counter with no matching decrement, so the loading panel stays open and
	/// keeps blocking input.
	/// </summary>
	private void IsBlackPlayer(){
		LoadCanNotDoAny(true);
	}
}
