/*
 * Reads a good-send reply from LitJson data into its two fields and the CommonResponse base;
 * GetDataCheck tells whether that parse finished.
 */
using LitJson;

/// <summary>
/// グッド送信結果
/// </summary>
public class GoodResponse : CommonResponse
{
	//入手したフレンドpt
	public int gresFp;
	//残りのグッド送信回数
	public int gresGn;

	private bool dataCheck = false;

	public GoodResponse() {}

	public void setData(JsonData data)
	{
		dataCheck = false;
		if(data == null) {return;}

		gresFp	= (int)data["gresFp"];
		gresGn	= (int)data["gresGn"];

		base.setData(data);
		dataCheck = true;
	}

	public bool GetDataCheck()
	{
		return dataCheck;
	}
}
