/*
 * Keeps a number-to-message table, built once by the static constructor, and returns the message
 * for a number.
 */
using System;
using System.Collections.Generic;

public class ClientErrorText
{
	// エラー文言の番号
	public enum DefineNum
	{
		CANT_CONNECT_SERVER = 4,	//読み込みに失敗しました
	}

	private static Dictionary<int, string> ErrorText;
	static ClientErrorText(){
		Dictionary<int, string> Table = new Dictionary<int, string>();
		Table.Add(1, "エラーが発生しました\nタイトルへ戻ります");
		Table.Add(2, "エラーが発生しました\n通信のリトライを行いますか?");
		Table.Add(3, "課金消費処理に失敗しました\nタイトルへ戻ります");
		Table.Add(4, "読み込みに失敗しました\nタイトルへ戻ります");
		ErrorText = Table;
	}

	public static string GetErrorText(int id){
		string ErrorMessage = "エラーが発生しました\nタイトルへ戻ります";
		try{
			// An unknown id throws, and the exception is swallowed, so the generic message above
			// is returned.
			ErrorMessage = ErrorText[id];
		}catch(Exception){

		}
		return ErrorMessage;
	}
}
