/*
 * Keeps the dress-screen texts in an array indexed by casting TextIndex to int; each row is
 * preceded by its member's name as a comment.
 */
using UnityEngine;

public class IdolTextData 
{
	public enum TextIndex
	{
		DRESS_IMPROVE,
		DRESS_SELL,
		DRESS_LIST,
		DRESS_CHANGE,
		DRESS_CHANGE_SUB,

		DRESSCHANGE_NAVI,
	}
	
	
	public static string[] TextData = new string[]
	{
		//DRESS_IMPROVE,
		"改良ポイントを使ってドレスを改良できます",

		//DRESS_SELL,
		"所持しているドレスを改良ポイントに交換できます",

		//DRESS_LIST,
		"所持しているドレス一覧を見ることができます",

		//DRESS_CHANGE
		"ドレス交換所",

		//DRESS_CHANGE_SUB
		"アイテムとアイドル議員のドレスを交換することができます",

		//DRESSCHANGE_NAVI,
		"所持しているアイテムと\nドレスを交換することが\nできます"
	};	
}
