/*
 * Creates and tracks the 3D characters, stages and single home room as children of this object,
 * giving each the ResourceManager found by name on first use. The Remove methods drop a manager
 * from tracking, call its own Remove, then destroy its GameObject. Update turns a left-button
 * press and a later release into one ray from the main camera that every tracked character tests.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 3Dオブジェクト(キャラクター、ステージ、ホームの部屋)を生成・削除する管理クラス.
/// 生成したものはこのオブジェクトの子に置く。キャラクターのクリックは、押して離したときに全キャラクターへ判定する.
/// </summary>
public class ObjectManager3D : MonoBehaviour {

	private ResourceManager _resource_manager;

	private int _character_count;		// キャラクターのID(1から順に振る)
	private int _stage_count;			// ステージのID
	private List<GameCharacterManager> _character_list = new List<GameCharacterManager>();
	private List<StageManagerBase> _stage_list = new List<StageManagerBase>();
	private HomeItemManager _home_item_manager;

	private bool _click_wait;			// キャラクタークリック待ち

	private ResourceManager GetResourceManager() {
		if(_resource_manager == null) {
			// Looked up lazily, so the ResourceManager object only has to exist by the first
			// creation call.
			_resource_manager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
		}
		return _resource_manager;
	}

	void Update() {
		if(Input.GetMouseButtonDown(0)) {
			_click_wait = true;
		}
		// A release counts only after a press seen here that CharacterClickEventCancel has not
		// cleared.
		if(Input.GetMouseButtonUp(0) && _click_wait) {
			_click_wait = false;
			if(Camera.main != null) {
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				// Every character is tested, even after one is hit; whether it reacts is decided
				// by its RayCastCollision.
				for(int i = 0; i < _character_list.Count; i++) {
					_character_list[i].RayCastCollision(ray);
				}
			}
		}
	}

	#region Character

	// 編集用キャラクター
	public GameCharacterManager InitEditCharacter(CharacterProfile profile, FashionCoordinate coordinate, Vector3 position, Callback callback) {
		return InitCharacter(profile, coordinate, position, CharacterDefinition.CHARACTER_INITIALIZE_EDIT, callback);
	}

	// ダンス用キャラクター
	public GameCharacterManager InitDanceCharacter(CharacterProfile profile, FashionCoordinate coordinate, Vector3 position, Callback callback) {
		return InitCharacter(profile, coordinate, position, CharacterDefinition.CHARACTER_INITIALIZE_DANCE, callback);
	}

	private GameCharacterManager InitCharacter(CharacterProfile profile, FashionCoordinate coordinate, Vector3 position, int initialize_type, Callback callback) {
		GameCharacterManager manager = new GameObject().AddComponent<GameCharacterManager>();
		manager.transform.SetParent(transform);
		_character_list.Add(manager);
		// Counted before Init, so the first character gets ID 1; IDs are not reused after removal.
		_character_count++;
		manager.Init(_character_count, profile, coordinate, GetResourceManager(), position, initialize_type, callback);
		return manager;
	}

	public void RemoveGameCharacterManager(GameCharacterManager manager) {
		// Dropped from the list first, so Update no longer sends rays to it.
		_character_list.Remove(manager);
		manager.Remove();
		Destroy(manager.gameObject);
	}

	// 押されているクリックをキャラクターに渡さない
	public void CharacterClickEventCancel() {
		_click_wait = false;
	}

	#endregion

	#region Stage

	public StageManager InitStage(int stage_number, int skydome_type, Callback callback) {
		StageManager manager = CreateStageManager<StageManager>();
		manager.Init(_stage_count, stage_number, skydome_type, GetResourceManager(), callback);
		return manager;
	}

	public void RemoveStageManager(StageManager manager) {
		RemoveStage(manager);
	}

	public CharmStageManager InitCharmStage(CharacterStatus character_status, bool battle_flag, Callback callback) {
		CharmStageManager manager = CreateStageManager<CharmStageManager>();
		manager.Init(_stage_count, character_status, battle_flag, GetResourceManager(), callback);
		return manager;
	}

	public void RemoveCharmStageManager(CharmStageManager manager) {
		RemoveStage(manager);
	}

	public BattleStageManager InitBattleStage(int stage_id, int stage_attribute, Callback callback) {
		BattleStageManager manager = CreateStageManager<BattleStageManager>();
		manager.Init(_stage_count, stage_id, stage_attribute, GetResourceManager(), callback);
		return manager;
	}

	public void RemoveBattleStageManager(BattleStageManager manager) {
		RemoveStage(manager);
	}

	private T CreateStageManager<T>() where T : StageManagerBase {
		T manager = new GameObject().AddComponent<T>();
		manager.transform.SetParent(transform);
		_stage_list.Add(manager);
		// Counted before the caller's Init, so stage IDs start at 1 and one counter is shared by
		// all three stage kinds.
		_stage_count++;
		return manager;
	}

	private void RemoveStage(StageManagerBase manager) {
		_stage_list.Remove(manager);
		manager.Remove();
		Destroy(manager.gameObject);
	}

	#endregion

	#region Home

	// ホームの部屋と家具(前の部屋は削除する)
	public HomeItemManager InitHomeItemManager(int[] furnitures_id, Callback callback) {
		RemoveHomeItemManager();
		// Replacing the field means a HomeItemManager returned earlier now refers to a destroyed
		// object.
		_home_item_manager = new GameObject("HomeItemManager").AddComponent<HomeItemManager>();
		_home_item_manager.transform.SetParent(transform);
		_home_item_manager.Initialize(GetResourceManager(), furnitures_id, callback);
		return _home_item_manager;
	}

	private void RemoveHomeItemManager() {
		if(_home_item_manager != null) {
			_home_item_manager.Remove();
			Destroy(_home_item_manager.gameObject);
			_home_item_manager = null;
		}
	}

	#endregion

	// 生成したものを全て削除
	public void Remove() {
		// Always takes index 0 because each removal shrinks the list; a foreach here would fail as
		// the list changes.
		while(_character_list.Count > 0) {
			RemoveGameCharacterManager(_character_list[0]);
		}
		while(_stage_list.Count > 0) {
			RemoveStage(_stage_list[0]);
		}
		RemoveHomeItemManager();
		// Also drops a pending press, so a later release reaches no character.
		_click_wait = false;
	}
}
