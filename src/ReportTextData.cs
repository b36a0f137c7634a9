/*
 * Holds present-list and receive-history strings in a static array whose positions match
 * TextIndex; some entries contain \n line breaks.
 */
using UnityEngine;

public class ReportTextData : MonoBehaviour
{
	public enum TextIndex
	{
		PRESENT_TITLE = 0,
		PRESENT_COMMENT,
		PRESENT_ATTENTION,
		PRESENT_ITEMCHECK,
		HISTORY_TITLE,
		HISTORY_COMMENT,
		HISTORY_ATTENTION,
		HISTORY_ITEMCHECK
	}

	public static string[] TextData = new string[] {
		"プレゼント一覧",
		"プレゼント一覧を確認することができます",
		"※受取期限が\n過ぎるとプレゼントは\n自動的に削除されます",
		"まだプレゼントを受け取っていません",
		"受け取り履歴",
		"プレゼントの受け取り履歴を確認することができます",
		"※受け取ってから\n１０日間の受け取り\n履歴が確認できます",
		"受け取り履歴がありません"
	};
}
