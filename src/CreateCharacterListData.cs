using UnityEngine;

/// <summary>
/// 楽曲ムービーで生成するキャラクターリストの並び.
/// </summary>
public class CreateCharacterListData
{
	// 生成順(0から7)
	public enum INDEX
	{
		MAIN,					// メイン.
		SUB1,					// サブ1.
		SUB2,					// サブ2.
		MAIN_SUCCESS,			// メイン(チャーム成功).
		MAIN_FAILED,			// メイン(チャーム失敗).
		SUB1_SUCCESS,			// サブ1(チャーム成功).
		SUB2_SUCCESS,			// サブ2(チャーム成功).
		MAIN_CHARM_EFFECT,		// メイン(チャーム演出用).
	}
}
