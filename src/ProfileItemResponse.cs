/*
 * Parses the held-item list into one ItemData per JSON entry, then the game-common fields; a null
 * list leaves piresIl null rather than empty.
 */
using LitJson;

/// <summary>
/// Reply of profile.profileItemMethod: the items the player holds.
/// </summary>
public class ProfileItemResponse : GameCommonResponse
{
	public ItemData[] piresIl;	// アイテム一覧

	private bool dataCheck = false;

	public ProfileItemResponse(){}

	/// <summary>
	/// Declared new, so it hides the base method and runs only when called through a
	/// ProfileItemResponse reference.
	/// </summary>
	public new void setData(JsonData data)
	{
		dataCheck = false;
		if (data == null) { return; }

		if (data["piresIl"] != null)
		{
			piresIl = new ItemData[data["piresIl"].Count];
			for (int i = 0; i < piresIl.Length; i++)
			{
				piresIl[i] = new ItemData();
				piresIl[i].setData(data["piresIl"][i]);
			}
		}
		else
		{
			piresIl = null;
		}

		base.setData(data);
		dataCheck = true;
	}

	public new bool GetDataCheck()
	{
		return dataCheck;
	}
}
