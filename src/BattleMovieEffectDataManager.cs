/*
 * Loads and holds the presentation assets for one numbered battle: an effect-data prefab, a
 * character animator controller, a stage-setting text and a fixed set of dance-motion texts, all
 * requested by name through the resource manager's multi-asset loader. Load queues every request
 * and counts outstanding ones; OnLoadCount counts them down, and OnLoadComplete then fetches each
 * asset by its queue position, parses the setting text into three stage-animation readers and the
 * dance texts into four lists, and fires the caller's callback once. Most getters and the
 * camera/spotlight methods dereference those fields, so they need the load to have completed.
 * Remove releases the parsed objects.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// バトル演出マネージャー.
/// </summary>
public class BattleMovieEffectDataManager
{
	/// <summary> 開幕演出制御用のテキストアセットのブロック名 </summary>
	public const string BLOCK_NAME_START_EFFECT_CONTROL = "StartStageEffect";
	/// <summary> バトル演出制御用のテキストアセットのブロック名 </summary>
	public const string BLOCK_NAME_BATTLE_EFFECT_CONTROL = "BattleStageEffect";
	/// <summary> 結果演出制御用のテキストアセットのブロック名 </summary>
	public const string BLOCK_NAME_RESULT_EFFECT_CONTROL = "ResultStageEffect";
	// カメラの座標アニメーションの再生時間
	public const float COORDINATE_BATTLE_START_TIME = 3f;
	public const float COORDINATE_BATTLE_TIME = 10f;
	public const float COORDINATE_RESULT_TIME = 6f;
	public const int ANIMATION_ID_START_1 = 0;
	public const int ANIMATION_ID_START_2 = 1;
	public const int ANIMATION_ID_START_3 = 2;
	public const int ANIMATION_ID_MAIN_1 = 3;
	public const int ANIMATION_ID_MAIN_2 = 4;
	public const int ANIMATION_ID_WIN_1 = 5;
	public const int ANIMATION_ID_WIN_2 = 6;
	public const int ANIMATION_ID_WIN_3 = 7;
	public const int ANIMATION_ID_LOSE_1 = 8;
	public const int ANIMATION_COMBINATION_WIN = 21;
	public const int ANIMATION_COMBINATION_LOSE = 22;
	public const int ANIMATION_COMBINATION_LAST_LOSE = 23;
	public const int ANIMATION_COMBINATION_LAST_WIN_CENTER = 24;
	public const int ANIMATION_COMBINATION_LAST_WIN = 25;
	// バトルシーンで使用するカメラのアニメーションID
	public const int CAMERA_ANIMATION_COORDINATE_BATTLE_START = 1;
	public const int CAMERA_ANIMATION_COORDINATE_BATTLE_FIRST = 2;
	public const int CAMERA_ANIMATION_COORDINATE_BATTLE_SECOND = 3;
	public const int CAMERA_ANIMATION_COORDINATE_BATTLE_THIRD = 4;
	public const int CAMERA_ANIMATION_FINAL_RESULT = 5;
	public const int CAMERA_ANIMATION_WIN_LEFT = 6;
	public const int CAMERA_ANIMATION_WIN_RIGHT = 7;

	// ファイルパス
	public static readonly string[] LOCAL_FILEPASS = new string[] {
		"Prefabs/Stages/",
		"Animation/CommonMotion/",
		"TextAsset/StageAnimation/"
	};
	public const string LOCAL_FILEPASS_CHARACTER_CONTROL = "TextAsset/CharacterAnimation/Battle/";
	// 読み込みファイル名
	public static readonly string[] ASSET_NAMES = new string[] {
		"BattleEffectData_",
		"BattleStageAnimation_",
		"BattleStageSetting_"
	};
	/// <summary>
	/// Parallel to ASSET_NAMES and LOCAL_FILEPASS by index: only the second asset (the animator
	/// controller) gets the "_AC" suffix.
	/// </summary>
	public static readonly string[] ASSET_LAST_STRING = new string[] {
		string.Empty,
		"_AC",
		string.Empty
	};
	public const string TEXT_NAME_BATTLE_START = "BattleStart_";
	public const string TEXT_NAME_BATTLE_MAIN = "BattleMain_";
	public const string TEXT_NAME_BATTLE_WIN = "BattleWin_";
	public const string TEXT_NAME_BATTLE_LOSE = "BattleLose_";
	/// <summary>
	/// Each count decides how many numbered texts are requested for a phase, starting from 001, and
	/// must stay in step with the ASSET_INDEX_TEXT_* offsets below.
	/// </summary>
	public const int TEXT_COUNT_BATTLE_START = 3;
	public const int TEXT_COUNT_BATTLE_MAIN = 2;
	public const int TEXT_COUNT_BATTLE_WIN = 3;
	public const int TEXT_COUNT_BATTLE_LOSE = 1;
	public const int DIGIT_OF_BATTLE_NUMBER = 3;
	/// <summary>
	/// Positions in the load-id list, matching the order Load adds names: the three ASSET_NAMES
	/// entries at 0 to 2, then 3 start texts from 3, 2 main texts from 6 (3+3), 3 win texts from 8
	/// (6+2) and 1 lose text at 11 (8+3), twelve requests in all.
	/// </summary>
	public const int ASSET_INDEX_DATA_PREFAB = 0;
	public const int ASSET_INDEX_CHARACTER_MOTION = 1;
	public const int ASSET_INDEX_STAGE_SETTING = 2;
	public const int ASSET_INDEX_TEXT_BATTLE_START = 3;
	public const int ASSET_INDEX_TEXT_BATTLE_MAIN = 6;
	public const int ASSET_INDEX_TEXT_BATTLE_WIN = 8;
	public const int ASSET_INDEX_TEXT_BATTLE_LOSE = 11;

	/// <summary>リソースマネージャー.</summary>
	ResourceManager _resource_manager;
	/// <summary>キャラクター制御用のアニメーションコントローラー.</summary>
	RuntimeAnimatorController _character_motion;
	/// <summary>開幕ステージアニメーション.</summary>
	StageAnimationScriptReader _start_stage_animation;
	/// <summary>バトルステージアニメーション.</summary>
	StageAnimationScriptReader _battle_stage_animation;
	/// <summary>結果ステージアニメーション.</summary>
	StageAnimationScriptReader _result_stage_animation;
	/// <summary>開幕キャラクター用のダンスアニメーション制御データ.</summary>
	List<DanceAnimationData> _start_animations;
	/// <summary>バトル用のダンスアニメーション制御データ.</summary>
	List<DanceAnimationData> _battle_animations;
	/// <summary>勝利用のダンスアニメーション制御データ.</summary>
	List<DanceAnimationData> _win_animations;
	/// <summary>敗北用のダンスアニメーション制御データ.</summary>
	List<DanceAnimationData> _lose_animations;
	/// <summary>バトル演出データ.</summary>
	BattleMovieEffectData _battle_movie_effect_data;
	/// <summary>共通キャラクターモーション.</summary>
	RuntimeAnimatorController _common_character_motion;
	/// <summary>共通表情モーション.</summary>
	RuntimeAnimatorController _common_face_motion;
	/// <summary>ダンス表情モーション.</summary>
	RuntimeAnimatorController _dance_face_motion;

	/// <summary>リソース読み込み数.</summary>
	int _load_count;
	/// <summary>読み込みIDリスト.</summary>
	List<int> _load_id_list;
	/// <summary>ロード完了コールバック関数.</summary>
	Callback _on_load_complete;

	/// <summary>
	/// Resets the counters and list, builds all twelve asset names for the given battle and queues
	/// one loader request per name, each reporting back to OnLoadCount.
	/// </summary>
	public void Load(
		ResourceManager resource_manager,
		int battle_number,
		Callback callback)
	{
		_resource_manager = resource_manager;
		_on_load_complete = callback;

		_load_count = 0;
		_load_id_list = new List<int>();

		// 読み込むアセット名を取得
		List<string> asset_names = new List<string>();
		// Decimal form of the number left-padded with zeros to three characters, e.g. 7 gives
		// "007"; numbers with more digits are left as they are.
		string battle_number_string = (string.Empty + battle_number).PadLeft(DIGIT_OF_BATTLE_NUMBER, '0');
		// Every asset comes from the same bundle location, whose last part is the padded battle
		// number.
		string asset_url = GlobalManager.ServerUrl("https://cdn.app.example/AssetBundles/Android/3DCharacter/battlepb_ac/battlepb_") + battle_number_string;
		for(int i = 0; i < ASSET_NAMES.Length; i++)
		{
			// For battle 7 this yields "BattleEffectData_007", "BattleStageAnimation_007_AC" and
			// "BattleStageSetting_007".
			asset_names.Add(ASSET_NAMES[i] + battle_number_string + ASSET_LAST_STRING[i]);
		}
		asset_names.AddRange(GetTextAssetName(TEXT_NAME_BATTLE_START, TEXT_COUNT_BATTLE_START));
		asset_names.AddRange(GetTextAssetName(TEXT_NAME_BATTLE_MAIN, TEXT_COUNT_BATTLE_MAIN));
		asset_names.AddRange(GetTextAssetName(TEXT_NAME_BATTLE_WIN, TEXT_COUNT_BATTLE_WIN));
		asset_names.AddRange(GetTextAssetName(TEXT_NAME_BATTLE_LOSE, TEXT_COUNT_BATTLE_LOSE));

		for(int i = 0; i < asset_names.Count; i++)
		{
			// The count goes up before each request so that it reflects the outstanding requests
			// that OnLoadCount decrements.
			_load_count++;
			// Ids are stored in request order, so an id's list position equals the ASSET_INDEX_*
			// constant used to fetch that asset later.
			_load_id_list.Add(_resource_manager.GetMultiAssetLoader().LoadAsset(asset_url, asset_names[i], OnLoadCount));
		}
	}

	/// <summary>
	/// Every field is null-checked before use and nulled after, so calling Remove again, or before
	/// a load finished, skips what was never set.
	/// </summary>
	public void Remove()
	{
		// バトル演出データ.
		if(_battle_movie_effect_data != null)
		{
			_battle_movie_effect_data.Remove();
			_battle_movie_effect_data = null;
		}
		// 開幕ステージアニメーション.
		if(_start_stage_animation != null)
		{
			_start_stage_animation.Remove();
			_start_stage_animation = null;
		}
		// バトルステージアニメーション.
		if(_battle_stage_animation != null)
		{
			_battle_stage_animation.Remove();
			_battle_stage_animation = null;
		}
		// 結果ステージアニメーション.
		if(_result_stage_animation != null)
		{
			_result_stage_animation.Remove();
			_result_stage_animation = null;
		}
		// バトル用の制御データリスト
		if(_battle_animations != null)
		{
			RemoveDanceAnimationDataList(_battle_animations);
			_battle_animations = null;
		}
		// 開幕用の制御データリスト
		if(_start_animations != null)
		{
			RemoveDanceAnimationDataList(_start_animations);
			_start_animations = null;
		}
		// 勝利用の制御データリスト
		if(_win_animations != null)
		{
			RemoveDanceAnimationDataList(_win_animations);
			_win_animations = null;
		}
		// 敗北用の制御データリスト
		if(_lose_animations != null)
		{
			RemoveDanceAnimationDataList(_lose_animations);
			_lose_animations = null;
		}
		_resource_manager = null;
		_character_motion = null;
	}

	/// <summary>
	/// メインカメラをアクティブにする
	/// </summary>
	/// <param name="status">true:アクティブ状態 false:非アクティブ状態</param>
	public void SetCameraActive(bool status)
	{
		// Switches the whole GameObject of the effect data's camera, not just the camera
		// component.
		_battle_movie_effect_data._camera.gameObject.SetActive(status);
	}

	/// <summary>
	/// カメラアニメーションをプレイする
	/// </summary>
	/// <param name="animation_number">プレイするアニメーションの番号</param>
	public void PlayCameraAnimation(int animation_number)
	{
		_battle_movie_effect_data.PlayCameraAnimation(animation_number);
	}

	/// <summary>
	/// スポットライトのアクティブ状態を変える
	/// </summary>
	/// <param name="spot_light_number">変更するスポットライトの番号</param>
	/// <param name="status">true:非アクティブ状態 false:アクティブ状態</param>
	public void SetSpotLightActive(int spot_light_number, bool status)
	{
		_battle_movie_effect_data.SetSpotLightActive(spot_light_number, status);
	}

	public RuntimeAnimatorController GetCharacterMotion()
	{
		return _character_motion;
	}

	public RuntimeAnimatorController GetCommonCharacterMotion()
	{
		return _common_character_motion;
	}

	public RuntimeAnimatorController GetCommonFaceMotion()
	{
		return _common_face_motion;
	}

	public RuntimeAnimatorController GetDanceFaceMotion()
	{
		return _dance_face_motion;
	}

	public StageAnimationScriptReader GetStartStageAnimation()
	{
		return _start_stage_animation;
	}

	public StageAnimationScriptReader GetBattleStageAnimation()
	{
		return _battle_stage_animation;
	}

	public StageAnimationScriptReader GetResultStageAnimation()
	{
		return _result_stage_animation;
	}

	public Vector3[] GetBasePosition()
	{
		return _battle_movie_effect_data.GetStartPositions();
	}

	public Vector3[] GetSpotLightPosition()
	{
		return _battle_movie_effect_data.GetSpotLightPositions();
	}

	public Vector3[] GetFinalPosition()
	{
		return _battle_movie_effect_data.GetFinalPositions();
	}

	/// <summary>
	/// ToArray returns a new array on each call, so callers can change it without touching the
	/// stored list.
	/// </summary>
	public DanceAnimationData[] GetCharacterAnimationDataStart()
	{
		return _start_animations.ToArray();
	}

	public DanceAnimationData[] GetCharacterAnimationDataMain()
	{
		return _battle_animations.ToArray();
	}

	public DanceAnimationData[] GetCharacterAnimationDataWin()
	{
		return _win_animations.ToArray();
	}

	public DanceAnimationData[] GetCharacterAnimationDataLose()
	{
		return _lose_animations.ToArray();
	}

	/// <summary>
	/// 演目で使う、モーション情報内にあるマテリアル情報を取得.
	/// </summary>
	/// <returns>モーション情報内にあるマテリアル情報.</returns>
	public string[] GetMaterialNameList()
	{
		// Names are concatenated in a fixed order (start, battle, win and lose motions, then the
		// start, battle and result stage readers) with no de-duplication.
		List<string> material_name_list = new List<string>();
		// モーション情報からマテリアル情報を取得
		for(int i = 0; i < _start_animations.Count; i++)
		{
			material_name_list.AddRange(_start_animations[i]._material_name_list);
		}
		for(int i = 0; i < _battle_animations.Count; i++)
		{
			material_name_list.AddRange(_battle_animations[i]._material_name_list);
		}
		for(int i = 0; i < _win_animations.Count; i++)
		{
			material_name_list.AddRange(_win_animations[i]._material_name_list);
		}
		for(int i = 0; i < _lose_animations.Count; i++)
		{
			material_name_list.AddRange(_lose_animations[i]._material_name_list);
		}
		// ステージ演出情報からマテリアル情報を取得
		material_name_list.AddRange(_start_stage_animation.MaterialNameList);
		material_name_list.AddRange(_battle_stage_animation.MaterialNameList);
		material_name_list.AddRange(_result_stage_animation.MaterialNameList);

		return material_name_list.ToArray();
	}

	/// <summary>
	/// 演目で使う、ステージ演出情報内にある、オブジェクト名リストを取得.
	/// </summary>
	/// <returns>ステージ演出情報内にある、オブジェクト名リスト.</returns>
	public string[] GetObjectNameList()
	{
		// Object names are gathered in the same start, battle, result order and need the same
		// three readers as the material list.
		List<string> object_name_list = new List<string>();
		// ステージ演出情報からオブジェクト名リストを取得
		object_name_list.AddRange(_start_stage_animation.AssetNameList);
		object_name_list.AddRange(_battle_stage_animation.AssetNameList);
		object_name_list.AddRange(_result_stage_animation.AssetNameList);

		return object_name_list.ToArray();
	}

	/// <summary>
	/// 演目で使う、ステージ演出情報内にある、ムービー名リストを取得.
	/// </summary>
	/// <returns>ステージ演出情報内にある、ムービー名リスト.</returns>
	public string[] GetMovieNameList()
	{
		// Movie names follow the same order and also need all three stage readers.
		List<string> movie_name_list = new List<string>();
		// ステージ演出情報からムービー名リストを取得
		movie_name_list.AddRange(_start_stage_animation.MovieNameList);
		movie_name_list.AddRange(_battle_stage_animation.MovieNameList);
		movie_name_list.AddRange(_result_stage_animation.MovieNameList);

		return movie_name_list.ToArray();
	}

	/// <summary>
	/// プレハブの1つがロードされたら呼び出す.
	/// </summary>
	void OnLoadCount()
	{
		// When the count reaches zero, the completion step runs.
		_load_count--;
		// 全てのロードが終了したか
		if(_load_count <= 0) OnLoadComplete();
	}

	/// <summary>
	/// プレハブロード完了.
	/// </summary>
	void OnLoadComplete()
	{
		// マルチローダーからロードしたアセットを取得
		MultiAssetLoader loader = _resource_manager.GetMultiAssetLoader();
		// The controller is the second requested asset; the three common controllers that follow
		// are loaded from local Resources instead of the bundle.
		_character_motion = (RuntimeAnimatorController)loader.GetAsset(_load_id_list[ASSET_INDEX_CHARACTER_MOTION]);
		_common_character_motion = (RuntimeAnimatorController)Resources.Load("Animation/CommonMotion/CommonMotion_001_AC");
		_common_face_motion = (RuntimeAnimatorController)Resources.Load("Animation/CommonMotion/CommonFaceMotion_001_AC");
		_dance_face_motion = (RuntimeAnimatorController)Resources.Load("Animation/DanceMotion/DanceFaceMotion_001_AC");
		// The effect component is taken from the prefab loaded first and is initialized before
		// anything else reads from it.
		_battle_movie_effect_data = ((GameObject)loader.GetAsset(_load_id_list[ASSET_INDEX_DATA_PREFAB], true)).GetComponent<BattleMovieEffectData>();
		_battle_movie_effect_data.Initialize();

		// 制御ScriptAssetの取得(テキストデータからの整形処理)
		TextAsset setting_text = (TextAsset)loader.GetAsset(_load_id_list[ASSET_INDEX_STAGE_SETTING]);
		// Parsing the setting text is what assigns the three stage-animation readers.
		ParseText(setting_text.text);
		// 演目用テキストアセット
		List<TextAsset> start_texts = GetAnimationTextAsset(ASSET_INDEX_TEXT_BATTLE_START, TEXT_COUNT_BATTLE_START);
		List<TextAsset> battle_texts = GetAnimationTextAsset(ASSET_INDEX_TEXT_BATTLE_MAIN, TEXT_COUNT_BATTLE_MAIN);
		List<TextAsset> win_texts = GetAnimationTextAsset(ASSET_INDEX_TEXT_BATTLE_WIN, TEXT_COUNT_BATTLE_WIN);
		List<TextAsset> lose_texts = GetAnimationTextAsset(ASSET_INDEX_TEXT_BATTLE_LOSE, TEXT_COUNT_BATTLE_LOSE);
		// Script解釈
		_start_animations = ParseDanceAnimation(start_texts);
		_battle_animations = ParseDanceAnimation(battle_texts);
		_win_animations = ParseDanceAnimation(win_texts);
		_lose_animations = ParseDanceAnimation(lose_texts);
		// ロードリストを削除
		_load_id_list.Clear();
		// Once the list is nulled, GetAnimationTextAsset can no longer be used until the next
		// Load.
		_load_id_list = null;
		// ロード完了のコールバック
		if(_on_load_complete != null)
		{
			_on_load_complete();
			// Clearing the callback after invoking it makes completion notify the caller only once
			// per Load.
			_on_load_complete = null;
		}
	}

	/// <summary>
	/// バトル演出制御用アセットのテキスト情報解釈.
	/// </summary>
	/// <param name="setting_text">テキストアセットの中身.</param>
	void ParseText(string setting_text)
	{
		// Comments are stripped, then indentation, then the text is split into named blocks, each
		// holding its own control text.
		ControlParsing control_parsing = new ControlParsing();
		// テキストのコメント行を削除
		string remove_comment_text = control_parsing.RemoveComment(setting_text);
		// インデント情報を削除
		string remove_indent_text = control_parsing.RemoveIndent(remove_comment_text);
		// ブロック毎に分割
		List<ControlBlock> split_text = control_parsing.SplitBlock(remove_indent_text);
		for(int i = 0; i < split_text.Count; i++)
		{
			// Blocks with other names are ignored, and a repeated block name replaces the reader
			// made from the earlier block.
			switch(split_text[i]._block_name)
			{
				case BLOCK_NAME_START_EFFECT_CONTROL:
					_start_stage_animation = new StageAnimationScriptReader();
					_start_stage_animation.Initialize(split_text[i]._control_text);
					break;

				case BLOCK_NAME_BATTLE_EFFECT_CONTROL:
					_battle_stage_animation = new StageAnimationScriptReader();
					_battle_stage_animation.Initialize(split_text[i]._control_text);
					break;

				case BLOCK_NAME_RESULT_EFFECT_CONTROL:
					_result_stage_animation = new StageAnimationScriptReader();
					_result_stage_animation.Initialize(split_text[i]._control_text);
					break;

				default:
					break;
			}
		}
	}

	/// <summary>
	/// 読み込んだテキストアセットを取得.
	/// </summary>
	/// <param name="begin_index">取得するテキストアセットの先頭.</param>
	/// <param name="file_count">取得するテキストアセットの個数.</param>
	/// <returns>テキストアセット.</returns>
	List<TextAsset> GetAnimationTextAsset(int begin_index, int file_count)
	{
		// Reads ids from consecutive list positions, e.g. begin 8 with count 3 takes the assets at
		// positions 8, 9 and 10 (the win texts).
		List<TextAsset> text_assets = new List<TextAsset>();
		for(int i = 0; i < file_count; i++)
		{
			text_assets.Add((TextAsset)_resource_manager.GetMultiAssetLoader().GetAsset(_load_id_list[begin_index + i]));
		}

		return text_assets;
	}

	/// <summary>
	/// 解釈用のテキスト情報から、アニメーションデータに変換.
	/// </summary>
	/// <param name="animation_texts">解釈用テキスト.</param>
	/// <returns>アニメーションデータ.</returns>
	List<DanceAnimationData> ParseDanceAnimation(List<TextAsset> animation_texts)
	{
		// One DanceAnimationData per text, kept in input order, so numbered texts 001, 002 and so
		// on map to list positions 0, 1 and so on.
		List<DanceAnimationData> animation_data_list = new List<DanceAnimationData>();
		// テキスト解釈
		for(int i = 0; i < animation_texts.Count; ++i)
		{
			DanceAnimationData data = new DanceAnimationData();
			data.ParseText(animation_texts[i].text);
			animation_data_list.Add(data);
		}

		return animation_data_list;
	}

	/// <summary>
	/// ダンスアニメーションデータのリストを削除.
	/// </summary>
	/// <param name="animations">削除するアニメーションデータのリスト.</param>
	void RemoveDanceAnimationDataList(List<DanceAnimationData> animations)
	{
		// Each entry's Remove runs and its slot is nulled before the list itself is emptied.
		for(int i = 0; i < animations.Count; i++)
		{
			animations[i].Remove();
			animations[i] = null;
		}
		animations.Clear();
	}

	/// <summary>
	/// 読み込むローカルファイルの保存先のパスを作成.
	/// </summary>
	/// <returns>保存先のパス.</returns>
	string[] GetLocalFilePass(int battle_number)
	{
		// Pairs each local folder with the asset name at the same index, e.g. battle 7 gives
		// "Prefabs/Stages/BattleEffectData_007"; it expects LOCAL_FILEPASS, ASSET_NAMES and
		// ASSET_LAST_STRING to have the same length.
		List<string> local_file_pass = new List<string>();
		string battle_number_string = (string.Empty + battle_number).PadLeft(DIGIT_OF_BATTLE_NUMBER, '0');
		for(int i = 0; i < LOCAL_FILEPASS.Length; i++)
		{
			local_file_pass.Add(LOCAL_FILEPASS[i] + ASSET_NAMES[i] + battle_number_string + ASSET_LAST_STRING[i]);
		}

		return local_file_pass.ToArray();
	}

	/// <summary>
	/// テキストアセットの名前リストを作成.
	/// </summary>
	/// <param name="base_name">テキストアセットの名前(カウント値無し).</param>
	/// <param name="text_count">テキストアセットの個数.</param>
	/// <returns>作成したテキストアセット名のリスト.</returns>
	string[] GetTextAssetName(string base_name, int text_count)
	{
		// A count of zero returns an empty array.
		List<string> text_assets = new List<string>();
		for(int i = 0; i < text_count; i++)
		{
			// The 1-based index is padded to the battle-number width, so "BattleWin_" with count 3
			// gives BattleWin_001, BattleWin_002 and BattleWin_003.
			string count_string = (string.Empty + (i + 1)).PadLeft(DIGIT_OF_BATTLE_NUMBER, '0');
			text_assets.Add(base_name + count_string);
		}

		return text_assets.ToArray();
	}
}
