using LitJson;

/// <summary>
/// One idol of the rank-up test list: the idol's data plus the skill after the rank-up (irdIst),
/// the coins needed (irdUc), up to three required items (ids irdIi, counts irdIn; id 0 = empty
/// slot) and whether the test can be taken (irdRf 1).
/// </summary>
public class IdolRankupData : IdolAllData
{
	public string irdIst;
	public int irdUc;
	public int[] irdIi;
	public int[] irdIn;
	public int irdRf;

	private bool dataCheck = false;

	public IdolRankupData(){}

	public new void setData(JsonData data)
	{
		dataCheck = false;
		if (data == null) { return; }

		irdIst = JsonDataConverter.ComvertString(data["irdIst"]);
		irdUc = (int)data["irdUc"];
		irdIi = JsonDataConverter.ComvertIntArr(data["irdIi"]);
		irdIn = JsonDataConverter.ComvertIntArr(data["irdIn"]);
		irdRf = (int)data["irdRf"];

		base.setData(data);
		dataCheck = true;
	}

	public new bool GetDataCheck()
	{
		return dataCheck;
	}
}
