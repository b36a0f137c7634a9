/// <summary>
/// アセットの読み込みの区分
/// </summary>
public class LoadAssetBaseClass {
	// ファイル名の種類（GlobalManager.GetAssetFileName / GetPrefabFilename の番号）
	// GAME はゲーム中に読むアセットのバージョン
	public enum FORMAT_RESOURCE_TYPE {
		GAME = 1,
		SOUND = (int)GlobalManager.ASSET_FILE_NAME.BGM,
		VOICE = (int)GlobalManager.ASSET_FILE_NAME.VOICE,
		PROFILE = (int)GlobalManager.ASSET_FILE_NAME.BATTLE_VS_NAME,
	}

	// BGMの番号
	public enum FORMAT_SOUND_TYPE {
		BC = (int)GlobalManager.BGM_FILE_NAME.BGM_004,		// ライバルパート（対決）
	}
}
