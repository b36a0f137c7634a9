/// <summary>
/// Reads two ints by explicit cast, then passes the tree to GameCommonResponse.setData.
/// </summary>
public class IdolDressSaleResponse : GameCommonResponse
{

    public int idiresSp;
    //売却情報ID(確認の返答、実行で送る)
    public int idiresIt;

    //ダータ取得チェック
    private bool dataCheck = false;

    //コンストラクタ
    public IdolDressSaleResponse()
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

        // If either cast throws, the base data is not read and dataCheck stays false.
        idiresSp = (int)data["idiresSp"];
        idiresIt = (int)data["idiresIt"];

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
