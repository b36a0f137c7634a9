/*
 * Builds and drives one game character as a MonoBehaviour, either for editing (type 0) or for
 * dancing (type 1). Init instantiates the GameCharacter prefab, picks animator controllers by
 * type, names the objects with the id and starts a MultiPartsLoader. LoadComplete then attaches
 * the parts, sets up the CharacterEditor and the action manager, applies CharacterCommonSetting
 * and fires the init callback once. CharacterCommonSetting reapplies skin color, scale, breast
 * weight and controllers, and CharacterEditor calls it again after each part change. Update and
 * LateUpdate forward frames to the action and dance managers, and Remove tears these down, which
 * LoadComplete checks for if loading finishes afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ゲーム用のキャラクターを扱う管理クラス
/// 編集用キャラクター、エントランスギャラリー用キャラクターどちらにも対応
/// </summary>
public class GameCharacterManager : MonoBehaviour {

	private int _id;
	private int _initialize_type;
	private GameCharacter _gamecharacter;

	/// <summary>
	/// Example: id 3 gives the objects the names GameCharacterManager_3 and GameCharacter_3.
	/// </summary>
	private string MANAGER_BASE_NAME = "GameCharacterManager_";					// マネージャーオブジェクトの名称に付ける文字列
	private string GAME_CHARACTER_BASE_NAME = "GameCharacter_";				// ゲーム用キャラクターオブジェクトの名称に付ける文字列
	
	public CharacterProfile _profile;
	/// <summary>
	/// Shared by reference with CharacterEditor, which writes part and skin changes into this
	/// coordinate.
	/// </summary>
	public FashionCoordinate _coordinate;

	// 読み込み時に使用するリソース
	private AssetBundleManager _assetbundle_manager;
	private TextFileReader _text_reader;
	private InternalResourceManager _internal_resource_manager;
	/// <summary>
	/// Set in Init, replaced by the type-specific init, and reapplied by each
	/// CharacterCommonSetting.
	/// </summary>
	private RuntimeAnimatorController _animation;
	private RuntimeAnimatorController _facial_animation;

	// メンバークラス
	private CharacterEditor _character_editor;			// キャラクター編集クラス
	private CharacterActionManager _action_manager;		// キャラクター動作制御クラス
	/// <summary>
	/// Null until SetMouseClickCallback is called; RayCastCollision does nothing while it is null.
	/// </summary>
	private CharacterDefinition.CallbackInt _parts_collision_callback;			// パーツのクリックコールバック
	private DanceAnimationManager _dance_manager;		// ダンス用アニメーション制御クラス

	/// <summary>
	/// Applied once in LoadComplete as a world position; SetCharacterPosition later sets the local
	/// position instead.
	/// </summary>
	private Vector3 _character_position;				// 初期地点

	// 初期化関連
	private MultiPartsLoader _parts_loader;
	/// <summary>
	/// Cleared after its single call in LoadComplete.
	/// </summary>
	private Callback _initialize_callback;

	/// <summary>
	/// Only the edit type reads this text; for the dance type it is still null when passed to the
	/// action manager.
	/// </summary>
	private TextAsset _action_text;

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="id">ID</param>
	/// <param name="profile">プロフィール設定</param>
	/// <param name="coordinate">コーディネート設定</param>
	/// <param name="resource_manager">リソースマネージャー</param>
	/// <param name="character_position">初期位置</param>
	/// <param name="initialize_type">初期化タイプ指定(0:編集用、1:ダンス用）</param>
	/// <param name="callback">ロード完了時のコールバック</param>
	public void Init(int id, CharacterProfile profile, FashionCoordinate coordinate, ResourceManager resource_manager, Vector3 character_position, int initialize_type, Callback callback) {
		_id = id;
		_initialize_type = initialize_type;
		_initialize_callback = callback;
		
		// 初期化
		_character_editor = new CharacterEditor();
		// The editor and action manager exist from here on, but the editor gets its references
		// only in LoadComplete.
		_action_manager = new CharacterActionManager();
		
		_assetbundle_manager = resource_manager.GetAssetbundleManager();
		_text_reader = resource_manager.GetTextFileReader();
		_internal_resource_manager = resource_manager.GetInternalResourceManager();
		
		_profile = profile;
		_coordinate = coordinate;
		_character_position = character_position;

		// キャラクター本体生成
		_gamecharacter = Instantiate((GameObject)Resources.Load("GameObject/GameCharacter")).GetComponent<GameCharacter>();
		
		// Default controller. Types 0 and 1 replace it below; any other type keeps it and gets no
		// facial controller.
		_animation = (RuntimeAnimatorController)Resources.Load("Animation/CommonMotion/CommonMotion_001_AC");

		// 初期化タイプ別の初期化処理
		if(_initialize_type == 0) {
			InitEditCharacter();
		} else if(_initialize_type == 1) {
			InitDanceCharacter();
		}
		// ゲーム用のキャラクターを分かりやすくするために名前を変更
		name = MANAGER_BASE_NAME + _id;
		_gamecharacter.name = GAME_CHARACTER_BASE_NAME + _id;
		
		_parts_loader = new MultiPartsLoader();
		_parts_loader.init(_assetbundle_manager, _internal_resource_manager);
		// Parts loading reports back through LoadComplete; until then the editor has no references
		// and the action manager has not been initialised.
		_parts_loader.LoadMultiParts(_profile, _coordinate, LoadComplete);
	}

	// 編集用キャラクターの初期化
	private void InitEditCharacter() {
		// The edit character gets its own clone of the controller asset, while the dance type uses
		// the loaded asset directly.
		_animation = (RuntimeAnimatorController)Instantiate(Resources.Load("Animation/CommonMotion/CommonMotion_001_AC"));
		// The action text path below is built from the personality type; for example, type 2 reads
		// CharacterAnimation/CharacterAnimation_2.
		_facial_animation = (RuntimeAnimatorController)Resources.Load("Animation/CommonMotion/CommonFaceMotion_001_AC");
		
		// アニメテキストの読み込み
		_action_text = _text_reader.ReadText("CharacterAnimation/CharacterAnimation_" + _profile._personality_type);
	}

	// ダンス用キャラクターの初期化
	private void InitDanceCharacter() {
		// ダンス用の変数クラスを初期化
		_dance_manager = new DanceAnimationManager();
		_animation = (RuntimeAnimatorController)Resources.Load("Animation/CommonMotion/CommonMotion_001_AC");
		// The dance manager created above is bound to the character only later, in
		// CharacterCommonSetting.
		_facial_animation = (RuntimeAnimatorController)Resources.Load("Animation/DanceMotion/DanceFaceMotion_001_AC");
	}

	// 初期化に必要な素材のロードが完了したイベント
	private void LoadComplete() {
		// Remove が読み込み中に呼ばれていた場合は、ローダーを破棄して終了
		if(_gamecharacter == null) {
			// The init callback is not called on this path.
			_parts_loader.remove();
			_parts_loader = null;
			return;
		}
		// 素材ローダーにパーツをキャラクターにセットするように命令
		_parts_loader.SetPartsToCharacter(_gamecharacter);
		// パーツローダー管理クラスを削除
		_parts_loader.remove();
		// The loader is released right after attaching; later part changes go through
		// CharacterEditor and PartsLoader instead.
		_parts_loader = null;

		// キャラクター編集クラス初期化
		_character_editor.init(_gamecharacter, _assetbundle_manager, _internal_resource_manager, _profile, _coordinate, this);
		// 初期位置を設定
		_gamecharacter.transform.position = _character_position;
		
		// その他のキャラパーツの共通設定
		CharacterCommonSetting();

		// CharacterCommonSetting above relies on the editor being initialised just before it. The
		// action manager is set up only after the controllers are in place.
		_action_manager.init(_gamecharacter, _action_text);
		
		// 初期化時のコールバック
		if(_initialize_callback != null) {
			_initialize_callback();
			_initialize_callback = null;
		}
	}

	/// <summary>
	/// 読み込み完了時及び各々のキャラクターパーツを変更した際に実行するキャラクター共通のセッティング
	/// </summary>
	public void CharacterCommonSetting() {
		// スキンカラーを設定
		_character_editor.SetSkinColor(_coordinate._skin_color);
		// キャラクターのスケールを調整
		_character_editor.SetScale(_profile);
		// バスト重さを設定
		_character_editor.SetBreastWeight(_profile._breast_weight);
		
		// アニメーションを設定
		_character_editor.SetAnimatorController(_animation, _facial_animation);
		// ダンスマネージャークラスが生成されている場合には、ダンス動作に必要な変数を再定義
		if(_dance_manager != null) {
			// Runs after every common setting, including those after part changes, so the dance
			// manager is initialised again each time parts or controllers are reapplied.
			_dance_manager.Initialize(_gamecharacter, _action_manager);
		}
	}

	/// <summary>
	/// 更新
	/// </summary>
	public void Update () {
		// Null before Init and after Remove, so frames in those states do nothing here.
		if(_action_manager != null) {
			_action_manager.Update();
		}
	}
	
	/// <summary>
	/// 遅延更新
	/// </summary>
	public void LateUpdate() {
		if(_action_manager != null) {
			_action_manager.LateUpdate();
		}
		// ダンス用管理クラスの更新
		if(_dance_manager != null) {
			// Only dance-type characters have a dance manager.
			_dance_manager.Update();
		}
	}

	/// <summary>
	/// クラス内のインスタンスを削除
	/// </summary>
	public void Remove() {
		// アクション管理クラスを削除
		if(_action_manager != null) {
			_action_manager.Remove();
			_action_manager = null;
		}

		// 編集クラスを削除
		if(_character_editor != null) {
			_character_editor.remove();
			_character_editor = null;
		}

		// キャラクタークラスを削除
		if(_gamecharacter != null) {
			// The GameCharacter cleans up first, then its GameObject is destroyed; the manager's
			// own GameObject is left in place.
			_gamecharacter.Remove();
			// キャラクターオブジェクトを削除
			Destroy(_gamecharacter.gameObject);
			// A null character here also tells LoadComplete, if parts finish loading later, to
			// discard the loader and return.
			_gamecharacter = null;
		}

		// ダンス管理クラスを削除
		if(_dance_manager != null) {
			_dance_manager.Remove();
			_dance_manager = null;
		}
		
		_profile = null;
		_coordinate = null;

		_assetbundle_manager = null;
		_text_reader = null;
		
		_parts_collision_callback = null;
	}

	#region Character Collision Setting
	
	/// <summary>
	/// キャラクターパーツに対してray照射
	/// ギャラリーでのクリック判定を取るために実装
	/// </summary>
	/// <param name="ray">ray.</param>
	public void RayCastCollision(Ray ray) {
		if(_parts_collision_callback == null) {
			return;
		}
		// キャラクターコライダーに対する判定
		int collision = _gamecharacter.JudgeRayCollision(ray);
		
		// コールバックを呼ぶ
		if(collision != -1) {
			// A result of -1 from JudgeRayCollision counts as no hit; any other value is passed to
			// the callback.
			_parts_collision_callback(collision);
		}
	}

	#endregion

	#region Getter

	public int GetID() {
		return _id;
	}

	public int GetInitializeType() {
		return _initialize_type;
	}
	
	public FashionCoordinate GetCoordinate() {
		return _coordinate;
	}

	#endregion

	#region Setter

	/// <summary>
	/// キャラクターの親オブジェクトを設定する
	/// </summary>
	/// <param name="parent">親オブジェクト</param>
	public void SetCharacterParent(Transform parent) {
		// These setters use _gamecharacter directly, so they are valid only between Init and
		// Remove.
		_gamecharacter.transform.SetParent(parent);
	}
	
	/// <summary>
	/// キャラクターの座標を設定する
	/// </summary>
	/// <param name="position">キャラクター座標</param>
	public void SetCharacterPosition(Vector3 position) {
		_gamecharacter.transform.localPosition = position;
		// Physics bones are re-initialised after each direct change of position, scale, rotation
		// or visibility.
		_gamecharacter.InitializePhysicsBone();
	}

	/// <summary>
	/// キャラクターのスケールを設定する
	/// </summary>
	/// <param name="scale">キャラクタースケール</param>
	public void SetCharacterScale(Vector3 scale) {
		_gamecharacter.transform.localScale = scale;
		_gamecharacter.InitializePhysicsBone();
	}

	/// <summary>
	/// キャラクターの回転度を設定する
	/// </summary>
	/// <param name="angles">キャラクター回転度</param>
	public void SetCharacterRotation(Vector3 angles) {
		_gamecharacter.transform.localEulerAngles = angles;
		_gamecharacter.InitializePhysicsBone();
	}
	
	/// <summary>
	/// アニメーション管理クラスにアニメーション変更を命令
	/// </summary>
	/// <param name="animation_id">Animation ID</param>
	public void SetAnimation(int animation_id) {
		_action_manager.SetAnimation(animation_id);
	}

	/// <summary>
	/// アニメーション管理クラスにアニメーション終了コールバックをセット
	/// </summary>
	/// <param name="callback">アニメーション終了コールバック</param>
	public void SetAnimationEndCallback(Callback callback) {
		// Reaches the body part directly, so the body part must already be attached.
		_gamecharacter._body_parts.SetAnimationEndCallback(callback);
	}

	/// <summary>
	/// キャラクターパーツのクリック判定を有効にした際のコールバック
	/// </summary>
	/// <param name="callback">コールバック</param>
	public void SetMouseClickCallback(CharacterDefinition.CallbackInt callback) {
		_parts_collision_callback = callback;
	} 

	/// <summary>
	/// キャラクター本体の表示状態を設定する
	/// </summary>
	/// <param name="visible">表示状態</param>
	public void SetVisible(bool visible) {
		_gamecharacter.SetVisible(visible);
		_gamecharacter.InitializePhysicsBone();
	}

	/// <summary>
	/// 影のモデルの表示設定
	/// </summary>
	/// <param name="value">表示状態</param>
	public void SetShadowVisible(bool value) {
		_gamecharacter.SetShadowVisible(value);
	}

	/// <summary>
	/// キャラクターの透明度を設定する
	/// </summary>
	/// <param name="alpha">透明度</param>
	public void SetAlpha(float alpha) {
		_gamecharacter.SetAlpha(alpha);
	}

	/// <summary>
	/// キャラクター各パーツのフラッシュ状態を設定する
	/// </summary>
	/// <param name="parts_type">パーツタイプ(CharacterDefinitionで定義)</param>
	/// <param name="emission_color">発行色</param>
	/// <param name="emission_power">発行量</param>
	public void SetFlashStatus(int parts_type, Color emission_color, float emission_power) {
		_gamecharacter.SetFlashStatus(parts_type, emission_color, emission_power);
	}
	
	/// <summary>
	/// キャラクター各パーツのフラッシュ状態を元に戻す
	/// </summary>
	/// <param name="parts_type">パーツタイプ(CharacterDefinitionで定義)</param>
	public void SetOriginalFlashStatus(int parts_type) {
		_gamecharacter.SetOriginalFlashStatus(parts_type);
	}

	/// <summary>
	/// フィジックスボーンが効いた揺れの検査を有効にする
	/// </summary>
	/// <param name="value">ONの時True, OFFの時False</param>
	public void SetPhysicsBoneEnable(bool value) {
		_gamecharacter.SetPhysicsBoneEnable(value);
	}
	
	#endregion

	#region GetClass
	
	/// <summary>
	/// キャラクター編集クラスを取得する
	/// </summary>
	/// <returns>The character editor.</returns>
	public CharacterEditor GetCharacterEditor() {
		return _character_editor;
	}
	
	/// <summary>
	/// キャラクター動作制御クラスを取得する
	/// </summary>
	/// <returns>The action manager.</returns>
	public CharacterActionManager GetActionManager() {
		return _action_manager;
	}

	/// <summary>
	/// ダンス用アニメーション制御クラスを取得する
	/// </summary>
	/// <returns>ダンス用アニメーション制御クラス.</returns>
	public DanceAnimationManager GetDanceManager() {
		return _dance_manager;
	}

	/// <summary>
	/// キャラクターを見つめる際のターゲットとしてのオブジェクトを取得する
	/// </summary>
	/// <returns>The camera target.</returns>
	public GameObject GetCameraTarget() {
		// Like SetAnimationEndCallback, this needs the body part to be attached.
		return _gamecharacter._body_parts.gameObject;
	}

	/// <summary>
	/// キャラクターオブジェクトの名称を設定する
	/// </summary>
	/// <param name="name">オブジェクト名称</param>
	public void SetCharacterObjectName(string name) {
		_gamecharacter.name = name;
	}


	/// <summary>
	/// キャラクターのパーツ設定状態を取得する
	/// </summary>
	/// <returns>The parts setting status.</returns>
	/// <param name="parts_type">Parts type.</param>
	public string GetPartsSettingStatus(int parts_type) {
		return _gamecharacter.GetPartsSettingStatus(parts_type);
	}
	#endregion

}
