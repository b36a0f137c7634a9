using LitJson;

/// <summary>
/// Reply of idol.idolDressImprovementMethod, kept in GlobalManager.g_jsonData for the DressImprove
/// scene. Two-entry arrays hold the value before [0] and after [1] the improvement.
/// </summary>
public class IdolDressImprovementResponse : CommonResponse
{
	public int idiresDp;	// 部位
	public int idiresDi;	// 衣装ID
	public int idiresIi;	// アイドルID
	public string idiresDn;	// 衣装名
	public int idiresDa;	// 属性
	public int[] idiresLv;	// レベル
	public int[] idiresAp;	// アピール
	public int[] idiresCh;	// チャームボーナス
	public int idiresMf;	// 最大フラグ
	public int idiresMfp;	// 最大時のボーナス
	public int idiresIt;	// 生成された情報ID(確認の返答、実行で送る)
	public int idiresIv;	// 生成された固有ID(確認の返答、実行で送る)

	private bool dataCheck = false;

	public IdolDressImprovementResponse(){}

	public new void setData(JsonData data)
	{
		dataCheck = false;
		if (data == null) { return; }

		idiresDp = (int)data["idiresDp"];
		idiresDi = (int)data["idiresDi"];
		idiresIi = (int)data["idiresIi"];
		idiresDn = JsonDataConverter.ComvertString(data["idiresDn"]);
		idiresDa = (int)data["idiresDa"];
		idiresLv = JsonDataConverter.ComvertIntArr(data["idiresLv"]);
		idiresAp = JsonDataConverter.ComvertIntArr(data["idiresAp"]);
		idiresCh = JsonDataConverter.ComvertIntArr(data["idiresCh"]);
		idiresMf = (int)data["idiresMf"];
		idiresMfp = (int)data["idiresMfp"];
		idiresIt = (int)data["idiresIt"];
		idiresIv = (int)data["idiresIv"];

		base.setData(data);
		dataCheck = true;
	}

	public new bool GetDataCheck()
	{
		return dataCheck;
	}
}
