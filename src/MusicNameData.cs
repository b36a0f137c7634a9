/// <summary>
/// 楽曲名データ（解放ダイアログ用）
/// </summary>
public class MusicNameData {
	public int		mndMi;		// 楽曲ID
	public int		mndMd;		// 難易度
	public string	mndMn;		// 楽曲名

	public MusicNameData(){}
}
