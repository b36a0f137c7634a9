using UnityEngine;

/// <summary>
/// 3Dアセットバンドルの名前.
/// </summary>
public static class URL_3D
{
	// パーツカテゴリ(CharacterDefinition.PARTS_CATEGORY_*)ごとの衣装アセットバンドル名
	public static readonly string[] ASSETBUNDLE_NAMES_CHARACTER_PARTS = { "head_", "body_", "leg_", "shoes_" };

	// 家具タイプ(HomeItemManager.FURNITURES_TYPE_*)ごとのアセットバンドル名
	public static readonly string[] ASSETBUNDLE_NAMES_HOME_ITEM = { string.Empty, "home_", "furniture_large_", "furniture_middle_", "furniture_smalll_", "furniture_smallr_" };
}
