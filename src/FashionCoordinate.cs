/*
 * Describes one outfit as four part records, one per CharacterDefinition parts category, plus a
 * load mode and a skin color. Initialize places the parts by category index, GetPartsData reads
 * one back, and Clone builds a new coordinate from the same part records.
 */
using UnityEngine;

// --------------------------------------------------
// ファッション情報
// --------------------------------------------------
public class FashionCoordinate
{

    // --------------------------------------------------
    // 定数宣言
    // --------------------------------------------------

    // パーツのロード方法の定義
    public const int LOAD_STATE_NORMAL  = 0; // 通常
    /// <summary>
    /// Initialize uses LOAD_STATE_NORMAL when no load_state is passed.
    /// </summary>
    public const int LOAD_STATE_ANOTHER = 1; // 別パーツを変更


    // --------------------------------------------------
    // 変数宣言
    // --------------------------------------------------
    public int _load_state; // パーツのロード方法
    public CharacterPartsData[] _parts_data_array; // パーツデータの配列
    /// <summary>
    /// Starts as opaque white; neither Initialize nor Clone sets it.
    /// </summary>
    public Color _skin_color = new Color(1.0f, 1.0f, 1.0f, 1.0f); // スキンカラー

    // --------------------------------------------------
    // 初期化関数
    // --------------------------------------------------
    public void Initialize(CharacterPartsData head_parts_data, CharacterPartsData body_parts_data, CharacterPartsData leg_parts_data, CharacterPartsData shoes_parts_data, int load_state = LOAD_STATE_NORMAL)
    {
        
        // パーツのロード方法
        this._load_state = load_state;

        // パーツデータの配列を作成
        this._parts_data_array = new CharacterPartsData[CharacterDefinition.PARTS_CATEGORY_NUM];

        // 頭装備のパーツをセット
        this._parts_data_array[CharacterDefinition.PARTS_CATEGORY_HEAD]  = head_parts_data;
        
        // 体装備のパーツをセット
        this._parts_data_array[CharacterDefinition.PARTS_CATEGORY_BODY]  = body_parts_data;
        
        // 脚装備のパーツをセット
        this._parts_data_array[CharacterDefinition.PARTS_CATEGORY_LEG]   = leg_parts_data;
        
        // 靴装備のパーツをセット
        this._parts_data_array[CharacterDefinition.PARTS_CATEGORY_SHOES] = shoes_parts_data;

    }

    // --------------------------------------------------
    // パーツデータゲッター
    // --------------------------------------------------
    public CharacterPartsData GetPartsData(int parts_category)
    {
        // parts_category must be from 0 to PARTS_CATEGORY_NUM - 1, and Initialize must have run
        // first, or the array access throws. A slot holds null if null was passed in for it.
        return this._parts_data_array[parts_category];
    }

	//-------------------------------------------------------------
	// クローン
	//-------------------------------------------------------------
    public FashionCoordinate Clone()
    {

        // コーディネートを作成して初期化
        FashionCoordinate clone_coordinate = new FashionCoordinate();
        // Only references are copied, so the clone shares the same CharacterPartsData objects and
        // takes _load_state. _skin_color is not copied, so the clone starts at opaque white.
        clone_coordinate.Initialize(
            this._parts_data_array[0],
            this._parts_data_array[1],
            this._parts_data_array[2],
            this._parts_data_array[3],
            this._load_state
        );
        return clone_coordinate;
    }

}
