/*
 * Parses the news detail reply: the page strings, then the common fields through the base class,
 * with GetDataCheck true only after both are read.
 */
using LitJson;

/// <summary>
/// ニュース詳細（1ページ1文字列、&lt;IMG&gt;/&lt;TEXT&gt;/&lt;BANNER&gt;タグ付き）
/// </summary>
public class NewsReadResponse : CommonResponse
{
	//ページ文字列
	public string[] nrresNt;

	private bool dataCheck = false;

	public NewsReadResponse() {}

	public void setData(JsonData data)
	{
		dataCheck = false;
		if(data == null) {return;}

		nrresNt	= JsonDataConverter.ComvertStringArr(data["nrresNt"]);

		base.setData(data);
		dataCheck = true;
	}

	public bool GetDataCheck()
	{
		return dataCheck;
	}
}
