/*
 * Holds one equipped part as a category, a dress id and a sub type. All three are set together by
 * Initialize and read through get-only properties.
 */
using UnityEngine;

// --------------------------------------------------
// キャラクターパーツ情報
// --------------------------------------------------
public class CharacterPartsData
{

    // --------------------------------------------------
    // 変数宣言
    // --------------------------------------------------
    private int _parts_category; // パーツカテゴリー
    private int _dress_id;       // 装備ID
    /// <summary>
    /// The field comment calls this a unique id, but it is exposed as SubType.
    /// </summary>
    private int _sub_type;       // ユニークID

    // --------------------------------------------------
    // 初期化関数
    // --------------------------------------------------
    public void Initialize(int parts_category,  int dress_id, int sub_type)
    {
        // パーツカテゴリーを登録
        this._parts_category = parts_category;
        // 装備IDを登録
        this._dress_id = dress_id;
        // ユニークIDを登録
        this._sub_type = sub_type;
    }

    // --------------------------------------------------
    // パーツカテゴリゲッター
    // --------------------------------------------------
    public int PartsCategory
    {
        // All three fields read 0 until Initialize runs. A later Initialize call overwrites them,
        // and the values are not checked against CharacterDefinition's categories.
        get
        {
            return _parts_category;
        }
    }

    // --------------------------------------------------
    // 装備IDゲッター
    // --------------------------------------------------
    public int DressID
    {
        get
        {
            return _dress_id;
        }
    }

    // --------------------------------------------------
    // ユニークゲッター
    // --------------------------------------------------
    public int SubType
    {
        get
        {
            return _sub_type;
        }
    }

}
