using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class GlobalManager : SingletonMonoBehaviour<GlobalManager>
{
	private const int AppId = 0;
    public string		g_prevSceneName;

	private static int m_gameModelMode;
	private static SelectData m_selectData;

	
	//どろっぷ率の値
	public static int SMALL_NUMBER = 10000;
	
	//TGS用の分岐
	public static bool TGS_FLG = false;

	//使用中かどうか
	private bool m_callWaitSecFlg = false;
	
	//使用中かどうか
	private bool m_callMoveFlg = false;
	
	//オート操作モード
	private static bool m_autoMode = false;
	public bool AUTO_MODE
	{
		set{ m_autoMode = value; }
		get{ return m_autoMode; }
	}
	
	
	//開発モード
	private static bool m_toolMode = false;
	public bool TOOL_MODE
	{
		set{ m_toolMode = value; }
		get{ return m_toolMode; }
	}

	//ゲームモード
	public int g_gameModelMode
	{
		set{ m_gameModelMode = value; }
		get{ return m_gameModelMode; }
	}

	//選択データ
	public SelectData g_selectData
	{
		set{ m_selectData = value; }
		get{ return m_selectData; }
	}

	private static ConfigData m_configData;
	private static bool m_sRankLive;
	private static UserData m_userData;
	private static string m_userDataTimestamp;
	private static UserLiveProfileData[] m_userLiveProfileData;
	private static int m_idolID;
	
	// バンドル識別ID
	public static string BUNDLE_STR = "com.example.app";
	//サーバ
	private static string MainUrl = "https://cdn.app.example/";
	private static string AssetUrl = MainUrl + "IdolIncident/AssetBundles/Android/";
	public static int DEBUG_TYPE = 3;

	//ゲーム難易度指定
	public enum GAME_LEVEL
	{
		easy = 1,
		normal = 2,
		hard = 3,
		incident = 4,
		PV = 5,
		REPLAY = 6,
	}
	
	//リプレイタイプ
	public enum REPLAY_TYPE
	{
		ALLWAY = 0,			//通常
		WEEK = 1,			//軟弱覚醒時
	}

	//ラインモード
	public enum GAME_LINE_MODE
	{
		MODE1 = 0,			//通常
		MODE2 = 1,			//ミラグア
		MODE3 = 2,			//VSソロプレイ
		MAX = 3,
	}
	
	//ゲームモード
	public enum GAME_MODEL_MODE
	{
		NON = 0,
		MY_COORDINATE = 1,	//マイコーディネートまつり
		OSUSUME = 2,		//まず、おすすめ...
	}
	
	//ゲーム中のスキル効果
	private static int[] m_gameSkillMovement = null;
	
	//リプレイタイプ
	private static int m_ReplayType = 0;
	
	//ゲームスコア用
	private static int m_maxScore = 0;
	private static int m_nowScore = 0;
	private static int m_maxCombo = 0;
	private static int[] m_evaluate;
	private static int m_fullCombo = 0;

	private static int m_albumNum = 0;

	private static int m_liveStorySelectMode = 0;
	
	private static int m_liveStorySelectObjectNumber = 0;

	//アルバム番号のインデックス
	private static int m_liveStorySelectAlbumIndex = 0;
	
	private static int m_liveStorySelectAlbumNumber = 0;
	
	private static int m_liveStorySelectAlbumDifficulty = 0;

	private static int m_storySelectIdolIndex = 0;

	private static int m_storySelectOpenTermIndex = 0;

	private static bool m_storySelectOpenNewFlag = false;
	
	private static int m_gachaSelectTypeIndex = 0;
	
	//アセットファイルのID数
	public enum AssetFileMaxIDNumber
	{
		NORMAL = 1, //1つ
		TWO = 2,	//2つ
		THREE = 3,	//3つ
	}

	//ガチャゲーム
	public struct GachaRunData
	{
		public int greqGi;//ガチャ区分（ガチャ画面パラメータ）
		public int greqBt;//パネル・ポケット種類（ガチャ画面パラメータ　0 or 1）
		public int greqIt;//アイテム種別
		public int greqIi;//衣装ID
		public int greqIc;//アイテム数、ジュエル数、初期コイン数
		public int greqInu;//connectHelperで使用
		public long greqSop;//connectHelperで使用
	}
	
	//ゲームリザルト
	public struct ResultTopData
	{
		public int nowScoreNum;//今回のスコア
		public int maxCombo;//最大コンボ数
		public int perfectNum;//PERFECT回数
		public int goodNum;//GOOD回数
		public int badNum;//BAD回数
		public int missNum;//MISS回数
		public int bestScore;//ベストスコア
		public int bestCombo;//ベストコンボ
		public int fullCombo;//フル完走フラグ　0:未完走　1:完走
		public int rankNum;//ランクランク０S,１A,２B,３C
		public List<int> replayLine1;//リプレイ配置データ
		public List<int> replayLine2;//リプレイ配置データ
		public List<int> replayCombo;//リプレイコンボデータ
		public int[] replayCharm;//リプレイチャームデータ
	}

	//選択データ
	public struct SelectData
	{
		public int musicId;
		public int stageId;
		public int Difficulty;
		public int friendTime1;
		public int friendTime2;
		public int charmTime;
		public int namePlate;
	}
	
	//アセットファイル名
	public enum ASSET_FILE_NAME
	{
		CHAR_ICON_S = 0,			//アイドルアイコン（小）
		CHAR_ICON_L,				//アイドルアイコン（大）
		ITEM_ICON,					//アイテムアイコン
		HEAD_ICON,					//ヘッドアイコン
		DRESS_ICON,					//ドレスアイコン
		BOTTOM_ICON,				//ボトムアイコン
		SHOES_ICON,					//シューズアイコン
		ALBUM_JACKET,				//ジャケット
		MUSIC_DATA_MINI,			//楽曲データのミニバージョン
		ALBUM_BANNER,				//アルバムバナー
		ENEMY_BANNER,				//ライバルバナー
		STORY_BACKGROUND,			//ストーリー背景画像
		CHAR_NAME,					//キャラクター名画像
		MY_CHAR_NAME,				//キャラクター名画像
		CHARACTER_2D_L,				//キャラクター2D画像
		NEWS_BANNER,				//NEWSバナー
		NEWS_DETAIL,				//NEWSの詳しい内容を載せた画像
		GACHA_BANNER,				//ガチャバナー
		GACHA_BODY,					//ガチャオブジェクト、ボディー
		GACHA_HEAD,					//ガチャオブジェクト、ヘッド
		GACHA_LEG,					//ガチャオブジェクト、レッグス
		GACHA_SHOES,				//ガチャオブジェクト、シューズ
		CHAR_STAND,					//キャラクタースタンド画像
		IPIC_IMAGE,					//写真画像
		IPIC_BIG_IMAGE,				//写真画像
		GACHA_CHAR_ICON,			//ガチャキャラアイコン
		ROOM_ICON,					//ルーム家具アイコン
		TITLE_ICON,					//称号アイコン
		BGM,						//BGM
		VOICE,						//ボイス
		TUTORIAL,					//チュートリアル画像
		LOGINBONUS_BACK,			//ログインボーナス背景画像
		SKILL_CHAR_S,				//スキル使用時のセリフ画像
		SKILL_CHAR_L,				//スキル使用時のセリフ画像
		MISSION_PANEL,				//ミッションパネル画像
		PRESENT_PANEL,				//プレゼントパネル画像
		LOADING_BANNER,				//ロード画面の画像
		PANEL_MISSION_BANNER,		//パネルミッション時表示画像
		STORY_DATA,					//ゲーム中の台詞データ
		STORY_TUTORIAL_DATA,		//ゲームチュートリアルのCSVデータ
		IDOL_SERIHU_DATA,			//損傷アイドルの会話データ
		CHARM_NAME,					//チャーム名
		CHARM_SKILL_NAME,			//チャームスキル名称
		CHARM_SKILL_EFFECT,			//チャームスキル効果説明　現状使用せず
		MAINTENANCE,				//メンテナンス時の画像
		EVENT_BANNER,				//イベントバナー
		RIVAL_VOICE,				// ライバルの音声
		STORY_LOG_NAME,			// 指定用ログネームモジュール
		PERIOD_EVENT_BACK,	
		PERIOD_EVENT_BANNER,
		PERIOD_EVENT_GUID,
		PERIOD_EVENT_TREND,
		EVENT_STORY_BANNER,

		GACHA_TITLE,			//ガチャ演出タイトルバナー
		IDOL_SELECT_NAME,		//アイドルネーム
		BATTLE_VS_NAME,			//バトルVS画面キャラ名
		EXCHANGE_BANNER,		//交換バナー
		GAME_LINE,				//ゲーム画面ラインアセットバンドル
		MUSIC_DATA_MINI2,		//楽曲データのミニバンドル
		RAID_BACK,
		GACHA_TICKET_NAME,		//ガチャチケット				
		PERIOD_EVENT_BANNER_DRESS,
	}

	//シーン番号
	public enum SCENE_NUM
	{
		STORY_MAIN = 1,
		STORY_IDOL,		//ストーリー・キャラID別
		STORY_UNIT,		//ストーリー・ユニット別
		STORY_EVENT,	//ストーリー・イベント記録
		IDOL_UNIT,		//アイドル別ユニット
		MENU,			//メニュー
		TITLE,			//タイトル
		GACHA_NORMAL,	//ガチャ通常
		GACHA_RARE,		//ガチャレア
		IDOL_TEST,
		DRESS_IMPROVE,	//ドレス強化画面
		FRIEND,			//フレンド
		NOTES_GAME,		//ゲームシーン
		BATTLE_GAME,	//バトルゲーム
		LIVE_STORY,		//ライブストーリー
		BATTLE,			//PVP予選
		EVENT,			//イベント
	}

	//ドレスタイプ
	public enum DRESS_TYPE
	{
		HEAD = 1,
		TOPS,
		BOTTOMS,
		SHOES,
	}
	
	//BGM
	public enum BGM_FILE_NAME
	{
		BGM_001 = 1,	//ガチャ画面
		BGM_002,	//ライブパート
		BGM_003,	//ストーリー
		BGM_004,	//ライバルパート
		BGM_005,	//告知
		BGM_006,	//あいつム
		BGM_007,	//生ボイス
		BGM_008,	//ス激裏
		BGM_009,	//元気です！
		BGM_010,	//チュートリアル
		BGM_011,	//スペシャルバトル
		BGM_012,	//生ボイスチュートリアル
		BGM_013,	//生ボイスLv.MAX
		BGM_014,	//ゲームステート_タイトル
		BGM_015,	//SR確定
		BGM_016,	//ライブ応援
		BGM_017,	//ライブオールミックス
	}
	
	//SE
	public enum SE_FILE_NAME
	{
		SE_001 = 1,	
		SE_002,		// ゲームステート_メニュー画面
		SE_003,		// ゲームステート_楽曲・ステージ選択
		SE_004,		// ゲームステート_ガチャ確認
		SE_005,		// ゲームステート_ガチャ演出１(NOMAL/S~F)
		SE_006,		// ゲームステート_ガチャ演出２(SR)
		SE_007,		// ゲームステート_ガチャ演出３(SSR)
		SE_008,		// 枠タッチ
		SE_009,		// 枠リリース
		SE_010,		// 文字入力キーボード
		SE_011,		// SE_Distribution（上りSE）
		SE_012,		// SE_Distribution（楽曲NEW）
		SE_013,		// SE_Distribution（楽曲COVER解除）
		SE_014,		// SE_間奏入り
		SE_015,		// コンボ2
		SE_016,		// コンボ3
		SE_017,		// コンボ5
		SE_018,		// SE_間奏終わり
		SE_019,		// Aメロ入り
		SE_020,		// D2_完走
		SE_021,		// E_エンディング
		SE_022,		// タップノーツ（CHARM無効）
		SE_023,		// タップ成功
		SE_024,		// SE_Distribution（下がりSE）
		SE_025,		// フリック成功
		SE_026,		// ライブクリア
		SE_027,		// セッション成功
	}

	//ランク表記
	public enum RANK_STRING
	{
		NONE = 0,
		F,
		E,
		D,
		C,
		B,
		A,
		S,
	}

	//楽曲報酬ランク
	public enum MUSIC_REWARD_RANK
	{
		C = 1,
		B,
		A,
		S,
	}

	//属性タイプ
	public enum ATTRIBUTE_TYPE
	{
		cute = 1,
		pop = 2,
		cool = 3,
		pure = 4,
		sexy = 5,
	}

	//ＣＲＣリスト格納用
	public enum CRCVerPrefsName
	{
		CRCVer,
		CRCDiffVer,
	}
	
	//使用リスト区分
	public enum SORT_TYPE1
	{
		NON = 0,
		BOND_LV,
		AP,
		ATT_AP,
		CH,
		IDLE_RANK,
		P_LV,
		P_RANK,
		VS_RANK,
		FRIENDSHIP_LV,
		LOGIN_END,
		RARITY,
		DRESS_ATT,
		SERIES,
		DRESS_SKILL,
		DRESS_LV,
		DRESS_SEWING,
		OSHARE_RANK,
		ATT_CUTE,
		ATT_POP,
		ATT_COOL,
		ATT_PURE,
		ATT_SEXY,
	}

	//ソートの昇順・降順
	public enum SORT_UP_DOWN
	{
		NON = 0,
		UP,
		DOWN,
	}
	
	//Webリクエスト区分
	public enum WEB_URL
	{
		SERVICE = 0,				//利用規約
		INQUIRE,					//お問い合わせ
		HELP,						//ヘルプ
		FAQ,						//FAQ
		COPYRIGHT,					//著作権情報
		TRANSACTIONS,				//特定商取引法
		FUNDS,						//資金決済法
		LEGALLY,					//表示
		GATYA,						//ガチャ
		SERVICE_NONFRAME,			//利用規約(フレームなし)
	}

	//スコアランク
	public enum SCORE_RANK
	{
		D = 1,
		C = 2,
		B = 3,
		A = 4,
		S = 5,
	}

	public struct ConfigData{
		public Dictionary<int, int> eventGuidPageNum;
		public Dictionary<int, int> eventTrendPageNum;
	}

	//コンフィグデータ
	public ConfigData g_configData
	{
		set{ m_configData = value; }
		get{ return m_configData; }
	}

	//コンフィグデータの設定
	public void setConfigData( string str )
	{
		Debug.Log( "コンフィグデータ設定" );
		string[] lines = str.Split( '\n' );
		ConfigData configData;
		configData.eventGuidPageNum = new Dictionary<int, int>();
		configData.eventTrendPageNum = new Dictionary<int, int>();
		Debug.Log( "len = " + lines.Length );
		for( int i = 0; i < lines.Length; i++ )
		{
			string[] values = lines[i].Split( ',' );
			Debug.Log( "text = " + lines[i] );
			if( values[0].IndexOf( "EVENT_GUID" ) >= 0 )
			{
				configData.eventGuidPageNum.Add( int.Parse( values[1] ), int.Parse( values[2] ) );
			}
			else if( values[0].IndexOf( "EVENT_TREND" ) >= 0 )
			{
				configData.eventTrendPageNum.Add( int.Parse( values[1] ), int.Parse( values[2] ) );
			}
		}
		g_configData = configData;
	}

	//Sランクライブ
	public bool g_sRankLive
	{
		set{ m_sRankLive = value; }
		get{ return m_sRankLive; }
	}

	//アイドルID
	public int g_idolID
	{
		set{ m_idolID = value; }
		get{ return m_idolID; }
	}

	//=========================================
	public class BattleStartRaidData
	{
		//開始FLG 0.新規開始 1.途中からリスタート 
		public int m_raidFlg;

		//中断データID
		public long m_raidId;

		//アピール種類
		public int raidAtkType;
	}
	
	//バトルスタートのレイドデータ
	private static BattleStartRaidData m_battleStartRaidData;
	public BattleStartRaidData g_battleStartRaidData
	{
		set{ m_battleStartRaidData = value; }
		get{ return m_battleStartRaidData; }
	}

	//=========================================
	public class SerihuData
	{
		public string[] Serihu { get; set; }
		public int[] VoiceId { get; set; }
		public int[] MotionId { get; set; }
	}

	//=========================================

	//チュートリアルタイプ
	public enum TUTORIAL_STATE
	{
		END = 0,		//チュートリアル終了
		
		OP,				//最初
		IDOL_SELECT,	//担当アイドル選択
		GAME_EXPLAIN,	//ゲーム説明
		GAME,			//ゲーム体験
		COORDINATE,		//コーディネートシステム
		GATYA,			//おすすめガチャ
		USER_NAME,		//ユーザーネーム付与
		CALLING_CARD,	//ホームシーン案内
		FIRST_LOAD,		//最初の　初回案内読み込み　※マシマロしか使用できない
	}
	
	private static int m_tutorialState = 0;

	private static int m_tutorialDialogFlg = 0;

	/// <summary>
	/// レイド情報
	/// </summary>
	private static RaidData m_battleRaidData = null;
	public RaidData g_battleRaidData
	{
		get{ return m_battleRaidData; }
		set{ m_battleRaidData = value; }
	}

	/// <summary>
	/// SNAKE情報
	/// </summary>
	private static string userName = string.Empty;
	public  string UserName
	{
		get{ return userName; }
		set{ userName = value; }
	}

	private static int userId = 1;
	public int UserId
	{
		get{ return userId; }
		set{ userId = value; }
	}

	private static string sessionId = string.Empty;
	public string SessionId
	{
		get{ return sessionId; }
		set{ sessionId = value; }
	}

	private static int worldId = 1;
	public int WorldId
	{
		get{ return worldId; }
		set{ worldId = value; }
	}

	/// <summary>
	/// 前のシーン
	/// ゲーム選択から決定を押した時のみ格納される
	/// </summary>
	private static int oldScene = 0;
	public int  OldScene
	{
		get{ return oldScene; }
		set{ oldScene = value; }
	}

	//前のシーンの履歴
	public List<int> g_oldScene = new List<int>();

	/// <summary>
	/// プレイモード
	/// </summary>
	private static int GameLevel = 2;
	public int gameLevel
	{
		get{ return GameLevel; }
		set{ GameLevel = value; }
	}

	/// <summary>
	/// ライン種類
	/// </summary>
	private static int GameLine = 0;
	public int gameLine
	{
		get{ return GameLine; }
		set{ GameLine = value; }
	}

	/// <summary>
	/// 楽曲再生ズレ PVのみ設定可能
	/// </summary>
	private static int MusicDifferenceMilli = 0;
	public int  musicDifferenceMilli
	{
		get{ return MusicDifferenceMilli; }
		set{ MusicDifferenceMilli = value; }
	}

	/// <summary>
	/// CRIタイミングズレ　(ミリ秒)
	/// </summary>
	private static int CRILatencyMilli = 0;
	public int  criLatencyMilli
	{
		get{ return CRILatencyMilli; }
		set{ CRILatencyMilli = value; }
	}
	public int[] g_gameSkillMovement
	{
		get{ return m_gameSkillMovement; }
		set{ m_gameSkillMovement = value; }
	}
	
	public int g_ReplayType
	{
		get{ return m_ReplayType; }
		set{ m_ReplayType = value; }
	}

	/// <summary>
	/// 最大獲得可能スコア
	/// </summary>
	public int g_maxScore
	{
		get{ return m_maxScore; }
		set{ m_maxScore = value; }
	}

	/// <summary>
	/// 現在のスコア
	/// </summary>
	public int g_nowScore
	{
		get{ return m_nowScore; }
		set{ m_nowScore = value; }
	}

	/// <summary>
	/// 最大コンボ数
	/// </summary>
	public int g_maxCombo
	{
		get{ return m_maxCombo; }
		set{ m_maxCombo = value; }
	}

	/// <summary>
	/// 入力判定回数
	/// </summary>
	public int[] g_evaluate
	{
		get{ return m_evaluate; }
		set{ m_evaluate = value; }
	}

	/// <summary>
	/// フル完走フラグ
	/// </summary>
	public int g_fullCombo
	{
		get{ return m_fullCombo; }
		set{ m_fullCombo = value; }
	}

	/// <summary>
	/// 倍率
	/// </summary>
	public int g_albumNum
	{
		get{ return m_albumNum; }
		set{ m_albumNum = value; }
	}

	/// <summary>
	/// ライブストーリーの選択遷移
	/// ライブストーリー、バトルを切り替える
	/// </summary>
	public int g_liveStorySelectMode
	{
		get{ return m_liveStorySelectMode; }
		set{ m_liveStorySelectMode = value; }
	}

	/// <summary>
	/// ライブストーリーのボタン押し分け用
	/// シーン移行時に設定し、持たせる
	/// </summary>
	public int g_liveStorySelectObjectNumber
	{
		get{ return m_liveStorySelectObjectNumber; }
		set{ m_liveStorySelectObjectNumber = value; }
	}

	/// <summary>
	/// ライブストーリーのボタン押し分け用
	/// シーン移行時に設定し、持たせる
	/// </summary>
	public int g_liveStorySelectAlbumIndex
	{
		get{ return m_liveStorySelectAlbumIndex; }
		set{ m_liveStorySelectAlbumIndex = value; }
	}

	/// <summary>
	/// ライブストーリーのボタン押し分け用
	/// シーン移行時に設定し、持たせる
	/// </summary>
	public int g_liveStorySelectAlbumNumber
	{
		get{ return m_liveStorySelectAlbumNumber; }
		set{ m_liveStorySelectAlbumNumber = value; }
	}

	/// <summary>
	/// ライブストーリーのボタン押し分け用
	/// シーン移行時に設定し、持たせる
	/// </summary>
	public int g_liveStorySelectAlbumDifficulty
	{
		get{ return m_liveStorySelectAlbumDifficulty; }
		set{ m_liveStorySelectAlbumDifficulty = value; }
	}

	/// <summary>
	/// ストーリーシーンでの選択キャラ
	/// </summary>
	public int g_storySelectIdolIndex
	{
		get{ return m_storySelectIdolIndex; }
		set{ m_storySelectIdolIndex = value; }
	}

	/// <summary>
	/// ストーリーシーンでの解禁時期別に
	/// </summary>
	public int g_storySelectOpenTermIndex
	{
		get{ return m_storySelectOpenTermIndex; }
		set{ m_storySelectOpenTermIndex = value; }
	}

	/// <summary>
	/// ストーリーシーンでの解禁時期別に
	/// </summary>
	public bool g_storySelectOpenNewFlag
	{
		get{ return m_storySelectOpenNewFlag; }
		set{ m_storySelectOpenNewFlag = value; }
	}

	/// <summary>
	/// ガチャシーンの種類
	/// </summary>
	public int g_gachaSelectTypeIndex
	{
		get{ return m_gachaSelectTypeIndex; }
		set{ m_gachaSelectTypeIndex = value; }
	}
	
	/// <summary>
	/// ガチャランデータ
	/// </summary>
	private static GachaRunData m_gachaRunData;
	public GachaRunData g_gachaRunData
	{
		get{ return m_gachaRunData; }
		set{ m_gachaRunData = value; }
	}
	
	/// <summary>
	/// フレンド検索へ移行するフラグ
	/// </summary>
	private static bool m_friendSearchJumpFlag;
	public bool  g_friendSearchJumpFlag
	{
		get{ return m_friendSearchJumpFlag; }
		set{ m_friendSearchJumpFlag = value; }
	}
	
	/// <summary>
	/// パネルミッション交換のフラグ
	/// </summary>
	private static bool m_exchangeFlag;
	public bool  g_exchangeFlag
	{
		get{ return m_exchangeFlag; }
		set{ m_exchangeFlag = value; }
	}
	
	/// <summary>
	/// ゲームリザルトデータ
	/// </summary>
	private static ResultTopData m_resultTopData;
	public ResultTopData g_resultTopData
	{
		get{ return m_resultTopData; }
		set{ m_resultTopData = value; }
	}

	public tk2dUIManager g_tk2dUIManager;
	
	public void setTk2dUIManagerTouchEnable( bool flg )
	{
		if( g_tk2dUIManager != null )
		{
			g_tk2dUIManager.InputEnabled = flg;
		}
	}

	public void setTk2dUIManagerUserMultiTap( bool flg )
	{
		if( g_tk2dUIManager != null )
		{
			g_tk2dUIManager.UseMultiTouch = flg;
		}
	}

	//スプライトの設定　コレクションが違う場合は読み込んで切り替える
	public void setTk2dSprite( tk2dSprite sprite, string spriteName, string spriteCollection )
	{
		if( spriteCollection.Equals( string.Empty ) || sprite.Collection.name.Equals( spriteCollection ) )
		{
			if( sprite.spriteId != sprite.GetSpriteIdByName( spriteName ) )
			{
				sprite.spriteId = sprite.GetSpriteIdByName( spriteName );
			}
		}
		else
		{
			GameObject collectionObj = Resources.Load( "Sprite/SC/" + spriteCollection ) as GameObject;
			tk2dSpriteCollectionData collectionData = collectionObj.transform.GetComponent<tk2dSpriteCollectionData>();
			sprite.UsesSpriteCollection( collectionData );
			sprite.spriteId = sprite.GetSpriteIdByName( spriteName );
		}
	}

	//スライススプライトの設定　コレクションが違う場合は読み込んで切り替える
	public void setTk2dSlicedSprite( tk2dSlicedSprite sprite, string spriteName, string spriteCollection )
	{
		if( spriteCollection.Equals( string.Empty ) || sprite.Collection.name.Equals( spriteCollection ) )
		{
			if( sprite.spriteId != sprite.GetSpriteIdByName( spriteName ) )
			{
				sprite.spriteId = sprite.GetSpriteIdByName( spriteName );
			}
		}
		else
		{
			GameObject collectionObj = Resources.Load( "Sprite/SC/" + spriteCollection ) as GameObject;
			tk2dSpriteCollectionData collectionData = collectionObj.transform.GetComponent<tk2dSpriteCollectionData>();
			sprite.UsesSpriteCollection( collectionData );
			sprite.spriteId = sprite.GetSpriteIdByName( spriteName );
		}
	}

	//ランク文字列取得
	public string getRankString( int rankId )
	{
		string[] rankStr = new string[]{ string.Empty, "F", "E", "D", "C", "B", "A", "S" };
		System.Array rankValues = System.Enum.GetValues( typeof( RANK_STRING ) );
		return rankStr[(int)rankValues.GetValue( rankId )];
	}

	//楽曲報酬ランク文字列取得
	public string getMusicRewardRankString( int rankId )
	{
		string[] rankStr = new string[]{ string.Empty, "C", "B", "A", "S" };
		return rankStr[rankId];
	}

	//開始から終了までの秒数（マイナスは0）
	public float getSec( string timeStartStr, string timeEndStr )
	{
		float sec = 0.0f;
		DateTime timeEnd = System.DateTime.Parse( timeEndStr );
		DateTime timeStart = System.DateTime.Parse( timeStartStr );
		sec = (float)timeEnd.Subtract( timeStart ).TotalSeconds;
		if( sec <= 0.0f )
		{
			sec = 0.0f;
		}
		Debug.Log( "sec = " + sec );
		return sec;
	}

	//開始から終了までの秒数（マイナスあり）
	public double getSecMainas( string timeStartStr, string timeEndStr )
	{
		double sec = 0.0;
		DateTime timeEnd = System.DateTime.Parse( timeEndStr );
		DateTime timeStart = System.DateTime.Parse( timeStartStr );
		sec = timeEnd.Subtract( timeStart ).TotalSeconds;
		Debug.Log( "sec = " + sec );
		return sec;
	}

	//残り時間の表示テキスト（日・時間・分）
	public string getTimeText( string timeStartStr, string timeEndStr )
	{
		string timeText = string.Empty;
		DateTime timeEnd = System.DateTime.Parse( timeEndStr );
		DateTime timeStart = System.DateTime.Parse( timeStartStr );
		TimeSpan span = timeEnd.Subtract( timeStart );
		if( (int)span.TotalDays > 0 )
		{
			timeText = string.Empty + (int)span.TotalDays + CommonTextData.TextData[2];
		}
		else if( (int)span.TotalHours > 0 )
		{
			timeText = string.Empty + (int)span.TotalHours + CommonTextData.TextData[1];
		}
		else if( (int)span.TotalMinutes > 0 )
		{
			timeText = string.Empty + (int)span.TotalMinutes + CommonTextData.TextData[0];
		}
		return timeText;
	}

	//秒数を「分:秒」に変換
	public string getTimeStr( int sec )
	{
		string timeStr = "00:00";
		int time = sec;
		if( time < 0 )
		{
			time = 0;
		}
		timeStr = string.Format( "{0:D2}:{1:D2}", time / 60, time % 60 );
		return timeStr;
	}

	//秒数から秒部分を取得
	public string getSecStr( int sec )
	{
		string secStr = "00";
		int time = sec;
		if( time < 0 )
		{
			time = 0;
		}
		secStr = string.Format( "{0:D2}", time % 60 );
		return secStr;
	}

	//秒数から分部分を取得
	public string getMinStr( int sec )
	{
		string minStr = "00";
		int time = sec;
		if( time < 0 )
		{
			time = 0;
		}
		minStr = string.Format( "{0:D2}", time / 60 );
		return minStr;
	}

	//シーン移動の戻り値：[0] 遷移先
	public enum TransScene
	{
		NewsDialog = 3,	//お知らせダイアログ（ホーム）
	}

	//シーン移動の戻り値：[1] リンクの開き方
	public enum eTransLinkMode
	{
		ClickOpen = 1,	//クリックで開く
	}

	//シーン移動
	public int[] MoveSceneChange( int id, int subId )
	{
		int[] ret = new int[2];
		ret[0] = 0;
		ret[1] = 0;

		if( subId == 0 )
		{
			FadeInOut.SceneChangeWaitFlagSetting( true );
			FadeInOut.LoadSceneFade( SceneDataList.GetSceneName( (SceneDataList.SCENE_ID)id ), 0.5f, Color.white );
		}
		else if( id == 3 )
		{
			if( subId == 1 )
			{
				ret[0] = id;
				ret[1] = subId;
			}
		}
		else if( id == 2 )
		{
			if( subId == 3 )
			{
				g_liveStorySelectMode = 2;
			}
			FadeInOut.SceneChangeWaitFlagSetting( true );
			FadeInOut.LoadSceneFade( SceneDataList.GetSceneName( (SceneDataList.SCENE_ID)id ), 0.5f, Color.white );
		}
		else if( id == 5 )
		{
			if( subId == 4 )
			{
				g_oldScene.Add( 4 );
			}
			FadeInOut.SceneChangeWaitFlagSetting( true );
			FadeInOut.LoadSceneFade( SceneDataList.GetSceneName( (SceneDataList.SCENE_ID)id ), 0.5f, Color.white );
		}
		else if( id == 10 )
		{
			if( subId == 4 )
			{
				g_friendSearchJumpFlag = true;
			}
			FadeInOut.SceneChangeWaitFlagSetting( true );
			FadeInOut.LoadSceneFade( SceneDataList.GetSceneName( (SceneDataList.SCENE_ID)id ), 0.5f, Color.white );
		}
		else
		{
			FadeInOut.SceneChangeWaitFlagSetting( true );
			FadeInOut.LoadSceneFade( SceneDataList.GetSceneName( (SceneDataList.SCENE_ID)id ), 0.5f, Color.white );
		}
		return ret;
	}

	//services dataの格納
	private static JsonData m_jsonData = null;
	public JsonData g_jsonData
	{
		set{ m_jsonData = value; }
		get{ return m_jsonData; }
	}
	//ユニットデータの格納
	private static UnitData[] m_unitData = null;
	public UnitData[] g_unitData
	{
		set{ m_unitData = value; }
		get{ return m_unitData; }
	}

	//ユーザーデータの格納
	public UserData g_userData
	{
		set{ m_userData = value; }
		get{ return m_userData; }
	}

	/// <summary>
	/// ユーザーデータタイムスタンプの格納
	/// </summary>
	public string g_userDataTimestamp
	{
		set{ m_userDataTimestamp = value; }
		get{ return m_userDataTimestamp; }
	}

	/// <summary>
	/// マイページで選択したアイドルのライブプロフィールデータを格納
	/// </summary>
	public UserLiveProfileData[] g_userLiveProfileData
	{
		set{ m_userLiveProfileData = value; }
		get{ return m_userLiveProfileData; }
	}

	//強化フラグ
	private static bool m_improveFlg;
	public bool g_improveFlg
	{
		set{ m_improveFlg = value; }
		get{ return m_improveFlg; }
	}
	
	public void Awake()
	{
		//GAMEMANAGERのシングルトン処理。
		if( this != SingletonMonoBehaviour<GlobalManager>.Instance ){
			Destroy( this );
			return;
		}
		DontDestroyOnLoad( this.gameObject );
	}

	/// <summary>
	/// BGMボリューム
	/// </summary>
	private static int m_bgmVolume = 50;
	public int g_bgmVolume
	{
		set{ m_bgmVolume = value; }
		get{ return m_bgmVolume; }
	}
	/// <summary>
	/// SEボリューム
	/// </summary>
	private static int m_seVolume = 50;
	public int g_seVolume
	{
		set{ m_seVolume = value; }
		get{ return m_seVolume; }
	}
	/// <summary>
	/// ボイスボリューム
	/// </summary>
	private static int m_voiceVolume = 50;
	public int g_voiceVolume
	{
		set{ m_voiceVolume = value; }
		get{ return m_voiceVolume; }
	}
	/// <summary>
	/// ストーリー文字スピード
	/// </summary>
	private static int m_storySpeed = 9;
	public int g_storySpeed
	{
		set{ m_storySpeed = value; }
		get{ return m_storySpeed; }
	}
	/// <summary>
	/// BGMオンオフ
	/// </summary>
	private static int m_bgmMute = 0;
	public int g_bgmMute
	{
		set{ m_bgmMute = value; }
		get{ return m_bgmMute; }
	}
	/// <summary>
	/// SEオンオフ
	/// </summary>
	private static int m_seMute = 0;
	public int g_seMute
	{
		set{ m_seMute = value; }
		get{ return m_seMute; }
	}
	/// <summary>
	/// ボイスオンオフ
	/// </summary>
	private static int m_voiceMute = 0;
	public int g_voiceMute
	{
		set{ m_voiceMute = value; }
		get{ return m_voiceMute; }
	}
	/// <summary>
	/// 画質
	/// </summary>
	private static int m_quality = 1;
	public int g_quality
	{
		set{ m_quality = value; }
		get{ return m_quality; }
	}
	/// <summary>
	/// カットインオンオフ
	/// </summary>
	private static int m_cutin = 0;
	public int g_cutin
	{
		set{ m_cutin = value; }
		get{ return m_cutin; }
	}

	/// <summary>
	/// ノーツタップ音
	/// </summary>
	private static int m_notesSE = 0;
	public int g_notesSE
	{
		set{ m_notesSE = value; }
		get{ return m_notesSE; }
	}

	private static int m_profileViewUserId = 1;
	public int g_profileViewUserId
	{
		set{ m_profileViewUserId = value; }
		get{ return m_profileViewUserId; }
	}


	/// <summary>
	/// ガチャ画面の選択しているキャラクター 
	/// </summary>
	private static int m_storySelectCharacterIndex = -1;
	public int g_storySelectCharacterIndex
	{
		set{ m_storySelectCharacterIndex = value; }
		get{ return m_storySelectCharacterIndex; }
	}

	/// <summary>
	/// ガチャ画面の選択しているキャラクター 
	/// </summary>
	private static int m_storySelectCharacterNumber = -1;
	public int g_storySelectCharacterNumber
	{
		set{ m_storySelectCharacterNumber = value; }
		get{ return m_storySelectCharacterNumber; }
	}

	public string TextInputEnterString( string argStr, int argNumber )
	{
		string textStr = argStr;
		string tmp = string.Empty;
		string tmp2 = string.Empty;
		
		textStr = System.Text.RegularExpressions.Regex.Replace( textStr, "\r", string.Empty );
		textStr = System.Text.RegularExpressions.Regex.Replace( textStr, "\n", string.Empty );
		//数処理
		int  lineNum = (int)System.Math.Truncate( System.Convert.ToSingle( textStr.Length / argNumber ) );
		for( int i = 0; i < lineNum; i++ )
		{
			textStr = textStr.Insert( argNumber + ( argNumber * i + i ), "\n" );
		}
		string[] tmpText = textStr.Split( '\n' );

		//行頭文字の「。」「、」を削除
		int iVal;
		for( int i = 0; i < tmpText.Length; i++ )
		{
			iVal = tmpText[i].IndexOf( "。" );
			int iVal2 = tmpText[i].IndexOf( "、" );
			if( iVal == 0 || iVal2 == 0 )
			{
				tmpText[i] = tmpText[i].Substring( 1 );
			}
			if( i  < tmpText.Length - 1 )
			{
				tmp += tmpText[i] + "\n";
			}
			else
			{
				tmp += tmpText[i];
			}
		}
		return tmp;
	}

	/// <summary>
	/// GlobalManager
	/// レイド戦のユーザーID
	/// </summary>
	private static int m_battleUserId = 0;
	public int g_battleUserId
	{
		set{ m_battleUserId = value; }
		get{ return m_battleUserId; }
	}

	/// <summary>
	/// レイド戦の属性
	/// </summary>
	private static int m_battleUnitType = 0;
	public int g_battleUnitType
	{
		set{ m_battleUnitType = value; }
		get{ return m_battleUnitType; }
	}

	/// <summary>
	/// チュートリアルステート
	/// </summary>
	public int g_tutorialState
	{
		set{ m_tutorialState = value; }
		get{ return m_tutorialState; }
	}

	/// <summary>
	/// チュートリアルダイアログフラグ
	/// </summary>
	public int g_tutorialDialogFlg
	{
		set{ m_tutorialDialogFlg = value; }
		get{ return m_tutorialDialogFlg; }
	}

	/// <summary>
	/// 音楽同期
	/// </summary>

	// 1フレーム当たりの秒数
	public float g_touchDelay{ get{ return g_timingNum * 0.01667f; } }
	public int g_touchDelayMill{ get{ return (int)( g_touchDelay * 1000.0f ); } }
	
	private static int m_timingNum = 0;
	public int g_timingNum
	{
		set{ m_timingNum = Mathf.Clamp( value, -15, 15 ); }
		get{ return m_timingNum; }
	}

	private static float m_audioDelay = 0.0f;
	public float g_audioDelay
	{
		set{ m_audioDelay = Mathf.Max( 0.0f, value ); }
		get{ return m_audioDelay; }
	}
	public float g_audioDelayMill{ get{ return g_audioDelay * 1000.0f; } }
	
	//フラグチェック
	public bool BitFlgCheck( int baseFlg, int checkFlg )
	{
		bool retFlg = false;

		if( ( baseFlg & checkFlg ) == checkFlg )
		{
			retFlg = true;
		}
		return retFlg;
	}

	//フラグ変更
	public int BitFlgChange( int baseFlg, int checkFlg, bool flg )
	{
		int retFlg = 0;
		
		int baseIntFlg = baseFlg;
		int checkIntFlg = checkFlg;

		if( flg == true )
		{
			retFlg = baseIntFlg | checkIntFlg;
		}
		else
		{
			retFlg = baseIntFlg & ~( checkIntFlg );
		}
		return retFlg;
	}

	/// <summary>
	/// アイテム区分
	/// </summary>
	public enum ITEM_TYPE
	{
		coin = 0,
		gem = 1,
		item = 2,
	}

	/// <summary>
	/// アイドルのすべてのデータを格納
	/// </summary>
	private static IdolAllData[] m_idolAllData;
	public IdolAllData[] g_idolAllData
	{
		get{ return m_idolAllData; }
		set{ m_idolAllData = value; }
	}

	public void GlobalFavoriteReset()
	{
		if( m_idolAllData == null )
		{
			return;
		}
		
		for( int i = 0; i < g_idolAllData.Length; ++i )
		{
			g_idolAllData[i].idIuf = 0;
		}
	}

	///ロカールとグローバルを合わせる
	public void GlobalIdolAllDataUpdate( IdolAllData[] idolAllData )
	{
		if( m_idolAllData == null )
		{
			return;
		}
		
		for( int k = 0; k < idolAllData.Length; ++k )
		{
			for( int i = 0; i < g_idolAllData.Length; ++i )
			{
				if( idolAllData[k].idIi == g_idolAllData[i].idIi )
				{
					string[] tmpIpdresPt = g_idolAllData[i].ipdresPt;
					g_idolAllData[i] = idolAllData[k];
					g_idolAllData[i].ipdresPt = tmpIpdresPt;
				}
			}
		}
	}

	public void LocalIdolAllDataUpdate( ref IdolAllData[] idolAllData )
	{
		if( m_idolAllData == null )
		{
			return;
		}
		
		for( int k = 0; k < idolAllData.Length; ++k )
		{
			for( int i = 0; i < g_idolAllData.Length; ++i )
			{
				if( idolAllData[k].idIi == g_idolAllData[i].idIi )
				{
					idolAllData[k] = g_idolAllData[i];
				}
			}
		}
	}

	/// <summary>
	/// メニューのフラグデータを格納
	/// </summary>
	private static int[] m_menuFlgs;
	public int[] g_menuFlgs
	{
		get{ return m_menuFlgs; }
		set{ m_menuFlgs = value; }
	}


	/// <summary>
	/// ゲームに使用するセリフ格納
	/// </summary>
	public SerihuData[] g_serihuData;
	
	/// <summary>
	/// 名前取得
	/// </summary>
	/// <returns>The unit name.</returns>
	/// <param name="itemData">Item data.</param>
	public string GetUnitName( ItemData itemData )
	{
		string strUnit = string.Empty;

		if( itemData.idIt == 3 )
		{
			strUnit = CommonTextData.TextData[7];
		}
		else if( itemData.idIt == 1 )
		{
			if( itemData.idDp == 1 )
			{
				strUnit = CommonTextData.TextData[24];
			}
			else if( itemData.idDp == 2 )
			{
				strUnit = CommonTextData.TextData[6];
			}
			else if( itemData.idDp == 3 )
			{
				strUnit = CommonTextData.TextData[18];
			}
		}
		else
		{
			strUnit = CommonTextData.TextData[5];
		}

		return strUnit;
	}

	public string GetAssetFileName( int nameType )
	{
		return AssetFileName[nameType];
	}

	//セリフのボイス再生
	public void SerihuVoicePlay( BGMEffectManager soundManager, int idolId, int serihuId )
	{
		if( g_serihuData != null )
		{
			int voiceId = g_serihuData[idolId].VoiceId[serihuId - 1];
			soundManager.VoiceAudioDownloadAndPlayOfURL( SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl, GetAssetFileName( (int)ASSET_FILE_NAME.VOICE, idolId, voiceId ), GetPrefabFilename( (int)ASSET_FILE_NAME.VOICE, idolId, voiceId ), true, false, 1 );
		}
	}

	//セリフのボイス再生　再生終了までタッチ入力を止める
	public IEnumerator SerihuVoicePlayWaitEnd( BGMEffectManager soundManager, int idolId, int serihuId )
	{
		if( g_serihuData != null )
		{
			if( tk2dUIManager.Instance != null )
			{
				tk2dUIManager.Instance.gameObject.SetActive( false );
			}
			if( Lean.LeanTouch.Instance != null )
			{
				Lean.LeanTouch.Instance.gameObject.SetActive( false );
			}

			int voiceId = g_serihuData[idolId].VoiceId[serihuId - 1];
			soundManager.VoiceAudioDownloadAndPlayOfURL( SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl, GetAssetFileName( (int)ASSET_FILE_NAME.VOICE, idolId, voiceId ), GetPrefabFilename( (int)ASSET_FILE_NAME.VOICE, idolId, voiceId ), true, false, 1 );
			Debug.Log( "Serihu" + g_serihuData[idolId].MotionId[serihuId - 1] + "," + g_serihuData[idolId].VoiceId[serihuId - 1] );

			//ボイスの読み込み待ち
			while( ! soundManager.IsLoadedVoiceFile( idolId, voiceId ) )
			{
				yield return null;
			}

			//再生終了待ち
			while( soundManager.VoiceAudioPlayFlag( 0 ) )
			{
				yield return null;
			}

			if( tk2dUIManager.Instance != null )
			{
				tk2dUIManager.Instance.gameObject.SetActive( true );
			}
			if( Lean.LeanTouch.Instance != null )
			{
				Lean.LeanTouch.Instance.gameObject.SetActive( true );
			}
		}
	}

	//ニュースID
	private List<int> m_newsId = new List<int>();
	public List<int> g_newsId
	{
		get{ return m_newsId; }
		set{ m_newsId = value; }
	}

    //-----------------------------------------------------------------------
    public string mainUrl
	{
		get{ return ServerUrl( MainUrl ); }
	}

    public string assetUrl
	{
		get{ return ServerUrl( AssetUrl ); }
	}

	//接続先の設定（環境変数 GAME_SERVER_URL、例 "http://127.0.0.1:8080"）
	//設定があればURLのホスト部分（スキーム・ホスト・ポート）をその値に置き換える。未設定ならURLのまま
	public static string ServerUrl( string url )
	{
		string setting = Environment.GetEnvironmentVariable( "GAME_SERVER_URL" );
		if( string.IsNullOrEmpty( setting ) )
		{
			return url;
		}
		int hostStart = url.IndexOf( "://" );
		int pathStart = ( hostStart < 0 ) ? -1 : url.IndexOf( '/', hostStart + 3 );
		return setting.TrimEnd( '/' ) + ( ( pathStart < 0 ) ? "/" : url.Substring( pathStart ) );
	}

	//アセットファイル名
	private static string[] AssetFileName = new string[]{
		"Icon/CharS/idols_{0:D3}",					//ICON:（小）{0} ← 画像ID No
		"Icon/CharL/iconl_{0:D3}_{1:D}",			//ICON:（大）{0} ← 画像ID No  {1} ← 属性
		"Icon/Item/itemicon_{0:D3}_{1:D3}",			//アイテムアイコン{0} ← アイテムタイプ　{1} ← 画像ID No
		"Icon/Head/headicon_{0:D4}",				//ヘッドアイコン{0} ← ID
		"Icon/Dress/dressicon_{0:D4}",				//ドレスアイコン{0} ← ID
		"Icon/Bottom/bottomicon_{0:D4}",			//ボトムアイコン{0} ← ID
		"Icon/Shoes/shoesicon_{0:D4}",				//シューズアイコン{0} ← ID
		"AlbumJacket/allalbumimage",				//TOTALジャケット{0} ← 画像ID No
		"Game/Music/music_{0:D3}",					//楽曲データ{0} ← 画像ID No除去要望 ‐　該当の項目なし
		"AlbumJacket/AlbumBanner/albumbanner_{0:D3}",//アルバムバナー{0} ← 画像ID No
		"Banner/EnemyBanner/enemybanner_{0:D3}",	//ライバルバナー{0} ← 画像ID
		"Story/Back/storyback_{0:D3}_{1:D3}",		//背景設定之{0} ← ID {1} ← 差分
		"Story/CharaName/storycharaname_{0:D3}",	//キャラ名{0} ← ID No
		"Story/CharaName/storycharaname_my",		//ブランク
		"Story/Char/character_{0:D3}_{1:D1}_{2:D4}",	//シーンキャラクター{0} ← アイドルID No {1} ← ゲームステート No {2} ← 表情差分No
		"Banner/NewsBanner/newsbanner_{0:D3}",		//ニュースの{0} ← ID No
		"Banner/NewsDetail/newsdetail_{0:D3}",		//ニュース詳細{0} ← ID No
		"Banner/GatyaBanner/gatyabanner_{0:D}",		//ガチャの{0} ← ID No
		"Gacha/Body/gachabody_{0:D4}",				//ガチャアイドル{0} ← ID
		"Gacha/Head/gachahead_{0:D4}",				//ガチャアイドル{0} ← ID
		"Gacha/Bottom/gachabottom_{0:D4}",			//ガチャアイドル{0} ← ID
		"Gacha/Shoes/gachashoes_{0:D4}",			//ガチャアイドル{0} ← ID
		"Character/Stand/select_{0:D3}_{1:D}",		//キャラクタースタンド画像{0} ← ID No  {1} ← 属性
		"Ipic/Picture/ipic_{0:D7}",					//iPic{0} ← ID No
		"Ipic/PictureBig/ipicbig_{0:D7}",			//iPic{0} ← ID No
		"Gacha/Chara/gachachara_{0:D3}_{1:D}",		//ガチャアイドル{0} ← キャラID　{1} ← 属性 costume モードを所有している場合は 0からへ
		"Icon/Furniture/furnitureicon_{0:D3}_{1:D2}",//家具アイコン {0} アイドルID {1} 表示番号
		"Icon/Title/titleicon_{0:D3}",				//称号アイコン {0} 称号ID
		"Sound/BGM/bgm_{0:D3}",						//BGM
		"Sound/VOICE/voice_{0:D3}_{1:D4}",			//ボイスファイル名
		"Dialog/Tutorial/tutorialguide_{0:D2}_{1:D2}",//チュートリアルガイド
		"LoginBonus/loginbonus_{0:D3}",				//ログインボーナス背景OBJファイル名
		"Game/CharaFace/gamecharaface_{0:D3}_{1:D}",	//ゲームキャラフェイス{0} ← ID No  {1} 属性
		"Game/CharaCutin/gamecharacutin_{0:D3}_{1:D}",	//ゲームキャラカットインOBJ
		"PanelMission/MissionPanel/missionpanel_{0:D3}_{1:D3}",	//ミッションパネル画像{0} カテゴリ {1} ミッション
		"PanelMission/PresentPanel/presentpanel_{0:D3}",	//ミッションパネル画像{0} カテゴリ
		"Banner/Loading/loading_{0:D3}",			//バトルローディング
		"Banner/PanelMissionBanner/panelmissionbanner_{0:D3}",//ミッションパネルの背景
		"Story/GameStory/gamestory_{0:D3}",			//ゲームストーリー台詞ファイル
		"Story/TutorialStory/gametutorial_{0:D3}",	//チュートリアル
		"IdolSpeak/idolspeakasset",					//アイドル会話データ格納用
		"Game/CharmName/charmname_{0:D3}_{1:D}",	//チャーム名アイコン{0} SSRFLG {1} 属性
		"Game/SkillName/skillname_{0:D3}",			//チャームスキル名{0} ID No
		"Game/CharmSkill/charmskill_{0:D3}",		//チャームスキル効果{0} ID No
		"Maintenance/maintenance_{0:D3}",			//メンテナンス
		"Banner/EventBanner/banner_{0:D4}",			//イベントバナー
		"Sound/Rival/rival_{0:D4}",					//ライバル新方法
		"Story/LogName/logname",					// 指定用ログネームモジュール
		"Event/Back/periodeventback_{0:D3}",		// 実装予定しているが該当する項目がない
		"Event/Banner/periodeventbanner_{0:D3}",
		"Event/Guide/periodeventguide_{0:D2}_{1:D2}",
		"Event/Trend/periodeventtrend_{0:D2}_{1:D2}",
		"Event/EventStory/eventstorybanner_{0:D3}",	// 実装予定しているが該当する項目がない

		 "Gacha/Title/gachatitle_{0:D}",		//ガチャ演出タイトルバナー
		 "Character/IdolSelectName/idolselectname_{0:D3}",		//アイドルネーム
		 "Character/BattleName/battlename_{0:D3}",					// バトルVS画面キャラ名
		 "Banner/ExchangeBanner/exchangebanner_{0:D3}",				// 交換バナー
		 "Game/NotesLine/notesline_{0:D3}",							// ゲーム画面ライン
		 "Game/Music/music_ver2_{0:D3}",							//楽曲データのミニバンドル
		 "Event/RivalBack/rivalback_{0:D3}",							//レイド画像名
		 "Gacha/GachaTicket/gachaticket_{0:D3}_{1:D3}",				//ガチャチケット設定											
		 "Event/BannerDress/periodeventbannerdress_{0:D3}",			//期間限定イベントバナー（新方式）																													
	};

	//ファイル名
	private static string[] PrefabFileName = new string[]{
		"Idols_{0:D3}",					//ICON:（小）{0} ← 画像ID No
		"IconL_{0:D3}_{1:D}",			//ICON:（大）{0} ← 画像ID No  {1} ← 属性
		"ItemIcon_{0:D3}_{1:D3}",		//アイテムアイコン{0} アイテム種類 {1} ← 画像ID
		"HeadIcon_{0:D4}",				//ヘッドアイコン{0} ← ID
		"DressIcon_{0:D4}",				//ドレスアイコン{0} ← ID
		"BottomIcon_{0:D4}",			//ボトムアイコン{0} ← ID
		"ShoesIcon_{0:D4}",				//シューズアイコン{0} ← ID
		"CdJacket_{0:D3}_S.png",		//TOTALジャケット{0} ← 画像ID No
		"ViewingSound_{0:D3}.ogg",		//楽曲データ{0} ← 画像ID No除去要望 ‐　該当の項目なし
		"AlbumBanner_{0:D3}",			//アルバムバナー{0} ← 画像ID No
		"EnemyBanner_{0:D3}",			//ライバルバナー{0} ← 画像ID No
		"StoryBack_{0:D3}_{1:D3}",		//背景{0} ← 画像ID No {1} ← 表情差分
		"StoryCharaName_{0:D3}",		//キャラ名{0} ← アイドルID No
		"StoryCharaName_My",			//ブランク
		"Character_{0:D3}_{1:D1}_{2:D4}",			//シーンキャラクター{0} ← アイドルID No {1} ← ゲームステート No {2} ← 表情差分No
		"NewsBanner_{0:D3}",			//ニュースバナー{0} ← 画像ID No
		"NewsDetail_{0:D3}",			//ニュース詳細{0} ← 画像ID No
		"GatyaBanner_{0:D}",			//ガチャのバナー
		"GachaBody_{0:D4}",				//ガチャアイドル{0} ← ID
		"GachaHead_{0:D4}",				//ガチャアイドル{0} ← ID
		"GachaBottom_{0:D4}",			//ガチャアイドル{0} ← ID
		"GachaShoes_{0:D4}",			//ガチャアイドル{0} ← ID
		"Select_{0:D3}_{1:D}",			//キャラクタースタンド画像{0} ← ID No  {1} ← 属性
		"Ipic_{0:D7}",					//iPic{0} ← ID No
		"IpicBig_{0:D7}",				//iPic{0} ← ID No
		"GachaChara_{0:D3}_{1:D}",		//ガチャキャラ{0} ← キャラID　{1} ← 属性 costume モードを所有している場合は 0からへ
		"FurnitureIcon_{0:D3}_{1:D2}",	//家具アイコン {0} アイドルID {1} 表示番号
		"TitleIcon_{0:D3}",				//称号アイコン {0} 称号ID
		"BGM_{0:D3}",					//BGM
		"voice_{0:D3}_{1:D4}",			//ボイスファイル名
		"TutorialGuide_{0:D2}_{1:D2}",	//チュートリアルガイド
		"LoginBonus_{0:D3}",			//ログインボーナス背景OBJファイル名
		"GameCharaFace_{0:D3}_{1:D}",	//ゲームキャラフェイス{0} ← ID No  {1} ← 属性
		"GameCharaCutin_{0:D3}_{1:D}",	//ゲームキャラカットインOBJ
		"MissionPanel_{0:D3}_{1:D3}",	//ミッションパネル画像{0} カテゴリ {1} ミッション
		"PresentPanel_{0:D3}",			//ミッションパネル画像{0} カテゴリ
		"Loading_{0:D3}",				//バトルローディング
		"PanelMissionBanner_{0:D3}",	//ミッションパネルの背景
		"GameStory_{0:D3}.txt",			//ゲームストーリー台詞ファイル
		"GameTutorial_{0:D3}.txt",		//チュートリアル
		"IdolSpeak_{0:D3}.txt",			//アイドル会話データ格納用
		"CharmName_{0:D3}_{1:D}",		//チャーム名アイコン{0} SSRFLG {1} 属性
		"SkillName_{0:D3}",				//チャームスキル名{0} ID No
		"CharmSkill_{0:D3}",			//チャームスキル効果{0} ID No
		"Maintenance_{0:D3}",			//メンテナンス
		"Banner_{0:D4}_S",				//イベントバナー
		"rival{0:D4}",					//ライバル新方法
		"LogName.txt",					// 指定用ログネームモジュール
		"PeriodEventBack_{0:D3}",		// 実装予定しているが該当する項目がない
		"PeriodEventBanner_{0:D3}",
		"PeriodEventGuide_{0:D2}_{1:D2}",
		"PeriodEventTrend_{0:D2}_{1:D2}",
		"EventStoryBanner_{0:D3}",		// 実装予定しているが該当する項目がない
				
		"GachaTitle_{0:D}",						//ガチャ演出用タイトルバナー
		"IdolSelectName_{0:D3}",				//アイドルネーム
		"BattleName_{0:D3}",					// VS画面キャラ名
		"ExchangeBanner_{0:D3}",				// 交換バナー
		"Game_NotesLine_{0:D3}_N",				// ゲーム画面ライン
		"ViewingSound_{0:D3}.ogg",				//楽曲データのミニバンドル
		"RivalBack_{0:D3}",						//レイド画像名
		"GachaTicket_{0:D3}_{1:D3}",				//ガチャチケット設定		
		"PeriodEventBannerDress_{0:D3}",		//期間限定イベントバナー（新方式）		
	};

    /// <summary>
    /// URLを利用したアセットファイル名
    /// </summary>
    /// <returns>The asset file name.</returns>
    /// <param name="nameType">Name type.</param>
    public string GetAssetFileName( int nameType, params int[] id )
	{
		string loadUrl = AssetFileName[nameType];
		
		switch( id.Length )
		{
			case 1: //取得可能できる上限数１
				loadUrl = string.Format( loadUrl,id[0] );
				break;
			case 2: //取得可能できる上限数２
				loadUrl = string.Format( loadUrl, id[0], id[1] );
				break;
			case 3:
				loadUrl = string.Format( loadUrl, id[0], id[1], id[2] );
				break;
		}
		return loadUrl;
	}


	public string GetAssetFileName( int nameType, int id )
	{
		string loadUrl = AssetFileName[nameType];
		loadUrl = string.Format( loadUrl, id );
		return loadUrl;
	}
	
	public string GetAssetFileName( int nameType, int id, int id2 )
	{
		string loadUrl = AssetFileName[nameType];
		loadUrl = string.Format( loadUrl, id, id2 );
		return loadUrl;
	}
	
	
	public string GetPrefabFilename( int nameType, params int[] id )
	{
		string loadFileName = PrefabFileName[nameType];

		switch( id.Length )
		{
			case 1: //取得可能できる上限数１
				loadFileName = string.Format( loadFileName,id[0] );
				break;
			case 2: //取得可能できる上限数２
				loadFileName = string.Format( loadFileName, id[0], id[1] );
				break;
			case 3:
				loadFileName = string.Format( loadFileName, id[0], id[1], id[2] );
				break;
		}
		return loadFileName;
	}


	public string GetPrefabFilename( int nameType, int id )
	{
		string loadFileName = PrefabFileName[nameType];
		loadFileName = string.Format( loadFileName, id );
		return loadFileName;
	}
	
	public string GetPrefabFilename( int nameType, int id, int id2 )
	{
		string loadFileName = PrefabFileName[nameType];
		loadFileName = string.Format( loadFileName, id, id2 );
		return loadFileName;
	}

	//ストーリーのキャラ名取得
	public string GetAssetFileNameOfStoryMyCharaName()
	{
		return AssetFileName[(int)ASSET_FILE_NAME.MY_CHAR_NAME];
	}

	//ストーリーのキャラ名取得
	public string GetPrefabFileNameOfStoryMyCharaName()
	{
		return PrefabFileName[(int)ASSET_FILE_NAME.MY_CHAR_NAME];
	}

	//utherからのwebリクエスト
	public string GetWebURL( int webType, int id = 0 )
	{
		string loadUrl = string.Empty;
		string loadFileName = string.Empty;

		DateTime week = System.DateTime.Now;
		
		loadFileName = string.Format( "{0}{1}{2}{3}{4}{5}{6}", string.Empty,week.Year,week.Month,week.Day,week.Hour,week.Minute,week.Millisecond );

		if( webType == (int)WEB_URL.SERVICE )
		{
			loadUrl = "https://publisher.example/privacy/app_ij_Android/";
		}
		else if( webType == (int)WEB_URL.SERVICE_NONFRAME ) //フレームなし
		{
			loadUrl = "http://site.example/ijapi/androidrule";
		}		
		else if( webType == (int)WEB_URL.INQUIRE )
		{
			loadUrl = "https://publisher.example/app_contact/";
		}
		else if( webType == (int)WEB_URL.LEGALLY )
		{
			loadUrl = "https://publisher.example/privacy/rights_ij/";
		}
		else if( webType == (int)WEB_URL.GATYA )
		{
	 		loadUrl = string.Format(mainUrl + "IdolIncident/web/Dress/" + webUrl[webType] + "?"+ loadFileName , id );
		}
		else
		{
	 		loadUrl = mainUrl + "IdolIncident/web/" + webUrl[webType] + "?" + loadFileName;
		}

		return loadUrl;
	}

	private string[] webUrl = new string[]{
		"service.html",			//利用規約
		"inquire.html",			//お問い合わせ
		"help.html",			//ヘルプ
		"FAQ.html",				//FAQ
		"copyright.html",		//著作権情報
		"Transactions.html",	//特定商取引法
		"Funds.html",			//資金決済法
		string.Empty,			//表示
		"Dress{0:D}.html",		//ガチャ
	};

	/// <summary>
	/// 再生時のBGMファイル名取得
	/// </summary>
	/// <returns>The bgm filename.</returns>
	/// <param name="id">Identifier.</param>
	public string GetBgmFilename( int id )
	{
		
		string loadFileName = string.Format( "BGM_{0:D3}", id );
		return loadFileName;
	}
	
	/// <summary>
	/// 再生時のSEファイル名
	/// </summary>
	/// <returns>The se filename.</returns>
	/// <param name="id">Identifier.</param>
	public string GetSeFilename( int id )
	{	
		string loadFileName = string.Format( "SE_{0:D3}", id );
		return loadFileName;
	}
	
	/// <summary>キャラの Idle アニメーションを取得
	/// 
	/// 乱数を元に確率で取得するためコードで確率設定を行っている
	/// このため制限もかけている
	/// 引数で行ってもいいが、今のところそういった制限はないので作っていない
	/// マジックナンバーなので将来的にはフラグなり、別アニメーションを指定した時間で確率を最大でどうかすのが
	/// 正しいかも
	///  0 まばたき
	///  2 深呼吸
	///  3 あくび
	///  4 伸び
	/// </summary>
	/// <returns>アニメーション種類</returns>
	public int Get3DCharAnimation( int[,] arr )
	{
		int amotionType = 1;
		
		int randomValue = (int)( UnityEngine.Random.value * 100 );
		int totalValue = 0;
		for(int i = 0; i < arr.GetLength(0); i++ )
		{
			totalValue += arr[i,2];
			if( randomValue <= totalValue )
			{
				amotionType = arr[i,1];
				break;
			}
		}
		
		return amotionType;
	}
	
	public delegate void onComplete();
	public delegate bool onCompleteBool();

	// ミリ秒単位でのビジーwaitを行う
	public IEnumerator CallWaitSec( int sec, onComplete callback )
	{
		if( m_callWaitSecFlg == false )
		{
			m_callWaitSecFlg = true;
			int time = 0;
			int endTime = sec;
			while( time <= endTime )
			{
				time += (int)( Time.deltaTime * 1000 );
				yield return 0;
			};
			
			callback();
			m_callWaitSecFlg = false;
		}
	}

	public IEnumerator CallMove( int sec,
								 onComplete MoveOut,
								 onComplete SetUp,
								 onCompleteBool LoadCheck,
								 onComplete MoveIn,
								 BaseConnect connect
	)
	{
		int time = 0;
		int endTime = sec;
		if( m_callMoveFlg == false )
		{
			setTk2dUIManagerTouchEnable( false );
			
			m_callMoveFlg = true;

			//現状があれば削除
			if( MoveOut != null )
			{
				MoveOut();
			}
			
			//ミリ秒単位待ち
			while( time <= endTime )
			{
				time += (int)( Time.deltaTime * 1000 );
				yield return 0;
			};
			
			//コネクト処理待ち
			if( connect != null )
			{
				while( connect.GetLoadState() == 1 )
				{
					yield return 0;
				}
				
				if( connect.GetLoadState() == 3 )
				{
					//エラー処理
					m_callMoveFlg = false;
					yield break;
				}
				
				time = 0;
				endTime = 100;
				while( time <= endTime )
				{
					time += (int)( Time.deltaTime * 1000 );
					yield return 0;
				};
			}
			
			//生成処理
			if( SetUp != null )
			{
				SetUp();
			}
			
			//完了待ちの必要があれば待つ
			if( LoadCheck != null )
			{
				while( LoadCheck() == false )
				{
					//完了まで待ち
					yield return 0;
				};
			}

			//画面遷移処理
			if( MoveIn != null )
			{
				MoveIn();
			}

			yield return 0;

			m_callMoveFlg = false;
			
			setTk2dUIManagerTouchEnable( true );
		}

	}
		
#if !LOAD_アセットの更新処理_LOCAL
	private Dictionary< string, uint > CRCListDic = new Dictionary< string, uint >();
	private Dictionary< string, uint > CRCUpdateListDic = new Dictionary< string, uint >();
	private Dictionary< string, uint > CRCDiffUpdateListDic = new Dictionary< string, uint >();

	public bool[] IsAssetUpdate( string crcData, string crcDiffData )
	{
		bool[] isUpdate = new bool[2];

		if( PlayerPrefs.HasKey( CRCVerPrefsName.CRCVer.ToString() ) )
		{
			//アセット更新があればセーブを更新するため起動時にこの処理を呼ぶ
			if( PlayerPrefs.GetInt( CRCVerPrefsName.CRCVer.ToString() ) < GetCRCLatestVer( crcData ) )
			{
				isUpdate[0] = true;
			}
		}
		else
		{
			isUpdate[0] = true;
		}

		if( PlayerPrefs.HasKey( CRCVerPrefsName.CRCDiffVer.ToString() ) )
		{
			//アセット更新があればセーブを更新するため起動時にこの処理を呼ぶ
			if( PlayerPrefs.GetInt( CRCVerPrefsName.CRCDiffVer.ToString() ) < GetCRCLatestVer( crcDiffData ) )
			{
				isUpdate[1] = true;
			}
		}
		else
		{
			isUpdate[1] = true;
		}

		return isUpdate;
	}

	public float AvailableStorageMB
	{
		get
		{
			AndroidJavaObject statFs = new AndroidJavaObject( "android.os.StatFs", Application.temporaryCachePath );
			long blocks = statFs.Call<long>("getAvailableBlocksLong");
			long size = statFs.Call<long>("getBlockSizeLong");
			long availableBytes = blocks * size;
			return availableBytes / ( 1024L * 1024L );
		}
	}
	
	//contains[Ver.XX]を比較することを前提　負数を入れると闇落ちする
	public int GetCRCLatestVer( string crcData )
	{
		if( string.IsNullOrEmpty( crcData ) )
		{
			return 0;
		}

		string bufVer = "[Ver.";
		int startIndex = crcData.IndexOf( bufVer ) + bufVer.Length;
		int valueBuffer = crcData.IndexOf( "]", startIndex ) - startIndex;
		int checkVer = int.Parse( crcData.Substring( startIndex, valueBuffer ) );

		return checkVer;
	}

	//ローカルにCRCリスト保存用テキストファイルが存在するか
	//ゲーム開始時にローカルに無い場合はリストを作成する
	public bool GetLocalCRCList()
	{
		Debug.Log( LoadingScene.CRC_LIST_TEXT_PATH );
		return File.Exists( LoadingScene.CRC_LIST_TEXT_PATH );
	}

	public IEnumerator FirstLoadCRCList( AssetBundleManager assetBundleManager )
	{
		string crcText = string.Empty;

		AssetBundleData crcAssetBundleData = assetBundleManager.BeginLoadNoCache( assetUrl + "CRC/assetbundleupdatelist", "AssetBundleUpdateList", 1, null );
		while( crcAssetBundleData._asset == null && string.IsNullOrEmpty( crcAssetBundleData._error ) ) yield return null;
		
		if( crcAssetBundleData._asset != null )
		{
			crcText = ((TextAsset)crcAssetBundleData._asset ).text;
			assetBundleManager.RemoveAsset( crcAssetBundleData._id );
			LoadingScene.SetUpdateList( crcText, out CRCListDic );

			yield return null;
			yield return LoadUpdateCRCList( assetBundleManager );
			
			//テキストファイルにCRCリストの保存を行う
			//リリース時移行には上書きしないようにする
			if( ! GetLocalCRCList() )
			{
				SaveLocalCRCList();
			}
		}
	}

	public IEnumerator LoadUpdateCRCList( AssetBundleManager assetBundleManager )
	{
		//抜粋CRCリストのロード
		string crcText = string.Empty;

		AssetBundleData crcAssetBundleData = assetBundleManager.BeginLoadNoCache( assetUrl + "CRC/assetbundledifferenceupdatelist", "AssetBundleDifferenceUpdateList", 1, null );
		while( crcAssetBundleData._asset == null && string.IsNullOrEmpty( crcAssetBundleData._error ) ) yield return null;
		
		if( crcAssetBundleData._asset != null )
		{
			crcText = ((TextAsset)crcAssetBundleData._asset ).text;
			assetBundleManager.RemoveAsset( crcAssetBundleData._id );
			//テキストファイルのロード
			LoadingScene.SetUpdateList( crcText, out CRCUpdateListDic );
			//取得済みのリストと比較を行い、更新リストを作成
			yield return null;
			SetUpdateCRCList( out CRCDiffUpdateListDic );
		}
	}

	//テキストファイルにCRCリストの保存を行う
	//リリース時移行には上書きしないようにする
	public void SaveLocalCRCList()
	{
		string addr = string.Empty;
		using( StreamWriter sw = new StreamWriter( LoadingScene.CRC_LIST_TEXT_PATH ) )
		{
			foreach( KeyValuePair <string, uint> kvp in CRCListDic )
			{
				addr = kvp.Key.Substring( assetUrl.Length );
                sw.WriteLine( string.Format( "{0},{1};", addr, kvp.Value ) );
            }
		}
		
		Debug.Log( "CRCリストをローカルに保存しました" );
	}

	//テキストファイルにCRCリストの追記を行う
	private void UpdateLocalCRCList( string key, uint value )
	{
		using( StreamWriter sw = new StreamWriter( LoadingScene.CRC_LIST_TEXT_PATH, true ) )
		{
			sw.WriteLine( string.Format( "{0},{1};", key, value ) );
		}
		
		Debug.Log( "CRCリストが更新されました" );
	}

	//テキストファイルからCRCリストの読み込み
	public void LoadLocalCRCList()
	{	
		using( StreamReader sw = new StreamReader( LoadingScene.CRC_LIST_TEXT_PATH ) )
		{
			LoadingScene.SetUpdateList( sw.ReadToEnd(), out CRCListDic );
		}
	}
	
	//CRCリストを比較し、更新リストを作成する
	private void SetUpdateCRCList( out Dictionary< string, uint > outputDic )
	{
		outputDic = new Dictionary< string, uint >();

		bool isCompareCRC = false;
		
		foreach( KeyValuePair <string, uint> kvp in CRCUpdateListDic )
		{
			if( CRCListDic.ContainsKey( kvp.Key ) == false )
			{
				outputDic.Add( kvp.Key, kvp.Value );
			}
			else if( CRCListDic[kvp.Key] != kvp.Value )
			{
				outputDic.Add( kvp.Key, kvp.Value );
				CRCListDic.Remove( kvp.Key );

				isCompareCRC = true;
			}
		}

		if( outputDic.Count > 0 )
		{
			Debug.Log( "更新アセットが存在します" );
		}
		
		if( isCompareCRC || ! GetLocalCRCList() )
		{
			SaveLocalCRCList();
		}
	}

	public bool ContainUpdateAsset( string url )
	{
		return CRCDiffUpdateListDic.ContainsKey( url );
	}
	
	public void UpdateCRC( string url )
	{
		UpdateLocalCRCList( url.Substring( assetUrl.Length), CRCDiffUpdateListDic[ url ] );
		CRCDiffUpdateListDic.Remove( url );
	}
#endif



	/// <summary>
	/// 端末の画面比率に合わせたカメラ設定
	/// </summary>
	public void CameraFitCheck( tk2dCamera camera )
	{
		Debug.Log( "スクリーンh = " + Screen.height + " スクリーンw =" + Screen.width );
		//ratio
		int scw = Screen.width;
		int sch = Screen.height;

		int gcd = getGcd( sch, scw );
		int sw = scw / gcd;
		int sh = sch / gcd;

		Debug.Log( "sw = " + sw + " sh = " + sh );

		if( sw == 4 && sh == 3 )
		{
			camera.CurrentResolutionOverride.autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitWidth;
		}
	}
	
	public int getGcd( int scH, int scW )
	{
		int a = scW;
		int b = scH;
		int sw = Screen.width;
		int sh = Screen.height;
		int bufA = a;
		int bufB = b;
		int temp = 0;
		
		while( bufA != 0 && bufB != 0 )
		{
			if( bufA < bufB )
			{
				temp = bufB % bufA;
				bufB = temp;
				temp = bufA;
			}
			else
			{
				temp = bufA % bufB;
				bufA = temp;
				temp = bufB;	
			}
		}
		return temp;
	}

	//ダイアログ
	private bool m_dialogOpenFlg = false;
	public bool g_dialogOpenFlg 
	{
		set
		{
			m_dialogOpenFlg = value;
			if( value == true )
			{
				Debug.Log( "Dialog:Open" );
			}
			else
			{
				Debug.Log( "Dialog:Close" );
			}
		}
		get{ return m_dialogOpenFlg; }
	}

	private int m_dialogOpenCount = 0;
	public int g_dialogOpenCount
	{ 
		set
		{ 
			m_dialogOpenCount = value; 
				
				//0によって変更をかける
				if( m_dialogOpenCount == 0 )
				{
					//ダイアログ状態を閉じた判定にする
					g_dialogOpenFlg = false;
				}
				else
				{
					//ダイアログ状態を開いた判定にする
					g_dialogOpenFlg = true;
				}
				Debug.Log( "DialogCount:" + value );
			}
		get{ return m_dialogOpenCount; }
	}
	
	//シーンが変更した時にダイアログ状態を閉じたにする
	public void ResetDialogOpenData()
	{
		g_dialogOpenCount = 0;
	}
	
	//アイドル選択テキストデータ
	public List<ScrollDialog.Sort_Type3> g_selectRadioButton;
	
	public bool g_FirstHomeCameFlag { get; set; }

	public enum TimeZone
	{
		NONE = 0,
		MORNING,
		NOON,
		EVENING,
		NIGHT,
	}

	//フレンドキャラクター用
	public int getTimeZone( string timeCurrentStr ){
		DateTime timeCurrent = System.DateTime.Parse ( timeCurrentStr );

		TimeZone timeZone = TimeZone.NONE;

		if( timeCurrent.Hour >= 5 && timeCurrent.Hour <= 10 )
		{
			//時間から現在の時間帯を算出　朝
			timeZone = TimeZone.MORNING;
		}
		else if( timeCurrent.Hour >= 11 && timeCurrent.Hour <= 14 )
		{
			//時間から現在の時間帯を算出　昼
			timeZone = TimeZone.NOON;
		}
		else if( timeCurrent.Hour >= 15 && timeCurrent.Hour <= 19 )
		{
			//時間から現在の時間帯を算出　夕方
			timeZone = TimeZone.EVENING;
		}
		else
		{
			//時間から現在の時間帯を算出　夜
			timeZone = TimeZone.NIGHT;
		}
		return (int) timeZone;
	}
	
	/// <summary>
	/// オリ方式でのアップデートチェック
	/// </summary>
	/// <returns>true: 更新ページへ遷移
	/// false: 普通にゲーム開始</returns>
	/// <param name="version">メンテナンス情報で取得するアプリのバージョン</param>
	public bool ApplicationUpdateCheck( string version )
	{
		//NULL、StringEmptyチェック
		if ( string.IsNullOrEmpty( version ) || string.IsNullOrEmpty( Application.version ) )
		{
			return false;
		}
				
		//バージョンが一致していたら処理を返す
		if( Application.version == version )
		{
			return false;
		}
				
		int[] appVerData = new int[ 3 ];
		int[] vers = new int[ 3 ];
				
		//アプリのバージョンを解析
		if ( !VersionDataCheck( Application.version, ref appVerData ) )
		{
			return false;
		}
				
		//アプリ側で持ってるバージョンを解析
		if ( !VersionDataCheck( version, ref vers ) )
		{
			return false;
		}
				
		//バージョンをチェックして一つでも違うものだったらダメ
		//この部分はStings.txtに記載されている部分なので
		//変えるならば本体とサーバを両方アップデートして変える必要あり下手にいじるのは禁止
		//Version Check
		for( int i = 0; i < 3; i++ )
		{
			if( appVerData[i] < vers[i] )
			{
				return true;
			}
			if( appVerData[i] > vers[i] )
			{
				return false;
			}
		}

		return false;
	}
	
	//アプリバージョンの比較
	//バージョンの数値化処理
	private bool VersionDataCheck( string version, ref int[] versionList )
	{
		Debug.Log( "ver = " + version );
		string[] vers = version.Split( '.' );
		if (vers == null)
		{
			return false;
		}
		if( vers.Length != 3 )
		{
			//例外
			return false;
		}
		
		for( int i = 0; i < vers.Length; i++ )
		{
			if( ! System.Int32.TryParse(vers[i], out versionList[i]))
			{
				return false;
			}
		}
		return true;
	}
	
	//アプリ更新ページ遷移
	public void UpdatePageRequest()
	{
		Application.OpenURL( string.Format( "https://play.google.com/store/apps/details?id={0}", Application.bundleIdentifier ) );
	}
}
