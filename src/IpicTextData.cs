/*
 * Maps each TextIndex member, in order, to one request text.
 */
using UnityEngine;

public class IpicTextData
{
	public enum TextIndex
	{
		IPIC_REQUEST_FAN,
		IPIC_REQUEST_ITEM,
		IPIC_REQUEST_COIN,
		/// <summary>
		/// Its string holds {0:G}, so callers must pass one argument to string.Format.
		/// </summary>
		IPIC_REQUEST_TIME,
		IPIC_REQUEST_CHECK,
	}

	//IPIC
	public static string[] TextData = new string[]
	{
		"アイドル議員活動をして\n支持者を獲得します",
		"アイドル議員活動をして\nアイテムを獲得します",
		"アイドル議員活動をして\nコインを獲得します",
		"リクエスト実行中  完了まであと{0:G}です",
		"リクエストは送信済みです",
	};
}
