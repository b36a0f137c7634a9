/// <summary>
/// Reads four int arrays, two string arrays and a grid of GachaBuyData, then defers to
/// GameCommonResponse.setData. The grid arrives as a JSON array of arrays, possibly ragged, and is
/// copied into a rectangular C# array.
/// </summary>
public class GachaResponse : GameCommonResponse
{

    public int[] gresGi;

    public int[] gresGt;

    public int[] gresGrf;

    public int[] gresGn;

    public GachaBuyData[,] gresGbd;

    public string[] gresGdt;

    public string[] gresGlt;

    //ダータ取得チェック
    private bool dataCheck = false;

    //コンストラクタ
    public GachaResponse()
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

        gresGi = JsonDataConverter.ComvertIntArr(data["gresGi"]);
        gresGt = JsonDataConverter.ComvertIntArr(data["gresGt"]);
        gresGrf = JsonDataConverter.ComvertIntArr(data["gresGrf"]);
        gresGn = JsonDataConverter.ComvertIntArr(data["gresGn"]);


        if (data["gresGbd"] != null)
        {
            // Columns are sized by the longest row; cells missing from shorter rows stay null.
            int cols = 0;
            // For example, rows holding 3, 1 and 2 entries give cols = 3 and a 3 by 3 grid.
            for (int i = 0; i < data["gresGbd"].Count; i++)
            {
                if (data["gresGbd"][i].Count > cols) cols = data["gresGbd"][i].Count;
            }
            // An empty outer array yields a 0 by 0 grid rather than null; only a null entry makes
            // the field null.
            gresGbd = new GachaBuyData[data["gresGbd"].Count, cols];
            for (int i = 0; i < data["gresGbd"].Count; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    gresGbd[i, j] = null;
                    // The bound test stops reads past a short row, and the null test keeps a JSON
                    // null cell as null instead of parsing it; with rows of 3 and 1 entries, cells
                    // [1,1] and [1,2] skip this block.
                    if (j < data["gresGbd"][i].Count && data["gresGbd"][i][j] != null)
                    {
                        gresGbd[i, j] = new GachaBuyData();
                        gresGbd[i, j].setData(data["gresGbd"][i][j]);
                    }
                }
            }
        }
        else
        {
            gresGbd = null;
        }

        gresGdt = JsonDataConverter.ComvertStringArr(data["gresGdt"]);
        gresGlt = JsonDataConverter.ComvertStringArr(data["gresGlt"]);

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
