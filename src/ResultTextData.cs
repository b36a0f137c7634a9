/*
 * Holds result-screen messages in TextIndex order; entries with {0:G} or {1:G} are format strings
 * expecting one or two arguments.
 */
using UnityEngine;

public class ResultTextData : MonoBehaviour {

	public enum TextIndex
	{
		RESULT_RIVALAPPEAR = 0,
		RESULT_SPLIVE_CUTIN,
		RESULT_INFO_RIVAL,
		RESULT_INFO_SPLIVE,
		RESULT_INFO_FEVER,
		RESULT_GETITEM,
	}
	
	public static string[] TextData = new string[]{
		"「{0:G}」が出現しました！",
		"「{0:G}」のスペシャルライブが開催されました！",
		"「{0:G}」を\nプレイしてライバルのアピール力を0にしましょう！",
		"「{0:G}：{1:G}」を\nプレイしてクリア条件を達成しましょう！",
		"フィーバータイムに突入すると、ライブ演説で\n取得できるアイテムのドロップ率が増加します",
		"※いずれか1つをランダムで獲得"
	};
}
