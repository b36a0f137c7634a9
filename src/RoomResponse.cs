/*
 * Parses the furniture shop list, building one RoomData per JSON entry, then the common fields; a
 * null list leaves rresRsl null rather than empty, and GetDataCheck turns true only after both
 * steps.
 */
using LitJson;

/// <summary>
/// 家具ショップの一覧
/// </summary>
public class RoomResponse : CommonResponse
{
	//家具一覧
	public RoomData[] rresRsl;

	private bool dataCheck = false;

	public RoomResponse() {}

	public void setData(JsonData data)
	{
		dataCheck = false;
		if(data == null) {return;}

		if(data["rresRsl"] != null){
			rresRsl = new RoomData[data["rresRsl"].Count];
			for(int i = 0; i < rresRsl.Length; i++){
				rresRsl[i] = new RoomData();
				rresRsl[i].setData(data["rresRsl"][i]);
			}
		}else{
			rresRsl = null;
		}

		base.setData(data);
		dataCheck = true;
	}

	public bool GetDataCheck()
	{
		return dataCheck;
	}
}
