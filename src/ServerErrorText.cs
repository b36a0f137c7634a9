/*
 * Maps server error numbers to the messages shown to the player; the table is built once in the
 * static constructor.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// サーバーから返るエラー番号（state）の表示文言
/// </summary>
public class ServerErrorText
{
	private static Dictionary<int, string> ErrorText;
	static ServerErrorText(){
		Dictionary<int, string> Table = new Dictionary<int, string>();
		Table.Add(1, "通信エラーが発生しました\nタイトルへ戻ります");
		Table.Add(2, "セッションの有効期限が切れました\n再ログインします");
		Table.Add(3, "不正なリクエストです\nタイトルへ戻ります");
		Table.Add(4, "ただいまメンテナンス中です\nしばらくお待ちください");
		Table.Add(5, "アカウントに問題が発生しました\nお問い合わせください");
		Table.Add(11, "購入情報の確認に失敗しました");
		Table.Add(12, "購入処理に失敗しました");
		Table.Add(13, "既に購入処理が完了しています");
		Table.Add(130, "レイドボスは一時退却中です");
		ErrorText = Table;
	}

	/// <summary>
	/// 未定義の番号はエラー番号付きの汎用文言
	/// </summary>
	public static string GetErrorText(int code){
		// Default for numbers not in the table: code 7 gives the generic text ending in (7).
		string ErrorMessage = "エラーが発生しました(" + code + ")";
		if(ErrorText.ContainsKey(code)){
			ErrorMessage = ErrorText[code];
		}
		return ErrorMessage;
	}
}
