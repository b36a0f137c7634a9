/*
 * Parses the news list reply into parallel arrays, one per JSON field, then the common fields
 * through the base class; GetDataCheck turns true only once all of them are read.
 */
using LitJson;

/// <summary>
/// ニュース一覧
/// </summary>
public class NewsResponse : CommonResponse
{
	//ニュースID
	public int[] nresNi;
	//サブテキスト（空は画像付き）
	public string[] nresNst;
	//日付
	public string[] nresNd;
	//タイトル
	public string[] nresNt;
	//誕生日カットイン文字列
	public string[] nresNbt;
	//ポップアップフラグ
	public int[] nresNpf;

	//ポップアップフラグの種類
	public enum NpfType
	{
		Close = 0,
		Open = 1,
	}

	private bool dataCheck = false;

	public NewsResponse() {}

	public void setData(JsonData data)
	{
		// Cleared before the null check, so a reused instance reports false after a null or failed
		// read.
		dataCheck = false;
		if(data == null) {return;}

		nresNi	= JsonDataConverter.ComvertIntArr(data["nresNi"]);
		nresNst	= JsonDataConverter.ComvertStringArr(data["nresNst"]);
		nresNd	= JsonDataConverter.ComvertStringArr(data["nresNd"]);
		nresNt	= JsonDataConverter.ComvertStringArr(data["nresNt"]);
		nresNbt	= JsonDataConverter.ComvertStringArr(data["nresNbt"]);
		nresNpf	= JsonDataConverter.ComvertIntArr(data["nresNpf"]);

		base.setData(data);
		dataCheck = true;
	}

	public bool GetDataCheck()
	{
		return dataCheck;
	}
}
