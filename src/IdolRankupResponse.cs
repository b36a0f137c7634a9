using LitJson;

/// <summary>
/// Reply of idol.idolRankupMethod: the idols that can take the rank-up test and the items the
/// tests need, with the player's coins in gcresUd.
/// </summary>
public class IdolRankupResponse : GameCommonResponse
{
	public IdolRankupData[] ideresIr;
	public ItemData[] ideresRi;

	private bool dataCheck = false;

	public IdolRankupResponse(){}

	public new void setData(JsonData data)
	{
		dataCheck = false;
		if (data == null) { return; }

		if (data["ideresIr"] != null)
		{
			ideresIr = new IdolRankupData[data["ideresIr"].Count];
			for (int i = 0; i < ideresIr.Length; i++)
			{
				ideresIr[i] = new IdolRankupData();
				ideresIr[i].setData(data["ideresIr"][i]);
			}
		}
		else
		{
			ideresIr = null;
		}

		if (data["ideresRi"] != null)
		{
			ideresRi = new ItemData[data["ideresRi"].Count];
			for (int i = 0; i < ideresRi.Length; i++)
			{
				ideresRi[i] = new ItemData();
				ideresRi[i].setData(data["ideresRi"][i]);
			}
		}
		else
		{
			ideresRi = null;
		}

		base.setData(data);
		dataCheck = true;
	}

	public new bool GetDataCheck()
	{
		return dataCheck;
	}
}
