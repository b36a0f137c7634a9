/*
 * Parses the unit-decision reply, which has only the common game fields; null input leaves
 * GetDataCheck false.
 */
using LitJson;

/// <summary>
/// ライブのユニット決定の返信
/// </summary>
public class LiveUnitResponse:GameCommonResponse{
	private bool dataCheck = false;

	public LiveUnitResponse():base(){}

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
