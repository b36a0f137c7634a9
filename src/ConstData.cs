/// <summary>
/// Numbers shared by the dress improvement effect scene: dress parts as the server sends them
/// (idiresDp), the asset/prefab name types of GlobalManager for the large dress images, the scene
/// pushed on the history, the SE ids for GetSeFilename and the SE channel.
/// </summary>
public class ConstData
{
	// 衣装の部位（DRESS_TYPE と同じ並び）
	public enum DressParts
	{
		HEAD = 1,
		BUST,
		LOWER_BODY,
		LEG,
	}

	// 衣装の大きい画像（GlobalManager.ASSET_FILE_NAME の GACHA_* と同じ番号）
	public enum AssetImageType
	{
		IMPROVEMENT_DRESS_BUST = (int)GlobalManager.ASSET_FILE_NAME.GACHA_BODY,
		IMPROVEMENT_DRESS_HEAD = (int)GlobalManager.ASSET_FILE_NAME.GACHA_HEAD,
		IMPROVEMENT_DRESS_LOWERBODY = (int)GlobalManager.ASSET_FILE_NAME.GACHA_LEG,
		IMPROVEMENT_DRESS_LEG = (int)GlobalManager.ASSET_FILE_NAME.GACHA_SHOES,
	}

	public enum PrefabType
	{
		IMPROVEMENT_DRESS_BUST = (int)GlobalManager.ASSET_FILE_NAME.GACHA_BODY,
		IMPROVEMENT_DRESS_HEAD = (int)GlobalManager.ASSET_FILE_NAME.GACHA_HEAD,
		IMPROVEMENT_DRESS_LOWERBODY = (int)GlobalManager.ASSET_FILE_NAME.GACHA_LEG,
		IMPROVEMENT_DRESS_LEG = (int)GlobalManager.ASSET_FILE_NAME.GACHA_SHOES,
	}

	// 戻り先シーン（SceneDataList.SCENE_ID.Idol）
	public enum Scene
	{
		IDOL_SCENE = (int)SceneDataList.SCENE_ID.Idol,
	}

	// SE番号（GetSeFilename）
	public enum SeType
	{
		DECISION = 2,
		DRESS_READY = 11,
	}

	// SEチャンネル
	public enum SeqChType
	{
		GANERAL = 0,
	}
}
