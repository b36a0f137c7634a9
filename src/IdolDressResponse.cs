using LitJson;

/// <summary>
/// Reply of idol.idolDressMethod: the player's dresses (one idol's when ireqIi is set).
/// </summary>
public class IdolDressResponse : GameCommonResponse
{
	public DressImprovedData[] idresDl;	// 衣装一覧

	private bool dataCheck = false;

	public IdolDressResponse(){}

	public new void setData(JsonData data)
	{
		dataCheck = false;
		if (data == null) { return; }

		if (data["idresDl"] != null)
		{
			idresDl = new DressImprovedData[data["idresDl"].Count];
			for (int i = 0; i < idresDl.Length; i++)
			{
				idresDl[i] = new DressImprovedData();
				idresDl[i].setData(data["idresDl"][i]);
			}
		}
		else
		{
			idresDl = null;
		}

		base.setData(data);
		dataCheck = true;
	}

	public new bool GetDataCheck()
	{
		return dataCheck;
	}
}
