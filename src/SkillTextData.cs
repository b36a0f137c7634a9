/*
 * Skill names and descriptions are parallel arrays keyed by TEXT_INDEX, where NON maps to an empty
 * string at row 0.
 */
using UnityEngine;

public class SkillTextData : MonoBehaviour {

	public enum TEXT_INDEX
	{
		NON,
		SCORE_UP,
		COMBO_BONUS,
		PERFECT_SUP,
		COMBO_CONTINUATION,
		MONEY_UP,
		DROP_UP,
		BONDEXP_UP,
		SUPPORTER_UP
	};

	public static string[] SkillNameData = new string[]
	{ 
		string.Empty,
		"スコアアップ",
		"コンボボーナス",
		"パーフェクト支援",
		"コンボ継続",
		"資金アップ",
		"ドロップ率アップ",
		"絆expアップ",
		"支持者アップ"
	};

	public static string[] SkillCommentData = new string[]
	{ 
		string.Empty,
		"スコアアップ説明",
		"コンボボーナス説明",
		"パーフェクト支援説明",
		"コンボ継続説明",
		"資金アップ説明",
		"ドロップ率アップ説明",
		"絆expアップ説明",
		"支持者アップ説明"
	};

	/// <summary>
	/// Has its own four rows, not nine; {0:F} prints fixed-point, so 1.5 shows as 1.50 when the
	/// culture uses two default decimals.
	/// </summary>
	public static string[] CharmSkillEffect = new string[]
	{
		string.Empty,
		"ノーツスコア{0:F}倍",
		"コンボボーナス{0:F}倍",
		"ドレススキル発動率{0:F}倍",
	};
	
}
