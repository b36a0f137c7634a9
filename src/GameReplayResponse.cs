/// <summary>
/// Extends GameResponse with four int arrays; setData reads them, then base.setData walks up
/// through GameResponse and GameCommonResponse to CommonResponse, so one call fills the whole
/// chain. Each level keeps its own private flag, and GetDataCheck here reports only this level's.
/// </summary>
public class GameReplayResponse : GameResponse
{

    public int[] grreqIu;

    public int[] grreqId;

    public int[] grreqIc;

    public int[] grreqIcd;

    //ダータ取得チェック
    private bool dataCheck = false;

    //コンストラクタ
    public GameReplayResponse()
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

        grreqIu = JsonDataConverter.ComvertIntArr(data["grreqIu"]);
        grreqId = JsonDataConverter.ComvertIntArr(data["grreqId"]);
        grreqIc = JsonDataConverter.ComvertIntArr(data["grreqIc"]);
        grreqIcd = JsonDataConverter.ComvertIntArr(data["grreqIcd"]);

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
