/*
 * Parses one furniture entry from JSON into ints and strings; GetDataCheck is reset at the start
 * of each setData call and turns true only after all seven fields are read.
 */
using LitJson;

/// <summary>
/// 家具1つ分
/// </summary>
public class RoomData
{
	//家具ID
	public int rdRi;
	//家具の種類
	public int rdRt;
	//名前
	public string rdRn;
	//説明
	public string rdRte;
	//価格（コイン）
	public int rdRc;
	//家具のユニークID
	public int rdRuc;
	//所持フラグ（0以外は所持）
	public int rdGf;

	private bool dataCheck = false;

	public RoomData() {}

	public void setData(JsonData data)
	{
		dataCheck = false;
		if(data == null) {return;}

		rdRi	= (int)data["rdRi"];
		rdRt	= (int)data["rdRt"];
		rdRn	= JsonDataConverter.ComvertString(data["rdRn"]);
		rdRte	= JsonDataConverter.ComvertString(data["rdRte"]);
		rdRc	= (int)data["rdRc"];
		rdRuc	= (int)data["rdRuc"];
		rdGf	= (int)data["rdGf"];

		dataCheck = true;
	}

	public bool GetDataCheck()
	{
		return dataCheck;
	}
}
