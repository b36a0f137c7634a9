/*
 * Parses the home screen reply from LitJson data, reading scalars by cast, arrays through
 * JsonDataConverter, the models as ModelData and the partner idol as an IdolAllData, then hands
 * the same data to GameCommonResponse. dataCheck is cleared on entry and set only after the base
 * parse returns, so GetDataCheck is false after null data or after any throwing read.
 */
using LitJson;

/// <summary>
/// ホーム情報
/// </summary>
public class HomeResponse : GameCommonResponse
{
	//ログインボーナス発生フラグ
	public int hresLf;
	//ニュース文章（流れる文章）
	public string[] hresNl;
	//部屋の家具ID
	public int[] hresRm;
	//バッジ数（0:プレゼント 1:フレンド 2:アイピック 3:作成 4:ミッションクリア）
	public int[] hresBf;
	//パネルミッション
	public int hresPmf;
	//ホームにいるアイドルのモデル
	public ModelData[] hresMd;
	//パートナーアイドル
	public IdolAllData hresPid;
	//バナー画像ID
	public int[] hresEbi;
	//バナーのリンク先
	public int[] hresEbl;
	//バナーのサブリンク
	public int[] hresEbls;
	//ツイッターアクセストークン有無
	public int hresTrf;

	//ログインボーナス発生
	public enum LoginBonusOccurredType
	{
		NotOccurred = 0,
		Occurred = 1,
	}

	//アクセストークン有無
	public enum HresTResponse
	{
		AccessTokenExistenceFlgUnclear = 0,
		AccessTokenExistenceFlgExistence = 1,
	}

	private bool dataCheck = false;

	public HomeResponse() {}

	/// <summary>
	/// Because of new, this hides the base setData; a call through a GameCommonResponse reference
	/// would run only the base parse.
	/// </summary>
	public new void setData(JsonData data)
	{
		dataCheck = false;
		if(data == null) {return;}

		hresLf	= (int)data["hresLf"];
		hresNl	= JsonDataConverter.ComvertStringArr(data["hresNl"]);
		hresRm	= JsonDataConverter.ComvertIntArr(data["hresRm"]);
		hresBf	= JsonDataConverter.ComvertIntArr(data["hresBf"]);
		hresPmf	= (int)data["hresPmf"];
		// A null hresMd value leaves the field null rather than an empty array.
		if(data["hresMd"] != null){
			hresMd = new ModelData[data["hresMd"].Count];
			for(int i = 0; i < hresMd.Length; i++){
				hresMd[i] = new ModelData();
				hresMd[i].setData(data["hresMd"][i]);
			}
		}else{
			hresMd = null;
		}
		// hresPid is always a new object; when its value is null, IdolAllData.setData returns
		// early and leaves it with default fields and GetDataCheck false.
		hresPid = new IdolAllData();
		hresPid.setData(data["hresPid"]);
		hresEbi	= JsonDataConverter.ComvertIntArr(data["hresEbi"]);
		hresEbl	= JsonDataConverter.ComvertIntArr(data["hresEbl"]);
		hresEbls	= JsonDataConverter.ComvertIntArr(data["hresEbls"]);
		hresTrf	= (int)data["hresTrf"];

		base.setData(data);
		dataCheck = true;
	}

	public new bool GetDataCheck()
	{
		return dataCheck;
	}
}
