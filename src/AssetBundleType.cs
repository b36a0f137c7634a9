/// <summary>
/// アセットバンドルの種類（GetAssetFileName/GetPrefabFilenameに渡す）
/// </summary>
public static class AssetBundleType
{
	//ニュース一覧バナー
	public const int AssetNewsListBanner = (int)GlobalManager.ASSET_FILE_NAME.NEWS_BANNER;
	//ニュース詳細画像
	public const int AssetTextImage = (int)GlobalManager.ASSET_FILE_NAME.NEWS_DETAIL;
}
