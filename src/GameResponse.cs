/// <summary>
/// Reads a UnitData, an int, a GameMusicData and a CharmData, then calls GameCommonResponse.setData
/// for the user data.
/// </summary>
public class GameResponse : GameCommonResponse
{

    public UnitData gresUd;

    public int gresMt;

    public GameMusicData gresGmd;

    public CharmData gresCd;

    //ダータ取得チェック
    private bool dataCheck = false;

    //コンストラクタ
    public GameResponse()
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

        // Each nested object is created before its setData runs, so these fields are non-null once
        // the null check passes, whatever their entries hold.
        gresUd = new UnitData();
        gresUd.setData(data["gresUd"]);

        gresMt = (int)data["gresMt"];

        gresGmd = new GameMusicData();
        gresGmd.setData(data["gresGmd"]);

        gresCd = new CharmData();
        gresCd.setData(data["gresCd"]);
        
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
