/*
 * Drives a three-member charm sequence. Load creates a time controller and a stage for each
 * member, plus one shared character manager, and fires the caller's callback once all seven have
 * reported back through OnResourceLoadCount. Initialize then wires each member's animations,
 * stage, camera and notes effects from those objects, so it must follow Load. PlayCharmAnimation
 * picks the member that PlayResultEffect, ChangeDress and SetCharmNotesResult act on, and plays
 * the phase manager that holds those two callbacks, registered at 8.0 and 9.0. Update ticks the
 * phase manager and the notes effects, and Remove releases everything.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleCharmManager {

    // チームのメンバーは3人。
    public const int COUNT_OF_TEAM_MEMBERS = 3;

    // キャラクターのアニメーション。
    public const int CHARACTER_ANIMATION_CHARM_BEFORE = 0;
    /// <summary>
    /// Indices passed to the character manager's PlayAnimation. PlayCharmAnimation starts with the
    /// before motion, and PlayResultEffect later picks success or failure.
    /// </summary>
    public const int CHARACTER_ANIMATION_CHARM_SUCCESS = 1;
    public const int CHARACTER_ANIMATION_CHARM_FAILURE = 2;

    private ObjectManager3D _object_manager;

    // チーム内のメンバーの衝撃度管理と、それに合わせて変更する背景変更を管理
    private CharmStageManager[] _charm_stage_managers;

    // チーム内のメンバーのチャーム用の時間管理
    private CharmTimeController[] _charm_time_controllers;

    // チーム内のメンバーのチャーム中に流れるノーツを管理
    private CharmNotesEffectManager[] _charm_notes_effect_managers;

    // チームのキャラクター
    private BattleMovieCharacterManagerCharm _charm_character_manager;

    // チャーム中のBGの変更を管理
    private PhaseChangeManager _phase_change_manager;

    // チャーム中のチームメンバー
    private int _playing_character_number;

    // リザルトの成功失敗
    private int[] _charm_results;

    /// <summary>
    /// Completions still expected before the load callback fires. Load sets it to 7, and
    /// OnResourceLoadCount decrements it.
    /// </summary>
    private int _resource_load_count;

    private Callback _on_load_callback;

    public BattleCharmManager() { 
        // 特に何もしない。
    }

	public void  Load(ObjectManager3D object_manager, ResourceManager resource_manager, CharacterProfile[] team_profiles, FashionCoordinate[] team_coordinates, CharacterStatus[] team_status, int graphic_quality, Callback callback) {
		
		_object_manager = object_manager;
		_on_load_callback = callback;
		
		// Three time controllers, three stage managers and the one character manager each receive
		// OnResourceLoadCount, giving 3 + 3 + 1 = 7 expected completions. If the number of loaders
		// started here changes, this sum must change with it, or the callback fires early or
		// never.
		_resource_load_count = COUNT_OF_TEAM_MEMBERS + COUNT_OF_TEAM_MEMBERS + 1;
		
		
		// チーム内のメンバーの衝撃度管理
		_charm_time_controllers = new CharmTimeController[COUNT_OF_TEAM_MEMBERS];
		_charm_stage_managers = new CharmStageManager[COUNT_OF_TEAM_MEMBERS];
		
		// メンバー分のチーム内のメンバーの衝撃度管理を読み込み。
		for (int i = 0; i < COUNT_OF_TEAM_MEMBERS; ++i) {
			//チャーム用の時間管理
			_charm_time_controllers[i] = new CharmTimeController();
			// team_status must hold at least three entries, one per member, or this indexing
			// throws.
			_charm_time_controllers[i].Initialize(resource_manager, team_status[i], graphic_quality, true, OnResourceLoadCount);

			// チャーム用の背景、カメラ
			_charm_stage_managers[i] = object_manager.InitCharmStage(team_status[i], true, OnResourceLoadCount);
		}
		
		_charm_character_manager = new BattleMovieCharacterManagerCharm();
		// team_profiles and team_coordinates go whole to the single character manager, which
		// handles every member; its completion is the seventh count.
		_charm_character_manager.Initialize(object_manager, resource_manager, team_profiles, team_coordinates, OnResourceLoadCount);
	}

    /// <summary>
    /// Initialize
    /// 
    /// チャーム用のオブジェクトの初期化処理
    /// </summary>
    public void Initialize(MaterialStore material_store, GameObjectStore gameobject_store, TextureStore texture_store, ScreenMovieManager screen_movie_manager) {

        _phase_change_manager = new PhaseChangeManager();
        _phase_change_manager.Initialize();

		// Must come after the phase manager is created above, because it registers
		// PlayResultEffect and ChangeDress on it.
		SetDressChangeTime();

        _charm_notes_effect_managers = new CharmNotesEffectManager[COUNT_OF_TEAM_MEMBERS];

        // Every member starts at result 1, which PlayResultEffect and ChangeDress treat as
        // success. SetCharmResult overwrites a member's entry, and any other value means failure.
        _charm_results = new int[COUNT_OF_TEAM_MEMBERS];
        for (int i = 0; i < COUNT_OF_TEAM_MEMBERS; ++i) {
            _charm_results[i] = 1;
        }

        // それぞれメンバーのチャーム管理用のデータを登録
        for (int i = 0; i < COUNT_OF_TEAM_MEMBERS; ++i) {
            // Each member's motion and its main, success and failure dance animations are read
            // from that member's time controller, so the controllers created in Load must hold
            // their data by now.
            _charm_character_manager.SetMotion(i, _charm_time_controllers[i].GetCharmCharacterAnimation());
			
			_charm_character_manager.SetAnimation(i, _charm_time_controllers[i].GetMainDanceAnimation(), material_store);
			_charm_character_manager.SetAnimation(i, _charm_time_controllers[i].GetSuccessDanceAnimation(), material_store);
			_charm_character_manager.SetAnimation(i, _charm_time_controllers[i].GetFailedDanceAnimation(), material_store);

            // The stage receives its background animation object, its texture frame animation, its
            // camera animation and the shared screen movie manager.
            _charm_stage_managers[i].LoadAnimationObject(gameobject_store, _charm_time_controllers[i].GetCharmBGAnimation());
            _charm_stage_managers[i].InitTextureFrameAnimation(texture_store, material_store);
            _charm_stage_managers[i].SetCameraAnimation(_charm_time_controllers[i].GetCharmCameraAnimation());
            _charm_stage_managers[i].SetScreenMovieManager(screen_movie_manager);

            _charm_notes_effect_managers[i] = new CharmNotesEffectManager();
            _charm_notes_effect_managers[i].Initialize();
            // The notes effects are built from the stage's notes data and this member's
            // characters, so they must be created after the stage setup above.
            _charm_notes_effect_managers[i].CreateCharmNotesEffect(_charm_stage_managers[i].GetCharmNotesEffectData(), _charm_character_manager.GetCharacters(i));
        }
    }

    /// <summary>
    /// Update
    /// 
    /// チャーム中のオブジェクトの更新処理。
    /// </summary>
    public void Update() { 

        // Null checks let Update run before Initialize or after Remove without throwing.
        if (_phase_change_manager != null) {
            _phase_change_manager.Update();
        }

        if (_charm_notes_effect_managers != null) {
            for (int i = 0; i < _charm_notes_effect_managers.Length; ++i) {
                _charm_notes_effect_managers[i].Update();
            }
        }

        // チームのキャラクターは自クラスでは操作しない。(毎回処理を行うのがおかしいので)
    }

    /// <summary>
    /// Remove
    /// 
    /// チャーム中のオブジェクトの破棄処理
    /// </summary>
    public void Remove() {

        // Notes effects, the phase manager and the character manager are released first. Stage
        // managers are handed back through _object_manager, which is why that field is cleared
        // only at the very end.
        if (_charm_notes_effect_managers != null) {
            for (int i = 0; i < _charm_notes_effect_managers.Length; ++i) {
                _charm_notes_effect_managers[i].Remove();
                _charm_notes_effect_managers[i] = null;
            }
            _charm_notes_effect_managers = null;
        }

        if (_phase_change_manager != null) {
            _phase_change_manager.Remove();
            _phase_change_manager = null;
        }

        if (_charm_character_manager != null) {
            _charm_character_manager.Remove();
            _charm_character_manager = null;
        }

        if (_charm_stage_managers != null) {
            for (int i = 0; i < _charm_stage_managers.Length; ++i) {
                _object_manager.RemoveCharmStageManager(_charm_stage_managers[i]);
                _charm_stage_managers[i] = null;
            }
            _charm_stage_managers = null;
        }

        if (_charm_time_controllers != null) {
            for (int i = 0; i < _charm_time_controllers.Length; ++i) {
                _charm_time_controllers[i].Remove();
                _charm_time_controllers[i] = null;
            }
            _charm_time_controllers = null;
        }

        _object_manager = null;
    }

    /// <summary>
    /// PlayCharmAnimation
    /// 
    /// チャーム用のアニメーションに変更する。
    /// </summary>
    /// <param name="character_number"></param>
    public void PlayCharmAnimation(int character_number) {
        
        // character_number must be 0 to 2. It stays stored, so the timed callbacks and
        // SetCharmNotesResult later act on this member.
        _playing_character_number = character_number;
        _charm_character_manager.PlayAnimation(_playing_character_number, CHARACTER_ANIMATION_CHARM_BEFORE);

        // Only the stage is reset to result 1. _charm_results keeps whatever SetCharmResult last
        // stored for this member, and that array is what PlayResultEffect and ChangeDress read.
        _charm_stage_managers[_playing_character_number].PlayAnimation(_charm_time_controllers[_playing_character_number].GetCharmBGAnimation());

		// デフォルトのリザルトを入れる
        _charm_stage_managers[_playing_character_number].SetCharmResult(1);

        _charm_notes_effect_managers[_playing_character_number].Play();

        // Plays the phase manager that holds PlayResultEffect at 8.0 and ChangeDress at 9.0 for
        // the member chosen above.
        _phase_change_manager.Play();

        // チャーム用にチーム内のメンバーの表示非表示とチームの背景を表示
        for (int i = 0; i < COUNT_OF_TEAM_MEMBERS; ++i) {
            // Exactly one member and its stage are shown. For example, with character_number 1,
            // members 0 and 2 and their stages are hidden. The third argument here is false, while
            // ChangeDress later passes true.
            if (i == _playing_character_number) {
                _charm_character_manager.SetVisible(i, true, false);
                _charm_stage_managers[i].ChangeStageVisible(true);
            }
            else {
                _charm_character_manager.SetVisible(i, false, false);
                _charm_stage_managers[i].ChangeStageVisible(false);
            }
        }
    }

	/// <summary>
	/// Gathers every material name the charm needs: for each member, its three dance animations and
	/// its background animation, then each stage's own list. Duplicates are kept, and Load must
	/// have run so the arrays exist.
	/// </summary>
	public string[] GetMaterialNameList() {
		
		List<string> material_list = new List<string>();
		
        for (int i = 0; i < _charm_time_controllers.Length; ++i) {
			
			material_list.AddRange(_charm_time_controllers[i].GetMainDanceAnimation()._material_name_list);
			material_list.AddRange(_charm_time_controllers[i].GetSuccessDanceAnimation()._material_name_list);
			material_list.AddRange(_charm_time_controllers[i].GetFailedDanceAnimation()._material_name_list);
			
			material_list.AddRange(_charm_time_controllers[i].GetCharmBGAnimation().MaterialNameList);
		}
		for (int i = 0; i < _charm_stage_managers.Length; ++i) {
			material_list.AddRange(_charm_stage_managers[i].GetMaterialNameList());
		}
		
		return material_list.ToArray();
	}
	
	/// <summary>
	/// Concatenates each stage manager's texture names in member order; duplicates are kept.
	/// </summary>
	public string[] GetTextureNameList() {
        List<string> list = new List<string>();
		for (int i = 0; i < _charm_stage_managers.Length; ++i) {
			list.AddRange(_charm_stage_managers[i].GetTextureNameList());
		}
		return list.ToArray();
	}
	
	/// <summary>
	/// Asset names from each member's background animation, one block per member in order.
	/// </summary>
	public string[] GetObjectNameList() {
        List<string> list = new List<string>();
		for (int i = 0; i < _charm_time_controllers.Length; ++i) {
			list.AddRange(_charm_time_controllers[i].GetCharmBGAnimation().AssetNameList);
		}
		return list.ToArray();
	}
	
	/// <summary>
	/// Movie names from each member's background animation, in member order.
	/// </summary>
	public string[] GetMovieNameList() {
        List<string> list = new List<string>();
		for (int i = 0; i < _charm_time_controllers.Length; ++i) {
			list.AddRange(_charm_time_controllers[i].GetCharmBGAnimation().MovieNameList);
		}
		return list.ToArray();
	}

    /// <summary>
    /// SetCharmResult
    /// 
    /// HPが0になった時に呼ぶ
    /// 
    /// HPが0になったチームを設定する。
    /// </summary>
    public void SetCharmResult(int character_number, int result) {

        // Stores the result for PlayResultEffect and ChangeDress and passes it on to that member's
        // stage; only 1 counts as success there.
        _charm_results[character_number] = result;
        _charm_stage_managers[character_number].SetCharmResult(result);
    }
        
    /// <summary>
    /// Goes to the notes effects of the member last given to PlayCharmAnimation. Before any such
    /// call, that is member 0.
    /// </summary>
    public void SetCharmNotesResult(int result) {
        _charm_notes_effect_managers[_playing_character_number].SetCharmNotesResult(result);
    }

    // ---private---

    // リソースが全部揃ったらコールバック。
    private void OnResourceLoadCount() {
        // Tests <= 0 rather than == 0 and clears the callback after invoking it, so completions
        // past the seventh cannot fire it a second time.
        _resource_load_count--;
        if (_resource_load_count <= 0) {
            if (_on_load_callback != null) {
                _on_load_callback.Invoke();
                _on_load_callback = null;
            }
        }
    }
	
	// チャーム用の時間管理。着替え用。キャラを見せるタイミング
	private void SetDressChangeTime() {
		
		// The result motion is registered at 8.0, before the dress change at 9.0.
		_phase_change_manager.AddFunction(8.0f, PlayResultEffect);
		_phase_change_manager.AddFunction(9.0f, ChangeDress);
	}

	private void PlayResultEffect() {
        // Any result other than 1, such as 0 or 2, plays the failure motion.
        if (_charm_results[ _playing_character_number ] == 1) {
            _charm_character_manager.PlayAnimation(_playing_character_number, CHARACTER_ANIMATION_CHARM_SUCCESS);
        }
        else {
            _charm_character_manager.PlayAnimation(_playing_character_number, CHARACTER_ANIMATION_CHARM_FAILURE);
        }
	}

	private void ChangeDress() {
        // Only a successful result changes visibility. On failure, the member keeps the state that
        // PlayCharmAnimation set.
        if (_charm_results[_playing_character_number] == 1) {
            _charm_character_manager.SetVisible(_playing_character_number, true, true);
        }
	}
}
