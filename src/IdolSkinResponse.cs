using LitJson;

/// <summary>
/// Reply of idol.idolSkinMethod: the skin in use (idsresSs), the owned skin ids and their names.
/// </summary>
public class IdolSkinResponse : CommonResponse
{
	public int idsresSs;		// 使用中のスキン
	public int[] idsresSi;		// スキンID
	public string[] idsresSn;	// スキン名

	private bool dataCheck = false;

	public IdolSkinResponse(){}

	public new void setData(JsonData data)
	{
		dataCheck = false;
		if (data == null) { return; }

		idsresSs = (int)data["idsresSs"];
		idsresSi = JsonDataConverter.ComvertIntArr(data["idsresSi"]);
		idsresSn = JsonDataConverter.ComvertStringArr(data["idsresSn"]);

		base.setData(data);
		dataCheck = true;
	}

	public new bool GetDataCheck()
	{
		return dataCheck;
	}
}
