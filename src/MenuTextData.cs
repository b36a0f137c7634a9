/*
 * Holds support menu strings in a static array, in TextIndex order.
 */
using UnityEngine;

public class MenuTextData : MonoBehaviour
{
	public enum TextIndex
	{
		SUPPORT_TITLE = 0,
		SUPPORT_SUB_TITLE,
		SUPPORT_CHAR_MESSAGE,
	}

	public static string[] TextData = new string[] {
		"サポート",
		"フレンド情報を確認することができます",
		"お問い合わせなどは\nこちらから選択してください",
	};
}
