using LitJson;

/// <summary>
/// Reply of idol.idolMethod: every idol the player has, with status, coordinate and model.
/// </summary>
public class IdolResponse : GameCommonResponse
{
	public IdolAllData[] iresId;

	private bool dataCheck = false;

	public IdolResponse(){}

	public new void setData(JsonData data)
	{
		dataCheck = false;
		if (data == null) { return; }

		if (data["iresId"] != null)
		{
			iresId = new IdolAllData[data["iresId"].Count];
			for (int i = 0; i < iresId.Length; i++)
			{
				iresId[i] = new IdolAllData();
				iresId[i].setData(data["iresId"][i]);
			}
		}
		else
		{
			iresId = null;
		}

		base.setData(data);
		dataCheck = true;
	}

	public new bool GetDataCheck()
	{
		return dataCheck;
	}
}
