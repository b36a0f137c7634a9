/*
 * Holds the friend-screen texts in one string array whose rows line up with a nested enum, so a
 * caller casts an enum member to int to pick its string.
 */
using UnityEngine;

public class FriendTextData : MonoBehaviour {

	/// <summary>
	/// Members must stay in the same order as the TextData rows, and both hold 29 entries;
	/// inserting a member without a matching string shifts every later lookup.
	/// </summary>
	public enum FriendTextIndex
	{
		FRIEND_TITLE = 0,
		SEND_TITLE,
		RECEPTION_TITLE,
		SEARCH_TITLE,
		
		FRIEND_SUB_TITLE,
		SEND_SUB_TITLE,
		RECEPTION_SUB_TITLE,
		SEARCH_SUB_TITLE,
		
		NON_FRIEND,
		NON_SEND,
		NON_RECEPTION,
		
		FRIEND_ID_SEARCH,
		ID_INPUT,
		
		DIALOG_FRIEND_RELEASE,
		
		DIALOG_FAVORITE,
		DIALOG_FAVORITE_RELEASE,
		
		DIALOG_SEND_RELEASE,
		DIALOG_RECEPTION,
		DIALOG_RECEPTION_RELEASE,
		
		DIALOG_FRIEND_MAX_PLAYER,
		DIALOG_FRIEND_MAX_OPPONENT,
		
		DIALOG_SEARCH_FLASE,
		
		DIALOG_FRIEND_SEND,
		DIALOG_FRIEND_ALREADY,
		DIALOG_FRIEND_APPLYING,

		SORT_TYPE_BTN_1,
		SORT_TYPE_BTN_2,
		ASCENDING_BTN_1,
		ASCENDING_BTN_2
		
	}
	
	/// <summary>
	/// Public static and not readonly, so any code can replace an entry, and every later reader
	/// sees the change.
	/// </summary>
	public static string[] TextData = new string[]
	{
		//--フレンドリスト画面
		"フレンド",
		"送信中の申請",
		"受信中の申請",
		"プレイヤー検索",
		
		"フレンド情報を確認することができます",
		"送信している申請を確認することができます",
		"受信している申請を確認することができます",
		"プレイヤーのID検索をすることができます",
		
		"フレンドがいません",
		"フレンド申請を出していません",
		"フレンド申請が届いていません",
		
		"ID検索でここにフレンドが表示されます",
		"ID入力",
		
		"フレンド解除しますか？",
		
		"お気に入り登録しますか？",
		"お気に入り解除しますか？",
		
		"送信中のフレンド申請を取り消しますか？",
		"フレンド申請を承認しますか？",
		"フレンド申請を拒否しますか？",
		
		"あなたのフレンドが最大です",
		"相手のフレンドが最大です",
		
		"存在しないIDです",
		
		"フレンド申請を送りますか？",
		"既にフレンドになっています",
		"フレンド申請中です",

		"プレイヤーレベル",
		"最終ログイン",
		"昇順",
		"降順"
	};
	
}
