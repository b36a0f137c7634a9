/// <summary>
/// Reads two strings through JsonDataConverter, then hands the tree to GameCommonResponse.setData,
/// which fills its user data before CommonResponse runs.
/// </summary>
public class GachaProbabilityResponse : GameCommonResponse
{

    public string gpresGp;

    public string gpresGl;

    //ダータ取得チェック
    private bool dataCheck = false;

    //コンストラクタ
    public GachaProbabilityResponse()
    {

    }

    //セットデータ
    public void setData(LitJson.JsonData data)
    {
        //ダータ取得チェック
        dataCheck = false;

        //データがない場合はセットしない
        if (data == null)
        {
            return;
        }

        // Both strings are set before the base call, so they stay updated even if a base step
        // throws, though dataCheck then stays false.
        gpresGp = JsonDataConverter.ComvertString(data["gpresGp"]);
        gpresGl = JsonDataConverter.ComvertString(data["gpresGl"]);

        //継承元
        base.setData(data);

        //ダータ取得チェック
        dataCheck = true;
    }

    //ダータ取得チェック
    public bool GetDataCheck()
    {
        return dataCheck;
    }

}
