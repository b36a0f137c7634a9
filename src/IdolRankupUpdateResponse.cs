using LitJson;

/// <summary>
/// Reply of idol.idolRankupUpdateMethod, kept in GlobalManager.g_jsonData for the IdolTest scene.
/// Two-entry arrays hold the value before [0] and after [1] the rank-up.
/// </summary>
public class IdolRankupUpdateResponse : CommonResponse
{
	public ItemData[] ideresUil;	// 使用したアイテム
	public int ideuresIl;			// アイドルID
	public int[] ideuresIsl;		// アイドルランク
	public int ideuresRsn;			// サポーター上限が増えたか
	public int[] ideuresIlv;		// 絆ボーナス
	public string[] ideuresIst;		// アイドルスキル
	public int ideuresFf;			// 称号を得たか
	public int[] ideuresPl;			// プレイヤーランク
	public int[] ideuresGt;			// 得た称号ID
	public string[] ideuresGtn;		// 得た称号名

	private bool dataCheck = false;

	public IdolRankupUpdateResponse(){}

	public new void setData(JsonData data)
	{
		dataCheck = false;
		if (data == null) { return; }

		if (data["ideresUil"] != null)
		{
			ideresUil = new ItemData[data["ideresUil"].Count];
			for (int i = 0; i < ideresUil.Length; i++)
			{
				ideresUil[i] = new ItemData();
				ideresUil[i].setData(data["ideresUil"][i]);
			}
		}
		else
		{
			ideresUil = null;
		}
		ideuresIl = (int)data["ideuresIl"];
		ideuresIsl = JsonDataConverter.ComvertIntArr(data["ideuresIsl"]);
		ideuresRsn = (int)data["ideuresRsn"];
		ideuresIlv = JsonDataConverter.ComvertIntArr(data["ideuresIlv"]);
		ideuresIst = JsonDataConverter.ComvertStringArr(data["ideuresIst"]);
		ideuresFf = (int)data["ideuresFf"];
		ideuresPl = JsonDataConverter.ComvertIntArr(data["ideuresPl"]);
		ideuresGt = JsonDataConverter.ComvertIntArr(data["ideuresGt"]);
		ideuresGtn = JsonDataConverter.ComvertStringArr(data["ideuresGtn"]);

		base.setData(data);
		dataCheck = true;
	}

	public new bool GetDataCheck()
	{
		return dataCheck;
	}
}
