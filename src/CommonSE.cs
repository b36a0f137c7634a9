/// <summary>
/// 共通SE番号（GetSeFilenameに渡す）
/// </summary>
public static class CommonSE
{
	//ポップアップ・決定
	public const int SeCommonPopup = 2;
	//キャンセル・閉じる
	public const int SeCommonCancel = 3;
}
