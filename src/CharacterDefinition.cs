/*
 * Shared constants for character setup: animator controller resource paths, parts category and
 * parts type indices with per-type name tables, resource folder paths, initialization mode ids, a
 * raycast range and collision part ids.
 */
using UnityEngine;

public class CharacterDefinition
{
    // ==================================================
    // コールバック
    // ==================================================
    public delegate void CallbackInt(int param);

    // ==================================================
    // 定数宣言
    // ==================================================

    // アニメーションコントローラーの定義
    public const string COMMON_ANIMATOR_CONTROLLER = "Animation/CommonMotion/CommonMotion_001_AC";
    public const string COMMON_FACE_ANIMATOR_CONTROLLER = "Animation/CommonMotion/CommonFaceMotion_001_AC";
    public const string DANCE_FACE_ANIMATOR_CONTROLLER = "Animation/DanceMotion/DanceFaceMotion_001_AC";

    // パーツの登録順の定義
    public const int PARTS_CATEGORY_HEAD = 0;
    public const int PARTS_CATEGORY_BODY = 1;
    public const int PARTS_CATEGORY_LEG = 2;
    public const int PARTS_CATEGORY_SHOES = 3;
    /// <summary>
    /// Sizes FashionCoordinate's parts array. The four categories above are its only valid indices,
    /// and FashionCoordinate.Clone copies exactly those four slots.
    /// </summary>
    public const int PARTS_CATEGORY_NUM = 4;

    // パーツの種類の定義
    public const int PARTS_TYPE_HAIR = 0;
    public const int PARTS_TYPE_FACE = 1;
    public const int PARTS_TYPE_BODY = 2;
    public const int PARTS_TYPE_LEG = 3;
    public const int PARTS_TYPE_SHOES = 4;
    public const int PARTS_TYPE_SKIRT = 5;
    public const int PARTS_TYPE_HEAD = 6;
    public const int PARTS_TYPE_DECO = 7;
    public const int PARTS_TYPE_BACK = 8;
    /// <summary>
    /// Equals the nine entries of each per-type table below, which are indexed by the PARTS_TYPE
    /// values, so a new type means extending all three tables in the same order.
    /// </summary>
    public const int PARTS_NUM = 9;

    // パーツデータのリソースパスの定義
    public const string PARTS_RESOURCES_PASS = "Prefabs/Costumes/";
    public const string DEFAULT_PARTS_RESOURCES_PASS = "Prefabs/Characters/";
    public static readonly string[] PARTS_RESOURCES_FOLDER_NAME = { string.Empty, string.Empty, "ModelBody/", "ModelLeg/", "ModelShoes/", string.Empty, "ModelHead/", "ModelDeco/", string.Empty };
    /// <summary>
    /// Name prefixes per parts type in PARTS_TYPE order; the default table lists the same types in
    /// the same order.
    /// </summary>
    public static readonly string[] PARTS_NAME = { "ModelHair_", "ModelFace_", "ModelBody_", "ModelLeg_", "ModelShoes_", "ModelSkirt_", "ModelHead_", "ModelDeco_", "ModelBack_" };
    public static readonly string[] DEFAULT_PARTS_ASSET_NAME = { "DefaultModelHair_", "DefaultModelFace_", "DefaultModelBody_", "DefaultModelLeg_", "DefaultModelShoes_", "DefaultModelSkirt_", "DefaultModelHead_", "DefaultModelDeco_", "DefaultModelBack_" };
    public const int DIGIT_OF_PARTS_NUMBER = 4;

    // 別パーツのキーワード
    public const string ANOTHER_PARTS_KEYWORD = "_DC";

    // 初期化で識別するための定義
    public const int CHARACTER_INITIALIZE_EDIT = 0;
    /// <summary>
    /// Only these two setup modes are defined here.
    /// </summary>
    public const int CHARACTER_INITIALIZE_DANCE = 1;

    // raycastの最大距離
    public const int RAYCAST_MAX_DISTANCE = 100;

    // 当たり判定の定義
    public const int COLLISION_PARTS_NONE = -1;
    /// <summary>
    /// Valid hit ids start at 0, so COLLISION_PARTS_NONE at -1 can never equal a real part.
    /// </summary>
    public const int COLLISION_PARTS_HEAD = 0;
    public const int COLLISION_PARTS_BODY = 1;
    public const int COLLISION_PARTS_BREAST = 2;

};
