using UnityEngine;

/// <summary>
/// 3D関連の設定.
/// </summary>
public static class Setting3D
{
	// パーツタイプ(CharacterDefinition.PARTS_TYPE_*)ごとの読み込み方法 1:アセットバンドル それ以外:内部リソース
	public static int[] PARTS_LOAD_TYPE = { 1, 1, 1, 1, 1, 1, 1, 1, 1 };
}
