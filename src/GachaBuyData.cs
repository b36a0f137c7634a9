/// <summary>
/// Holds one entry read from JSON, five ints by explicit cast plus a nested ItemData; with no base
/// class, setData alone decides the dataCheck result.
/// </summary>
public class GachaBuyData
{

    public int gbdBt;

    public int gbdCf;

    public ItemData gbdId;

    public int gbdBf;

    public int gbdSf;

    public int gbdIn;

    //ダータ取得チェック
    private bool dataCheck = false;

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

        gbdBt = (int)data["gbdBt"];
        gbdCf = (int)data["gbdCf"];

        gbdId = new ItemData();
        // gbdId is replaced by a fresh ItemData each time, so it is non-null once a non-null tree
        // reaches this line.
        gbdId.setData(data["gbdId"]);

        gbdBf = (int)data["gbdBf"];
        gbdSf = (int)data["gbdSf"];
        gbdIn = (int)data["gbdIn"];

        //ダータ取得チェック
        dataCheck = true;
    }

    //ダータ取得チェック
    public bool GetDataCheck()
    {
        return dataCheck;
    }

}
