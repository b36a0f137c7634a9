/*
 * Plain field holders that StageAnimationScriptReader fills, one object per parsed script command.
 * Each object carries a numeric _data_type from the DATA_TYPE constants, which the reader's
 * InsertData uses to choose the cast to a concrete class, plus a call time and a category shared
 * by every command. Classes derived from StageAnimationScriptDataBaseObject also carry target
 * object and category name lists and report BASE_TYPE_OBJECT, while the movie class derives from
 * the plain base and keeps BASE_TYPE_OTHER.
 */
using UnityEngine;

/// <summary>
/// ステージアニメーションスクリプトのデータの基底クラス。
/// </summary>
public class StageAnimationScriptDataBase {
    /// <summary>
    /// オブジェクトを再生するデータ
    /// </summary>
    public const int BASE_TYPE_OBJECT = 0;
    /// <summary>
    /// その他再生するデータ
    /// </summary>
    public const int BASE_TYPE_OTHER = 1;

    /// <summary>
    /// The reader maps each command keyword to one of these values; 16 has no class of its own and
    /// is stored as a bare StageAnimationScriptDataBaseObject, while every other value pairs with
    /// one class below.
    /// </summary>
    public const int DATA_TYPE_SIMPLE_ANIMATION = 0;			//!< シンプルアニメーション
    public const int DATA_TYPE_SET_ACTIVE = 1;					//!< アクティブ状態設定
    public const int DATA_TYPE_CHANGE_MATERIAL = 2;				//!< マテリアル変更
    public const int DATA_TYPE_PLAY_MOVIE = 3;					//!< ムービー演奏
    public const int DATA_TYPE_FOLLOW_TARGET = 4;				//!< ターゲットフォロー
    public const int DATA_TYPE_ADD_CHILD = 5;					//!< 子供追加
    public const int DATA_TYPE_SET_LIGHT_COLOR = 6;				//!< ライト色設定
    public const int DATA_TYPE_SET_CYALUME_COLOR = 7;			//!< サイリウム色設定
    public const int DATA_TYPE_SET_CYALUME_PARAM = 8;			//!< サイリウムパラメータ設定
    public const int DATA_TYPE_SET_POSITION = 9;				//!< 位置設定
    public const int DATA_TYPE_SET_LASER_PARAM = 10;			//!< レーザーの描画パラメータ設定
    public const int DATA_TYPE_SET_LASER_COLOR = 11;			//!< レーザーの色設定
    public const int DATA_TYPE_SET_LASERMANAGER_PARAM = 12;		//!< レーザーマネージャーの作成する個別レーザーの描画パラメータを設定
    public const int DATA_TYPE_SET_LASERMANAGER_COLOR = 13;		//!< レーザーマネージャーの作成する個別レーザーの色を設定
    public const int DATA_TYPE_SET_LASERSLIDE = 14;				//!< レーザー移動設定
    public const int DATA_TYPE_SET_LASERSPREAD = 15;			//!< レーザー拡散設定
    public const int DATA_TYPE_REMOVE_LASER_CONTROL = 16;		//!< レーザーコントローラー削除設定
    public const int DATA_TYPE_SET_LASERCONVERGENCE = 17;		//!< レーザー収縮設定

    /// <summary>
    /// Defaults to 0, the same value as DATA_TYPE_SIMPLE_ANIMATION, so an object whose type is
    /// never assigned reads as a simple animation; the reader assigns it right after constructing
    /// each object.
    /// </summary>
    public int _data_type;										//!< ビヘイビアのデータタイプ(継承先で設定させる)
    /// <summary>
    /// Only the StageAnimationScriptDataBaseObject constructor changes this, so object-targeting
    /// commands report BASE_TYPE_OBJECT and the movie data keeps BASE_TYPE_OTHER.
    /// </summary>
    public int _base_type = BASE_TYPE_OTHER;					//!< ベースのスクリプトタイプ
    /// <summary>
    /// Parsed from the comma field after the lists; SetOffsetTime shifts it, and RemoveSpecifyData
    /// and InsertData scan the list as if sorted ascending by this value.
    /// </summary>
    public float _animation_time;								//!< アニメーションの呼び出し時間
    /// <summary>
    /// Stays 0 unless SetAnimationCategory overwrites it on every entry at once.
    /// </summary>
    public int _animation_category;								//!< アニメーションを行うカテゴリ
}

/// <summary>
/// オブジェクトを対象とするスクリプトデータの基底クラス。
/// </summary>
public class StageAnimationScriptDataBaseObject : StageAnimationScriptDataBase {
    /// <summary>
    /// Comma-split text before the first ']' with no trimming, so "a, b" yields "a" and " b".
    /// </summary>
    public string[] _target_object;		//!< 対象とするオブジェクト名
    public string[] _target_category;	//!< 対象とするオブジェクトのカテゴリ名

    public StageAnimationScriptDataBaseObject() {
        _base_type = BASE_TYPE_OBJECT;
    }
}

