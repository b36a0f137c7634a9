/*
 * Holds sort and display option labels; most arrays pair with an enum of the same order, while
 * SortType1, SortAtt and UpDown have no enum here.
 */
using UnityEngine;

public class SortTextData
{

	public static string[] SortType1 = new string[]
	{
		"並び替え",
		"絆Lv",
		"アピールポイント",
		"属性アピールポイント",
		"チャームポイント",
		"アイドルランク",
		"プレイヤーレベル",
		"プレイヤーランク",
		"VSランク",
		"友好レベル",
		"最終ログイン",
		"レアリティ",
		"属性(ドレス)",
		"ドレスシリーズ",
		"ドレススキル",
		"ドレスLv",
		"縫製値",
		"オシャレポイント",
		"キュートアピール",
		"ポップアピール",
		"クールアピール",
		"ピュアアピール",
		"チアフルアピール",
	};
	
	/// <summary>
	/// Row 0 is the all-attributes choice, followed by five attribute rows.
	/// </summary>
	public static string[] SortAtt = new string[]
	{
		"全属性",
		
		"キュートアピール",
		"ポップアピール",
		"クールアピール",
		"ピュアアピール",
		"チアフルアピール",
	};
	
	/// <summary>
	/// Row 0 is empty, so only indexes 1 and 2 yield visible labels.
	/// </summary>
	public static string[] UpDown = new string[]
	{string.Empty,"昇順","降順"};
	
	public enum PRIORITY_STATAS
	{
		ALL_STATUS,
		APLEAL_POINT,
		CHARM_BONUS,
	}
	
	public static string[] PriorityStatas = new string[]
	{
		"合計ステータス",
		"アピールポイント",
		"チャームボーナス",
	};
	
	/// <summary>
	/// NON pairs with the empty first row of TimeText, and the other members map to rows 1 to 4.
	/// </summary>
	public enum TIME_TEXT_INDEX
	{
		NON,
		TIME_1,
		TIME_6,
		TIME_12,
		TIME_24,
	}
	
	public static string[] TimeText = new string[]
	{
		string.Empty,
		"1時間",
		"6時間",
		"12時間",
		"24時間",
	};
	public enum LIVE_QUALITY_INDEX
	{
		HIGH,//ハイクオリティ
		MIDDLE,//ミドルクオリティ
		LOW,//ロークオリティ
	}
	public static string[] LiveQualityText = new string[]
	{
		"【ハイクオリティ】",
		"【ミドルクオリティ】",
		"【ロークオリティ】",
	};
	public static string[] LiveQualitySubText = new string[]
	{
		"全てのライブ演出を表示します",
		"一部の演出をカットし、ライブ演出を表示します",
		"全ての演出をカットし、背景を２Dで表示します",
	};
}
