/// <summary>
/// ゲーム全体で使う定義
/// </summary>
public class GlobalDefine
{
	/// <summary>
	/// ホームキャラの行動種別（キャラ動作表の1列目）
	/// </summary>
	public enum HomeCharAc
	{
		MOVE = 1,		//移動
		MOTION = 2,		//モーション
	}

	/// <summary>
	/// ホームのモーションシーン番号（キャラ動作表の2列目と同じ番号）
	/// 会話モーションは会話する位置の動作表のモーション（6番目の位置：16-18、12番目の位置：29-31）
	/// </summary>
	public enum HomeMotion
	{
		TOUCH_STANDBY = 10,				//タッチ後の待機
		SERIHU_TEST = 11,				//セリフ
		TALKMODE_RIN_LOOK = 16,			//会話：見る
		TALKMODE_RIN_SURPRISED = 17,	//会話：驚く
		TALKMODE_RIN_NOD = 18,			//会話：うなずく
		TALKMODE_KYON = 20,				//会話：キョロキョロ
		TALKMODE_MAKI_CROSSARM = 29,	//会話：腕組み
		TALKMODE_MAKI_ANGRY = 30,		//会話：怒る
		TALKMODE_MAKI_ANGRY2 = 31,		//会話：怒る２
	}

	/// <summary>
	/// 表情
	/// </summary>
	public enum AniCsFace
	{
		Nomal = 1,
	}

	/// <summary>
	/// メニューステータス（udMnf の添字）
	/// </summary>
	public enum MenuStatusType
	{
		UdMnf = 0,
	}

	/// <summary>
	/// udMnf[UdMnf] のビット
	/// </summary>
	public enum UdMnfBaseParam
	{
		UD_MNF_0_SUPPORT = 1 << 0,	//応援
		UD_MNF_1_VERSUS = 1 << 1,	//対戦
	}

	/// <summary>
	/// ガチャ演出フラグ（dgdGf の値、int の switch で使うため定数）
	/// </summary>
	public static class GachaProducitonFrag
	{
		public const int NEW = 0;		//新規
		public const int SEWING = 1;	//縫製
		public const int IMPROVED = 2;	//限界突破
	}

	/// <summary>
	/// レイドの攻撃種別
	/// </summary>
	public enum BattleType
	{
		EVENT_RAID_RIP_BOSS_ATK = 1,		//通常攻撃
		EVENT_RAID_RIP_QUADRUPLE_ATK = 2,	//４倍攻撃
		EVENT_RAID_RIP_ALL_BOSS_ATK = 3,	//初回攻撃
	}

	/// <summary>
	/// レイド開始種別（BattleStartRaidData.m_raidFlg）
	/// </summary>
	public enum EventRaidList
	{
		EVENT_RAID_RIP = 1,
	}

	/// <summary>
	/// レイド応援状態（ersresUs の値）
	/// </summary>
	public enum RaidSupportStatus
	{
		RAID_SUPPORT_NONE = 1,		//未参戦（new）
		RAID_SUPPORT_COMPLETE = 2,	//応援済み
	}

	/// <summary>
	/// ServerErrorText のエラー番号
	/// </summary>
	public enum ErrorMessage
	{
		ERROR_MESSAGE_130 = 130,	//レイドボス一時退却中
	}
}