/// <summary>
/// シンプルアニメーションスクリプトのデータクラス。
/// </summary>
public class StageAnimationScriptData : StageAnimationScriptDataBaseObject {
    public int _animation_state;				//!< アニメーションのステートID
}

/// <summary>
/// アクティブ状態設定のデータクラス。
/// </summary>
public class StageAnimationScriptDataSetActive : StageAnimationScriptDataBaseObject {
    public bool _enable;						//!< 有効/無効フラグ
}

/// <summary>
/// マテリアル変更のデータクラス。
/// </summary>
public class StageAnimationScriptDataChangeMaterial : StageAnimationScriptDataBaseObject {
    public string _material_name;				//!< 設定したいマテリアル名
}

/// <summary>
/// ターゲットフォローのデータクラス。
/// </summary>
public class StageAnimationScriptDataFollowTarget : StageAnimationScriptDataBaseObject {
    public const string TARGET_TYPE_CHARACTER = "TARGET_CHARACTER";
    public const string TARGET_TYPE_CAMERA = "TARGET_CAMERA";
    /// <summary>
    /// Holds the third comma field as read, e.g. TARGET_CAMERA from ",1.5,TARGET_CAMERA"; the
    /// reader copies it without comparing it to the constants above.
    /// </summary>
    public string _target_type;					//!< ターゲットタイプ
}

/// <summary>
/// ムービー演奏クラス。
/// </summary>
public class StageAnimationScriptDataPlayMovie : StageAnimationScriptDataBase {
    public string _movie_name;
    public bool _loop;
}

/// <summary>
/// 子供追加データクラス
/// </summary>
public class StageAnimationScriptDataAddChild : StageAnimationScriptDataBaseObject {
    public string _child_name;
    public int _animation_num;
}

/// <summary>
/// ライト色設定のデータクラス。
/// </summary>
public class StageAnimationScriptDataSetLightColor : StageAnimationScriptDataBaseObject {
    /// <summary>
    /// Each component is the script's 0-255 value divided by 255, so 128 becomes about 0.502.
    /// </summary>
    public Color _color;						//!< ライトの色
}

/// <summary>
/// サイリウムの色をセットするデータ
/// </summary>
public class StageAnimationScriptDataSetCyalumeColor : StageAnimationScriptDataBaseObject {
    public Color _color;
}

/// <summary>
/// サイリウムのパラメータをセットするデータ
/// </summary>
public class StageAnimationScriptDataSetCyalumeParam : StageAnimationScriptDataBaseObject {
    public float _wave_x;
    public float _wave_y;
    public float _wave_z;
    public float _wave_correction;
    public float _pitch;
    public float _delay;
    public float _bend;
    /// <summary>
    /// The only integer among the cyalume parameters; the reader takes the eight values after the
    /// time field in declaration order, with this one last.
    /// </summary>
    public int _swing_type;
}


/// <summary>
/// スクリプトからの位置設定のデータクラス
/// </summary>
public class StageAnimationScriptDataSetPosition : StageAnimationScriptDataBaseObject {
    /// <summary>
    /// Read from a parenthesised triple such as (1.5,0,-2) that spans three comma fields.
    /// </summary>
    public Vector3 _position;		//位置
}

/// <summary>
/// レーザーの描画設定をセットするデータ
/// </summary>
public class StageAnimationScriptDataSetLaserParam : StageAnimationScriptDataBaseObject {
    public float _start_width;		//始点側幅
    public float _end_width;		//終点側幅
    public float _length;			//長さ
}

/// <summary>
/// レーザーの色をセットするデータ
/// </summary>
public class StageAnimationScriptDataSetLaserColor : StageAnimationScriptDataBaseObject {
    public Color _color;		//色
}

/// <summary>
/// レーザーマネージャーの描画設定をセットするデータ
/// </summary>
public class StageAnimationScriptDataSetLaserManagerParam : StageAnimationScriptDataBaseObject {
    public float _start_width;		//始点側幅
    public float _end_width;		//終点側幅
    public float _length;			//長さ
}

/// <summary>
/// レーザーマネージャーの色をセットするデータ
/// </summary>
public class StageAnimationScriptDataSetLaserManagerColor : StageAnimationScriptDataBaseObject {
    public Color _color;		//色
}

/// <summary>
/// レーザーの移動設定をセットするデータ
/// </summary>
public class StageAnimationScriptDataLaserSlide : StageAnimationScriptDataBaseObject {
    public float _slide_time;		//移動を行う時間
    public bool _loop;				//移動をループするかどうか
}

/// <summary>
/// レーザーの拡散をセットするデータ
/// </summary>
public class StageAnimationScriptDataLaserSpread : StageAnimationScriptDataBaseObject {
    public float _spread_time;		//拡散を行う時間
}

/// <summary>
/// レーザーの収束をセットするデータ
/// </summary>
public class StageAnimationScriptDataLaserConvergence : StageAnimationScriptDataBaseObject {
    public float _convergence_time;		//収束を行う時間
}

/* EOF */
