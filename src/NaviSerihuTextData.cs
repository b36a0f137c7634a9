/*
 * Holds navigator lines indexed by casting TextIndex to int, with six members for six rows.
 */
using UnityEngine;

public class NaviSerihuTextData
{
	public enum TextIndex
	{
		/// <summary>
		/// Its row takes three format arguments, the first an integer because of D, and embedded
		/// newlines split the text into lines.
		/// </summary>
		PANELMISSION_GET,
		PANELMISSION_END,

		STORYSELECT_NAVI,

		DRESSIMPROVE_NAVI,

		SUPPORT_NAVI,
		SUPPORT_CHAR_MESSAGE,
	}


	public static string[] TextData = new string[]
	{
		//PANELMISSION_GET,// 0-
		"{0:D}枚目のパネルをクリアすると\n【{1:G}】\n{2:G}が\nもらえますよ！",

		//PANELMISSION_END,
		"{0:G}ミッションはこれで終了です！\n引き続きゲームを楽しんでください\nね！",

		//STORYSELECT_NAVI
		"閲覧したいストーリーを選ん\nでください",

		//DRESSIMPROVE_NAVI
		"ドレスの改良や売却、所持し\nているドレスを確認すること\nができます",

		//SUPPORT_NAVI
		"桜ジェム、活力、バッジの回\n復を行うことができます",

		//SUPPORT_CHAR_MESSAGE
		"お問い合わせなどは\nこちらから選択してください",
	};
	
}
