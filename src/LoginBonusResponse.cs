/*
 * Parses the login-bonus reply: idol models, room furniture ids and the list of bonuses, then the
 * common fields.
 */
using LitJson;

/// <summary>
/// ログインボーナス
/// </summary>
public class LoginBonusResponse : CommonResponse
{
	//表示するアイドルのモデル
	public ModelData[] lbresMd;
	//部屋の家具ID
	public int[] lbresRm;
	//ログインボーナス（0:通常 1以降:特別、nullあり）
	public LoginBonusData[] lbresLbd;

	private bool dataCheck = false;

	public LoginBonusResponse() {}

	public void setData(JsonData data)
	{
		dataCheck = false;
		if(data == null) {return;}

		if(data["lbresMd"] != null){
			lbresMd = new ModelData[data["lbresMd"].Count];
			for(int i = 0; i < lbresMd.Length; i++){
				lbresMd[i] = new ModelData();
				lbresMd[i].setData(data["lbresMd"][i]);
			}
		}else{
			// A missing model list gives null rather than an empty array.
			lbresMd = null;
		}
		lbresRm	= JsonDataConverter.ComvertIntArr(data["lbresRm"]);
		if(data["lbresLbd"] != null){
			// The array length matches the reply, so slot indices keep their meaning even where a
			// special bonus is null.
			lbresLbd = new LoginBonusData[data["lbresLbd"].Count];
			for(int i = 0; i < lbresLbd.Length; i++){
				// 開催していない特別ボーナスはnull
				if(data["lbresLbd"][i] != null){
					lbresLbd[i] = new LoginBonusData();
					lbresLbd[i].setData(data["lbresLbd"][i]);
				}
			}
		}else{
			lbresLbd = null;
		}

		base.setData(data);
		dataCheck = true;
	}

	public bool GetDataCheck()
	{
		return dataCheck;
	}
}
