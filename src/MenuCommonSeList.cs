/// <summary>
/// メニュー共通のSE（GlobalManager.GetSeFilename の番号）
/// </summary>
public enum MenuCommonSeList {
	CANCEL = (int)GlobalManager.SE_FILE_NAME.SE_003,
}
