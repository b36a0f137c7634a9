/*
 * Parses the gift-receipt reply, which adds no fields of its own; null input leaves GetDataCheck
 * false.
 */
using LitJson;

/// <summary>
/// アイピックのプレゼント受け取りの返信
/// </summary>
public class IpicGiftResponse:GameCommonResponse{
	private bool dataCheck = false;

	public IpicGiftResponse():base(){}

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
