/// <summary>
/// Adds a UserData on top of CommonResponse and is the parent several responses reach through
/// base.setData; as its setData is not virtual, calling it through a GameCommonResponse reference
/// runs only this level.
/// </summary>
public class GameCommonResponse : CommonResponse
{

    public UserData gcresUd;

    //ダータ取得チェック
    private bool dataCheck = false;

    //コンストラクタ
    public GameCommonResponse()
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

        gcresUd = new UserData();
        gcresUd.setData(data["gcresUd"]);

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
