/// <summary>
/// チュートリアルダイアログの番号と既読ビット
/// </summary>
public class TutorialDialogTextData
{
	/// <summary>
	/// ダイアログ番号(画像 Dialog/Tutorial/tutorialguide_{番号}_{ページ} の番号)
	/// </summary>
	public enum DIALOG_TYPE
	{
		HOME_NEWS = 5,		// ホーム(お知らせ)
		HOME_MAKE = 6,		// ホーム(作成)
	}

	public enum FlgType
	{
		TUTORIAL_S_RANK_MUSIC = 22,	// 楽曲Sランク
	}

	/// <summary>
	/// ダイアログ番号ごとの既読ビット(g_tutorialDialogFlg)。0 はビットなし(毎回表示)。
	/// 番号1から31は 1 << (番号-1)、それ以外は 0。
	/// </summary>
	public static int[] BitFlgBase = CreateBitFlgBase(34);

	private static int[] CreateBitFlgBase(int num)
	{
		int[] bit = new int[num];
		for(int i = 1; i < num && i <= 31; i++){
			bit[i] = 1 << (i - 1);
		}
		return bit;
	}
}
