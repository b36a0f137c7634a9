/// <summary>
/// Builds one UserProfileData from the tree and then runs CommonResponse.setData on the same tree;
/// GetDataCheck is true only once both steps finish.
/// </summary>
public class FriendSearchResponse : CommonResponse
{

    public UserProfileData fsresFd;

    //ダータ取得チェック
    private bool dataCheck = false;

    //コンストラクタ
    public FriendSearchResponse()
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

        // A new instance is made on every non-null call, so fsresFd is never null after it.
        fsresFd = new UserProfileData();
        fsresFd.setData(data["fsresFd"]);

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
