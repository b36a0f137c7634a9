/*
 * Holds one login bonus read from JSON: the day count, this cycle's and next cycle's reward items,
 * the title, the background sheet and the layout numbers.
 */
using LitJson;

/// <summary>
/// ログインボーナス1つ分（通常または特別）
/// </summary>
public class LoginBonusData
{
	//ログイン日数（1から）
	public int lbdGd;
	//今回の周期の報酬（日ごと）
	public ItemData[] lbdGi;
	//次の周期の報酬
	public ItemData[] lbdGni;
	//タイトル
	public string lbdTi;
	//背景シートID
	public int lbdLbs;
	//配置（0,1:基準位置 2,3:間隔 4:横の数 5:配置タイプ、1/100単位）
	public int[] lbdPd;

	private bool dataCheck = false;

	public LoginBonusData() {}

	public void setData(JsonData data)
	{
		dataCheck = false;
		if(data == null) {return;}

		lbdGd	= (int)data["lbdGd"];
		lbdGi	= ItemArr(data["lbdGi"]);
		// ItemArr returns null for a missing array, so lbdGi or lbdGni may be null. An element
		// that is null still gets an ItemData, with GetDataCheck false.
		lbdGni	= ItemArr(data["lbdGni"]);
		lbdTi	= JsonDataConverter.ComvertString(data["lbdTi"]);
		lbdLbs	= (int)data["lbdLbs"];
		lbdPd	= JsonDataConverter.ComvertIntArr(data["lbdPd"]);

		dataCheck = true;
	}

	private static ItemData[] ItemArr(JsonData data)
	{
		if(data == null) {return null;}
		ItemData[] ret = new ItemData[data.Count];
		for(int i = 0; i < ret.Length; i++){
			ret[i] = new ItemData();
			ret[i].setData(data[i]);
		}
		return ret;
	}

	public bool GetDataCheck()
	{
		return dataCheck;
	}
}
