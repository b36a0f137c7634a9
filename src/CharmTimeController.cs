/*
 * Loads and holds one character's charm sequence assets: three lip-sync texts, a character motion
 * controller, a camera controller and a stage animation text. Initialize builds asset names from
 * the character's Series number and queues six loads through the resource manager's
 * MultiAssetLoader, counting them. OnLoadCount counts them down, and at zero
 * OnResourceLoadComplete parses the texts and fires the stored callback once. Most getters return
 * null until then, and Remove releases the parsed data.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharmTimeController {
	
	/*
	 * コモンアイテムのアセット類
	 * charm_の後ろに乗っけるのはチャーム番号
	 */
	public static readonly string[] LOCAL_FILEPASS_COMMON_ASSET = {
		"TextAsset/CharacterAnimation/Charm/Charm_",
		"TextAsset/CharacterAnimation/Charm/Charm_",
		"TextAsset/CharacterAnimation/Charm/Charm_",
		"Animation/CharmMotion/Charm_",
	};
	
	/// <summary>
	/// Entries line up by index with LOCAL_FILEPASS_COMMON_ASSET and ASSET_NAME_COMMON_LAST_STRING,
	/// and their order fixes ASSET_INDEX_CHARACTER_MAIN through ASSET_INDEX_CHARACTER_MOTION.
	/// Reordering them changes which loaded asset each index reads.
	/// </summary>
	public static readonly string[] ASSET_NAME_COMMON = {
		"LipSync_CharmTimeN_",
		"LipSync_CharmTimeSuccessN_",
		"LipSync_CharmTimeFailureN_",
		"CharmTime_",
	};
	
	public static readonly string[] ASSET_NAME_COMMON_LAST_STRING = {
		"",
		"",
		"",
		"_AC",
	};

	//チャームリズムのムービー用のアセット類
	public static readonly string[] LOCAL_FILEPASS_RHYTHM_ASSET = {
		"Animation/Camera/",
		"TextAsset/StageAnimation/",
	};
	
	/// <summary>
	/// Each row pairs a camera name with a stage animation name, matched by index to
	/// ASSET_NAME_RHYTHM_LAST_STRING, so only the camera entry gets the _AC suffix.
	/// </summary>
	public static readonly string[][] ASSET_NAME_RHYTHM = {//品質のNを0～3で
		new string[]{"Charm_" , "CharmAnimation_"},
		new string[]{"Charm_" , "CharmAnimationMiddle_"},
		new string[]{"Charm_" , "CharmAnimationLow_"},
	};
	
	public static readonly string[] ASSET_NAME_RHYTHM_LAST_STRING = {
		"_AC",
		"",
	};
	
	//バトルチャームのアセット類
	public static readonly string[] LOCAL_FILEPASS_BATTLE_ASSET = {
		"Animation/Camera/",
		"TextAsset/StageAnimation/",
	};
	
	/// <summary>
	/// Entry 0 is the camera controller and entry 1 the stage animation text, the same order as the
	/// rhythm rows, so indexes 4 and 5 mean the same in either mode.
	/// </summary>
	public static readonly string[] ASSET_NAME_BATTLE = {
		"CharmBattle_",
		"CharmBattleAnimation_",
	};
	
	public static readonly string[] ASSET_NAME_BATTLE_MIDDLE = {
		"CharmBattle_",
		"CharmBattleAnimationMiddle_",
	};
	
	public static readonly string[] ASSET_NAME_BATTLE_LOW = {
		"CharmBattle_",
		"CharmBattleAnimationLow_",
	};
	
	public static readonly string[] ASSET_NAME_BATTLE_LAST_STRING = {
		"_AC",
		"",
	};

	//アセットのリストで同じものを取ってくるための添え字
	public const int ASSET_INDEX_CHARACTER_MAIN = 0;
	public const int ASSET_INDEX_CHARACTER_SUCCESS = 1;
	public const int ASSET_INDEX_CHARACTER_FAILURE = 2;
	public const int ASSET_INDEX_CHARACTER_MOTION = 3;
	/// <summary>
	/// Indexes 4 and 5 point past the four common loads into the two mode-specific loads queued
	/// after them in Initialize.
	/// </summary>
	public const int ASSET_INDEX_CAMERA_ANIMATION = 4;
	public const int ASSET_INDEX_STAGE_ANIMATION = 5;
	
	/// <summary>
	/// Charm numbers are left-padded with zeros to this width: 7 becomes 007, while 1234 stays 1234
	/// because PadLeft never truncates.
	/// </summary>
	public const int DIGIT_OF_CHARM_NUMBER = 3;

	public const float CHARM_RESULT_TIME = 8.0f;
	public const float DRESS_CHANGE_TIME = 9.0f;
	public const float CHARM_END_TIME = 15.0f;

	public const int CHARM_RESULT_SUCCESS = 1;
	public const int CHARM_RESULT_FAILURE = 2;

	private ResourceManager _resource_manager;

	private CharacterStatus _character_status;
	
	//キャラクターの動作データ
	private DanceAnimationData _main_dance_animation;
	private DanceAnimationData _success_dance_animation;
	private DanceAnimationData _failed_dance_animation;

	//文字表示/ライト演出データ
	private CharmControlTextManager _charm_effect_animation_text_manager;
	private StageControlTextLoader _stage_text_loader;

	//キャラクターのモーションデータ
	private RuntimeAnimatorController _charm_character_animation;

	//カメラアニメーションデータ
	private RuntimeAnimatorController _charm_camera_animation;


	//どっちのゴリ押しか
	private bool _battle_flag;

	//初期設定完了を置く場所
	private Callback _on_initialize_complete;

	/// <summary>
	/// Queued loads not yet reported back; OnLoadCount decrements it and triggers completion at
	/// zero or below.
	/// </summary>
	private int _load_count;

	/// <summary>
	/// Load ids in queue order, read through the ASSET_INDEX_* constants; cleared and set to null
	/// once the assets are taken out.
	/// </summary>
	private List<int> _load_id_list;
	/// <summary>
	/// 初期化
	/// </summary>
	public void Initialize(ResourceManager resource_manager, CharacterStatus character_status, int graphic_quality, bool battle_flag, Callback callback) {
		_on_initialize_complete = callback;
		_resource_manager = resource_manager;
		_character_status = character_status;
		_battle_flag = battle_flag;
		//ダンスとテキストのロード
		_load_count = 0;
		_load_id_list = new List<int>();

		// A Series of 12 becomes 012, used both in the bundle folder and in every asset name.
		string number = ("" + _character_status.Series).PadLeft(DIGIT_OF_CHARM_NUMBER, '0');

		//コモンデータのロード
		string common_asset_folder = GlobalManager.ServerUrl("http://cdn.app.example/IdolIncident/AssetBundles/Android/3DCharacter/charm_ac/charm_") + number;

		// With number 012 the loads are LipSync_CharmTimeN_012, LipSync_CharmTimeSuccessN_012,
		// LipSync_CharmTimeFailureN_012 and CharmTime_012_AC, in that order, so their ids sit at
		// indexes 0 to 3.
		for(int i = 0; i < ASSET_NAME_COMMON.Length; i++) {
			_load_count++;
			_load_id_list.Add(_resource_manager.GetMultiAssetLoader().LoadAsset(common_asset_folder, ASSET_NAME_COMMON[i] + number + ASSET_NAME_COMMON_LAST_STRING[i], OnLoadCount));
		}

		// Battle mode queues CharmBattle_012_AC then CharmBattleAnimation_012, filling indexes 4
		// and 5.
		if(battle_flag) {
			for(int i = 0; i < ASSET_NAME_BATTLE.Length; i++) {
				_load_count++;
				_load_id_list.Add(_resource_manager.GetMultiAssetLoader().LoadAsset(common_asset_folder, ASSET_NAME_BATTLE[i] + number + ASSET_NAME_BATTLE_LAST_STRING[i], OnLoadCount));
			}
		} else {
			// GetRhythmAssetName returns the first row of ASSET_NAME_RHYTHM, so the loads are
			// Charm_012_AC then CharmAnimation_012 at indexes 4 and 5.
			string[] asset_name = GetRhythmAssetName(graphic_quality);
			//リズムアクションに必要なデータをロードする
			for(int i = 0; i < asset_name.Length; i++) {
				_load_count++;
				_load_id_list.Add(_resource_manager.GetMultiAssetLoader().LoadAsset(common_asset_folder, asset_name[i] + number + ASSET_NAME_RHYTHM_LAST_STRING[i], OnLoadCount));
			}
		}

	}

	/// <summary>
	/// Each release is guarded by a null check, so a second call does nothing more.
	/// </summary>
	public void Remove() {
		if(_charm_effect_animation_text_manager != null) {
			_charm_effect_animation_text_manager.Remove();
			_charm_effect_animation_text_manager = null;
		}

		if(_stage_text_loader != null) {
			_stage_text_loader.Remove();
			_stage_text_loader = null;
		}
		if(_main_dance_animation != null) {
			_main_dance_animation.Remove();
			_main_dance_animation = null;
		}

		if(_success_dance_animation != null) {
			_success_dance_animation.Remove();
			_success_dance_animation = null;
		}

		if(_failed_dance_animation != null) {
			_failed_dance_animation.Remove();
			_failed_dance_animation = null;
		}

		_resource_manager = null;
	}

	public DanceAnimationData GetMainDanceAnimation() {
		return _main_dance_animation;
	}

	public DanceAnimationData GetSuccessDanceAnimation() {
		return _success_dance_animation;
	}

	public DanceAnimationData GetFailedDanceAnimation() {
		return _failed_dance_animation;
	}

	/// <summary>
	/// Dereferences the text manager, which exists only between load completion and Remove, so call
	/// it only after the initialize callback.
	/// </summary>
	public StageAnimationScriptReader GetCharmBGAnimation() {
		return _charm_effect_animation_text_manager.GetAnimationData();
	}

	public RuntimeAnimatorController GetCharmCharacterAnimation() {
		return _charm_character_animation;
	}

	public RuntimeAnimatorController GetCharmCameraAnimation() {
		return _charm_camera_animation;
	}

	/// <summary>
	/// Called once per finished request; when the count drops to zero or below, every queued asset
	/// is taken as loaded.
	/// </summary>
	private void OnLoadCount() {
		_load_count--;
		if(_load_count <= 0) {
			OnResourceLoadComplete();
		}
	}

	/// <summary>
	/// Reads each asset by its queue index, so the ASSET_INDEX_* constants must follow the order
	/// used in Initialize.
	/// </summary>
	private void OnResourceLoadComplete() {
		MultiAssetLoader m_loader = _resource_manager.GetMultiAssetLoader();
		_main_dance_animation = new DanceAnimationData();
		_success_dance_animation = new DanceAnimationData();
		_failed_dance_animation = new DanceAnimationData();
		_main_dance_animation.ParseText((((TextAsset)m_loader.GetAsset(_load_id_list[ASSET_INDEX_CHARACTER_MAIN], false)) as TextAsset).text);
		_success_dance_animation.ParseText((((TextAsset)m_loader.GetAsset(_load_id_list[ASSET_INDEX_CHARACTER_SUCCESS], false)) as TextAsset).text);
		_failed_dance_animation.ParseText((((TextAsset)m_loader.GetAsset(_load_id_list[ASSET_INDEX_CHARACTER_FAILURE], false)) as TextAsset).text);
		// These two are cast with as, so an asset of another type leaves the field null instead of
		// throwing.
		_charm_character_animation = (m_loader.GetAsset(_load_id_list[ASSET_INDEX_CHARACTER_MOTION], false) as RuntimeAnimatorController);
		_charm_camera_animation = (m_loader.GetAsset(_load_id_list[ASSET_INDEX_CAMERA_ANIMATION], false) as RuntimeAnimatorController);

		_charm_effect_animation_text_manager = new CharmControlTextManager();

		//C#なので一時変数が必要
		StageAnimationScriptReader charm_main = new StageAnimationScriptReader();
		StageAnimationScriptReader charm_success = new StageAnimationScriptReader();
		StageAnimationScriptReader charm_failure = new StageAnimationScriptReader();
		_stage_text_loader = new StageControlTextLoader();
		// The stage animation text holds named control blocks; CharmMain, CharmSuccess and
		// CharmFeilure each feed their own reader below.
		_stage_text_loader.Read((((TextAsset)m_loader.GetAsset(_load_id_list[ASSET_INDEX_STAGE_ANIMATION], false)) as TextAsset).text);

		charm_main.Initialize(_stage_text_loader.GetControlBlock("CharmMain")._control_text);
		charm_success.Initialize(_stage_text_loader.GetControlBlock("CharmSuccess")._control_text);
		charm_failure.Initialize(_stage_text_loader.GetControlBlock("CharmFeilure")._control_text);
		// The manager receives the three readers plus CHARM_RESULT_TIME, 8.0.
		_charm_effect_animation_text_manager.Initialize(charm_main, charm_success, charm_failure, CHARM_RESULT_TIME);

		charm_success.Remove();
		charm_failure.Remove();

		// The id list is dropped here, so the ASSET_INDEX_* lookups work only inside this method.
		_load_id_list.Clear();
		_load_id_list = null;

		//終了の呼び出し
		if(_on_initialize_complete != null) {
			_on_initialize_complete();
			_on_initialize_complete = null;
		}
	}

	/// <summary>
	/// 文字列でライト演出のフォルダー/ファイルを探す
	/// </summary>
	/// <returns>The light assets.</returns>
	/// <param name="charm_number">Charm number.</param>
	private string[] GetCommonAssetFilePass(int charm_number) {
		// Builds folder + number + slash + name + number + suffix: for 12 the last path is
		// Animation/CharmMotion/Charm_012/CharmTime_012_AC.
		List<string> file_pass = new List<string>();
		string number = ("" + charm_number).PadLeft(DIGIT_OF_CHARM_NUMBER, '0');
		
		for(int i = 0; i < LOCAL_FILEPASS_COMMON_ASSET.Length; i++) {
			file_pass.Add(LOCAL_FILEPASS_COMMON_ASSET[i] + number + "/" + ASSET_NAME_COMMON[i] + number + ASSET_NAME_COMMON_LAST_STRING[i]);
		}
		return file_pass.ToArray();
	}
	
	/// <summary>
	/// 文字列で資源を探す
	/// </summary>
	/// <returns>The rhythm charm animation.</returns>
	/// <param name="battle_flag">If set to <c>true</c> battle flag.</param>
	/// <param name="charm_number">Charm number.</param>
	/// <param name="graphic_quality">Graphic quality.</param>
	private string[] GetAssetFilePass(bool battle_flag, int charm_number, int graphic_quality) {
		string[] path;
		string[] names;
		string[] last_string;
		//ゴリ押し分けはナシで
		if(battle_flag) {
			// Battle mode takes ASSET_NAME_BATTLE whatever graphic_quality is; only the rhythm
			// branch passes quality on.
			path = LOCAL_FILEPASS_BATTLE_ASSET;
			names = ASSET_NAME_BATTLE;
			last_string = ASSET_NAME_BATTLE_LAST_STRING;
		} else {
			path = LOCAL_FILEPASS_RHYTHM_ASSET;
			names = GetRhythmAssetName(graphic_quality);
			last_string = ASSET_NAME_RHYTHM_LAST_STRING;
		}
		
		List<string> file_pass = new List<string>();
		string number = ("" + charm_number).PadLeft(DIGIT_OF_CHARM_NUMBER, '0');
		
		// No number folder or slash is inserted here: the rhythm camera path for 12 is
		// Animation/Camera/Charm_012_AC.
		for(int i = 0; i < path.Length; i++) {
			file_pass.Add(path[i] + names[i] + number + last_string[i]);
		}
		return file_pass.ToArray();
	}
	
	private string[] GetRhythmAssetName(int quality) {
		return ASSET_NAME_RHYTHM[0];
	}
}
