/// <summary>
/// Copies a flat set of JSON values into fields: ints by explicit cast, strings and int arrays
/// through JsonDataConverter, and a rectangular int[,] through ComvertIntArrDouble; with no base
/// class, setData alone sets dataCheck.
/// </summary>
public class GameMusicData
{
    //楽曲ID
    public int mdMi;

    //難易度
    public int mdMc;

    //アルバムID
    public int mdMa;

    //楽曲名
    public string mdMn;

    //アルバム名
    public string mdMt;

    //難易度ID
    public int mdMd;

    //ノーツ数
    public int mdMns;

    //最大ステータス
    public int[] mdMtd;

    //ノーツタイプ
    public int[] mdNt;

    //ノーツ出現タイミング
    public int[,] mdNp;

    //ステージID
    public int mdSi;

    //BGID
    public int mdSbi;

    //ステージ再生ファイル
    public int[] mdSf;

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

        // Fields are assigned in order, so a cast that throws partway leaves earlier fields new,
        // later ones from the previous call, and dataCheck false.
        mdMi = (int)data["mdMi"];
        mdMc = (int)data["mdMc"];

        mdMa = (int)data["mdMa"];

        mdMn = JsonDataConverter.ComvertString(data["mdMn"]);
        mdMt = JsonDataConverter.ComvertString(data["mdMt"]);

        mdMd = (int)data["mdMd"];

        mdMns = (int)data["mdMns"];

        // mdMns is read separately and is not compared with the lengths of mdNt or mdNp.
        mdMtd = JsonDataConverter.ComvertIntArr(data["mdMtd"]);
        mdNt = JsonDataConverter.ComvertIntArr(data["mdNt"]);
        // The only two-dimensional field; its shape comes wholly from the converter.
        mdNp = JsonDataConverter.ComvertIntArrDouble(data["mdNp"]);

        mdSi = (int)data["mdSi"];
        mdSbi = (int)data["mdSbi"];

        mdSf = JsonDataConverter.ComvertIntArr(data["mdSf"]);

        //ダータ取得チェック
        dataCheck = true;
    }

    //ダータ取得チェック
    public bool GetDataCheck()
    {
        return dataCheck;
    }

}
