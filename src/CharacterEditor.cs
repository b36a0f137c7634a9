/*
 * Swaps one part category of a loaded character at a time and applies edit settings such as skin
 * color, scale, breast weight, alpha and animator controllers. ChangeParts stores its arguments in
 * fields, hides the character, and picks one of several paths: finish at once, empty the old slot,
 * load a default part for the old sub type first, or load the new part directly. Loads go through
 * PartsLoader from either an asset bundle or a local resource, as chosen by
 * Setting3D.PARTS_LOAD_TYPE. The completion handlers read the same fields back, so a second
 * ChangeParts before the first reports back overwrites them. Once loading reports back, each path
 * ends in CallPartsLoadCallback, which shows the character again and fires the caller's callback
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

using PartsControl;

/// <summary>
/// 衣装変更、身体サイズ調整など、各部分のパーツ読み込み、変更を管理するクラス
/// </summary>
public class CharacterEditor {
	
	/// <summary>
	/// Owner of this editor; used to hide and show the character around loads and to rerun
	/// CharacterCommonSetting after each part is attached.
	/// </summary>
	private GameCharacterManager _character_manager;
	
	private GameCharacter _edit_character;			// 編集対象のキャラクター
	
	private CharacterProfile _profile;				// プロフィール（参照先：GameCharacterManager）
	private FashionCoordinate _coordinate;			// 衣装情報（参照先：GameCharacterManager）

	private AssetBundleManager _assetbundle_manager;
	private InternalResourceManager _internal_resource_manager;

	// ローディングした際の一時保存変数
	private int _change_parts_category;
	/// <summary>
	/// Passed unchanged to every PartsLoader call made for the current change.
	/// </summary>
	private int _change_parts_load_state;
	/// <summary>
	/// Null means the category is being emptied; the completion handlers test it to decide whether
	/// a second load follows the default part.
	/// </summary>
	private CharacterPartsData _parts_data;
	/// <summary>
	/// Only the handle that matches PARTS_LOAD_TYPE of the sub type being loaded is set. The
	/// completion handler picks it with the same test and clears it afterwards.
	/// </summary>
	private AssetBundleData _load_parts_data;
	private ResourceData _load_parts_data_local;
	private Callback _parts_load_callback;

	public CharacterEditor() {}
			
	/// <summary>
	/// 初期化
	/// </summary>
	public void init(GameCharacter character, AssetBundleManager assetbundle_manager, InternalResourceManager internal_resource_manager, CharacterProfile profile, FashionCoordinate coordinate, GameCharacterManager character_manager) {
		// Called from GameCharacterManager.LoadComplete after the initial parts are attached; the
		// other methods here use these references without null checks.
		_character_manager = character_manager;
		
		_edit_character = character;
		_profile = profile;
		_coordinate = coordinate;
			
		_assetbundle_manager = assetbundle_manager;
		_internal_resource_manager = internal_resource_manager;
	}
	
	/// <summary>
	/// クラス内のインスタンスを削除
	/// </summary>
	public void remove() {
		// 変数の削除
		_edit_character = null;
		
		_assetbundle_manager = null;
		_internal_resource_manager = null;
		
		_parts_load_callback = null;
		_character_manager = null;
		_parts_data = null;
	}
			
	/// <summary>
	/// ボディのバストパーツのウェイトを変更する
	/// </summary>
	public void SetBreastWeight(float weight) {
		// A character without a body part skips the weight without any error.
		if(_edit_character._body_parts != null) {
			_edit_character._body_parts.setBreastWeight(weight);
		}
	}


	/// <summary>
	/// キャラクター全体のスキンカラーを設定する
	/// </summary>
	public void SetSkinColor(Color skin_color) {
		_edit_character.SetSkinColor(skin_color);
		// Also stored in the coordinate because CharacterCommonSetting reapplies
		// _coordinate._skin_color after every part change; without this, that step would restore
		// the old color.
		_coordinate._skin_color = skin_color;
	}

	/// <summary>
	/// ボーンディレクターを動かしてキャラクターの各部位のスケールを調整する
	/// </summary>
	public void SetScale(CharacterProfile profile) {
		_edit_character.SetCharacterScale(profile);
	}

	/// <summary>
	/// キャラクターの透明度を設定する
	/// </summary>
	/// <param name="alpha">透明度</param>
	public void SetAlpha(float alpha) {
		_edit_character.SetAlpha(alpha);
	}
	
	/// <summary>
	/// キャラクターのアニメーターコントローラーを設定する
	/// </summary>
	public void SetAnimatorController(RuntimeAnimatorController controller, RuntimeAnimatorController facial_controller) {
		_edit_character.setAnimatorController(controller);
		_edit_character.setAnimatorControllerFacial(facial_controller);
		// Physics bones are re-initialised only after both controllers are in place.
		// SetAnimatorControllerBody below sets the body controller alone and skips this step.
		_edit_character.InitializePhysicsBone();
	}

	/// <summary>
	/// キャラクターのボディモデルのみにアニメーターコントローラーを設定する
	/// </summary>
	/// <param name="controller">Controller.</param>
	public void SetAnimatorControllerBody(RuntimeAnimatorController controller) {
		_edit_character.setAnimatorController(controller);
	}

	#region Change Parts
	
	/// <summary>
	/// パーツを変更する
	/// </summary>
	/// <param name="parts_category">パーツのカテゴリ</param>
	/// <param name="parts_data">パーツの種類</param>
	/// <param name="callback">コールバック</param>
	/// <param name="dress_load_state">キャラクター編集場面（0:新規読み込み、1:ダイアログだし）</param>
	public void ChangeParts(int parts_category, CharacterPartsData parts_data, Callback callback, int dress_load_state = 0) {
		// 引数の内部保存
		_change_parts_category = parts_category;
		_change_parts_load_state = dress_load_state;
		_parts_data = parts_data;
		_parts_load_callback = callback;

		// 装着物もなく、装着しようとして物もない場合には読み込み完了を通知して終了
		if(parts_data == null && _coordinate._parts_data_array[parts_category] == null) {
			// Example: emptying a slot that is already empty finishes here without hiding the
			// character or starting any load.
			CallPartsLoadCallback();
			return;
		}
		
		// パーツ読み込み中は透明にしておく
		_character_manager.SetVisible(false);
			
		// パーツの大分類が変わる場合には、読み込みの前に置き換えるパーツを削除しておき、変な物がひっついている状態にならないようにする(初期パーツのケースも含む）
		if(parts_data == null || (_coordinate._parts_data_array[parts_category] != null && _coordinate._parts_data_array[parts_category].SubType != _parts_data.SubType)) {
			// 大分類変更後のパーツが初期パーツある場合
			if(_profile.GetDefaultPartsEnable(_coordinate._parts_data_array[parts_category].SubType)) {
				// Example: the slot holds a part of sub type 2 and the new part has sub type 5. If
				// the profile has a default for sub type 2, that default loads first, and
				// DefaultPartsLoadComplete then starts the new part. The sub type is read from the
				// slot, which still holds the old part at this point.
				LoadDefaultParts(_coordinate._parts_data_array[parts_category].SubType);
			} else {
				// 初期パーツがない場合（例：インナー、トップスなど）
				_edit_character.SetParts(_coordinate._parts_data_array[parts_category].SubType, null, true);
				// The slot is emptied because no load will complete for the old sub type;
				// SetCharacterParts fills it again only if a new part loads.
				_coordinate._parts_data_array[parts_category] = null;
				if(_parts_data != null) {		// パーツの変更がなく、読み込むパーツもない場合はアップデートに供する装備がないので、通常読み込みメソッドに飛ばさない
					LoadNewParts();
				} else {
					CallPartsLoadCallback();
				}
			}
		} else {
			// パーツのサブタイプが同じなら普通に読み込み
			LoadNewParts();
		}
	}

	/// <summary>
	/// 置き換わるパーツがボーン構造の大分類が違って指定なしになった場合に初期パーツを呼び出す
	/// 例：重複しない靴下を装着⇒下着上下セットを装着⇒靴下の大分類は1つ前に装着していた靴下の初期パーツ
	/// </summary>
	/// <param name="sub_type">Sub type.</param>
	private void LoadDefaultParts(int sub_type) {
		// Both branches report to DefaultPartsLoadComplete, which repeats this PARTS_LOAD_TYPE
		// test on the same sub type to find the handle that was set.
		if(Setting3D.PARTS_LOAD_TYPE[sub_type] == 1) {
			// 初期パーツはアセットバンドルで作られている
			_load_parts_data = PartsLoader.LoadDefaultParts(_assetbundle_manager, _profile._character_id, sub_type, _change_parts_load_state, DefaultPartsLoadComplete);
		} else {
			// 初期パーツはローカルリソースから呼び出す
			_load_parts_data_local = PartsLoader.LoadDefaultPartsLocal(_internal_resource_manager, _profile._character_id, sub_type, _change_parts_load_state, DefaultPartsLoadComplete);
		}
	}

	/// <summary>
	/// ユーザーが変更した新しいパーツを生成する
	/// </summary>
	private void LoadNewParts() {
		// パーツがアセットバンドルの場合
		if(Setting3D.PARTS_LOAD_TYPE[_parts_data.SubType] == 1) {
			// PartsLoadComplete reads _parts_data.SubType again to choose between the two handles.
			_load_parts_data = PartsLoader.LoadParts(_assetbundle_manager, _parts_data, _change_parts_load_state, PartsLoadComplete);
		} else {
			// ローカルリソースに含まれているパーツの場合
			_load_parts_data_local = PartsLoader.LoadPartsLocal(_internal_resource_manager, _parts_data, _change_parts_load_state, PartsLoadComplete);
		}
	}

	/// <summary>
	///  大分類が異なるパーツ変更時に呼ばれる初期パーツの読み込みが完了した際に呼び出す
	/// </summary>
	private void DefaultPartsLoadComplete() {
		// The old sub type is read from the slot before SetCharacterParts overwrites it with null,
		// because default parts carry no CharacterPartsData.
		int parts_type;
		GameObject parts;
		
		// ユーザーが実際に変更する前のパーツを取得
		parts_type = _coordinate._parts_data_array[_change_parts_category].SubType;
		
		if(Setting3D.PARTS_LOAD_TYPE[parts_type] == 1) {
			// On a failed load the error is logged and the change ends here, so a requested new
			// part is not loaded.
			if(_load_parts_data._error != null) {
				UnityEngine.Debug.Log(_load_parts_data._error);
				CallPartsLoadCallback();
				return;
			}
			parts = (GameObject)_assetbundle_manager.GetAssetBundleOnce(_load_parts_data._id);
			// パーツを非表示にしておく
			PartsHide(parts);
			// パーツをキャラクターにセット
			SetCharacterParts(parts_type, null, parts.GetComponent<CharacterPartsBase>());
			//アセットバンドルリソースを解放
			_load_parts_data = null;
		} else {
			if(_load_parts_data_local._error != null) {
				UnityEngine.Debug.Log(_load_parts_data_local._error);
				CallPartsLoadCallback();
				return;
			}
			// The local handle is released with Remove only after the instance has been taken from
			// it.
			parts = (GameObject)_internal_resource_manager.GetResourceInstance(_load_parts_data_local);
			// パーツを非表示にしておく
			PartsHide(parts);
			SetCharacterParts(parts_type, null, parts.GetComponent<CharacterPartsBase>());
			// ローカルリソースデータを削除
			_load_parts_data_local.Remove();
			_load_parts_data_local = null;
		}

		// 置き換えるパーツがあれば、パーツの読み込みを開始する
		if(_parts_data != null) {
			LoadNewParts();
		} else {
			CallPartsLoadCallback();
		}
	}

	/// <summary>
	/// パーツが読み込み終わったイベント。
	/// </summary>
	private void PartsLoadComplete() {
		// Same flow as DefaultPartsLoadComplete, but the part goes under its own sub type,
		// _parts_data is recorded in the slot, and no further load follows.
		GameObject parts;
		
		// パーツがアセットバンドルの場合
		if(Setting3D.PARTS_LOAD_TYPE[_parts_data.SubType] == 1) {
			// アセットバンドルの読み込みが失敗した場合はログを出力して終了
			if(_load_parts_data._error != null) {
				UnityEngine.Debug.Log(_load_parts_data._error);
				CallPartsLoadCallback();
				return;
			}

			parts = (GameObject)_assetbundle_manager.GetAssetBundleOnce(_load_parts_data._id);
			// パーツを非表示にしておく
			 PartsHide(parts);
			// 読み込んだパーツをキャラクターにセットする
			SetCharacterParts(_parts_data.SubType, _parts_data, parts.GetComponent<CharacterPartsBase>());
			// アセットバンドルリソースを解放
			_load_parts_data = null;
		} else {
			if(_load_parts_data_local._error != null) {
				UnityEngine.Debug.Log(_load_parts_data_local._error);
				CallPartsLoadCallback();
				return;
			}

			parts = (GameObject)_internal_resource_manager.GetResourceInstance(_load_parts_data_local);
			// パーツを非表示にしておく
			 PartsHide(parts);
			// 読み込んだパーツをキャラクターにセットする
			SetCharacterParts(_parts_data.SubType, _parts_data, parts.GetComponent<CharacterPartsBase>());
			// ローカルリソースによって読まれたパーツを削除する
			_load_parts_data_local.Remove();
			_load_parts_data_local = null;
		}
		
		// Reached after either source has attached the part; the error paths above return earlier
		// through the same call.
		CallPartsLoadCallback();
	}

	/// <summary>
	/// 新しいパーツが読み込んだ後のキャラクターへの装着と、紐づけの処理
	/// </summary>
	private void SetCharacterParts(int sub_type, CharacterPartsData parts_data, CharacterPartsBase parts) {
		// キャラクターにパーツをセット		
		_edit_character.SetParts(sub_type, parts, false);
		// キャラクターの大分類にパーツを紐づける
		_coordinate._parts_data_array[_change_parts_category] = parts_data;
		
		// キャラクター共通の設定を再実行する
		_character_manager.CharacterCommonSetting();
	}

	/// <summary>
	/// パーツ読み込み終了した際にコールバックを呼び出す
	/// </summary>
	private void CallPartsLoadCallback() {
		// キャラクターを表示する
		_character_manager.SetVisible(true);
			
		// 読み込み終了のコールバック
		if(_parts_load_callback != null) {
			// Cleared before the call so each ChangeParts reports once.
			Callback callback = _parts_load_callback;
			_parts_load_callback = null;
			// Because the field is already null, a callback that starts another ChangeParts keeps
			// the callback it stores.
			callback();
		}
	}
	
	/// <summary>
	/// 読み込んだパーツを非表示にする
	/// </summary>
	/// <param name="parts">パーツオブジェクト</param>
	private void PartsHide(GameObject parts) {
		// Requires a CharacterPartsBase on the loaded object, as SetCharacterParts does.
		parts.GetComponent<CharacterPartsBase>().SetMeshVisible(false);
	}

	#endregion
}
