/*
 * Holds static label tables. TextIndex has one member per TextData entry, in the same order, so
 * (int)member gives the matching label. The difficulty and attribute tables both start with an
 * empty entry at index zero.
 */
using UnityEngine;

public class CommonTextData{

	static public string[] TextData = {
		"分",
		"時間",
		"日",
		"あと",
		"マネージャー",
		"個",
		"コイン",
		"着",
		"レベル",
		"活力",
		"対戦バッジ",
		"フレンド上限",
		"全回復",
		"絆レベル",
		"絆アピール上昇率",
		"絆ボーナス",
		"アピールポイント",
		"チャームボーナス",
		"pt",
		"ランク",
		"アイドルスキル",
		"獲得称号",
		"アイテム",
		"ドレス",
		"ジェム",
		"桜ジェム",
		"フレンドP",
		"無期限",
		"合計",
		"無料",
		"有料",
		"改良P",
		"位",
		"討伐バッジ"
	};

	/// <summary>
	/// To add a label, insert the string and the enum member at the same position, or every later
	/// label shifts.
	/// </summary>
	public enum TextIndex{
		MINUTES,
		HOURS,
		Days,
		Remn,
		Manager,
		Num,
		Coin,
		Wear,
		Level,
		Energy,
		BattleBadge,
		FriendMax,
		AllHeal,
		BondLevel,
		BondUp,
		BondBonus,
		AppealPoint,
		CharmBonus,
		PT,
		RANK,
		IdolSkill,
		TitleGet,
		Item,
		Dress,
		Jem,
		SakuraJem,
		FriendPoint,
		Indefinitely,
		Total,
		Free,
		Charge,
		ImprovePt,
		RankNumber,
		SubduePoint
	}

	static public string[] DifficultyTextData = {
		string.Empty,
		"Easy",
		"Normal",
		"Hard",
		"Incident"
	};

	static public string[] AttTextData = {
		string.Empty,
		"キュート",
		"ポップ",
		"クール",
		"ピュア",
		"チアフル"
	};
}
