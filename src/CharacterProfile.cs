/*
 * Holds one character's fixed profile: id, name, personality, a breast sway coefficient, scales
 * for hair, face and body, and the sub types of the default parts, all filled in by init.
 * GetDefaultPartsEnable answers whether a given sub type is one of those defaults.
 */
using UnityEngine;

// --------------------------------------------------
// キャラクター固有のプロフィール
// --------------------------------------------------
public class CharacterProfile
{

    // --------------------------------------------------
    // 変数宣言
    // --------------------------------------------------
    public int _character_id;                          // キャラクターID
    public string _character_name;                     // キャラクター名
    public int _personality_type;                      // キャラクター性格
    public float _breast_weight;                       // キャラクター個別の胸揺れ計算係数
    /// <summary>
    /// The scales start at (1, 1, 1) and keep that value until init overwrites them.
    /// </summary>
    public Vector3 _hair_scale            = new Vector3(1.0f, 1.0f, 1.0f); // 髪のスケール
    public Vector3 _face_scale            = new Vector3(1.0f, 1.0f, 1.0f); // 頭のスケール
    public Vector3 _body_scale            = new Vector3(1.0f, 1.0f, 1.0f); // 体のスケール
    /// <summary>
    /// init stores the caller's array reference, not a copy, so later changes to that array are
    /// seen here.
    /// </summary>
    public int[] _default_parts_subtype_array;         // デフォルト装備のパーツサブタイプ配列

    // --------------------------------------------------
    // 初期化関数
    // --------------------------------------------------
    public void init(int character_id, string character_name, int personality_type,float breast_weight, Vector3 hair_scale, Vector3 face_scale, Vector3 body_scale, int[] default_parts_subtype_array)
    {

        // キャラクターIDを登録
        this._character_id = character_id;

        // キャラクター名を登録
        this._character_name = character_name;

        // キャラクター性格を登録
        this._personality_type = personality_type;

        // 胸揺れ計算係数を登録
        this._breast_weight = breast_weight;

        // 髪、頭、体のスケールを登録
        this._hair_scale = hair_scale;
        this._face_scale = face_scale;
        this._body_scale = body_scale;

        // デフォルト装備のパーツサブタイプ配列を登録
        this._default_parts_subtype_array = default_parts_subtype_array;
        
    }

    // --------------------------------------------------
    // デフォルト装備かどうか
    // --------------------------------------------------
    public bool GetDefaultPartsEnable(int sub_type)
    {

        // Linear scan that stops at the first match. init must have set the array, since a null
        // array throws on Length. Example: with {3, 7} and sub_type 7, the second pass returns
        // true; with an empty array the loop never runs and the result is false.
        for (int i = 0; i < this._default_parts_subtype_array.Length; ++i)
        {
            if (this._default_parts_subtype_array[i] == sub_type)
            {
                return true;
            }
        }
        return false;

    }

}
