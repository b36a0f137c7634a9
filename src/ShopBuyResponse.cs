/*
 * Parses a shop purchase reply through the common response and marks it valid only when data was
 * given.
 */
using LitJson;

/// <summary>
/// ショップでの購入（ジェムでの回復・ドレス所持数の拡張）の返信
/// </summary>
public class ShopBuyResponse:GameCommonResponse{
	private bool dataCheck = false;

	public ShopBuyResponse():base(){}

	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}

		base.setData(data);
		dataCheck = true;
	}

	public bool GetDataCheck(){
		return dataCheck;
	}
}
