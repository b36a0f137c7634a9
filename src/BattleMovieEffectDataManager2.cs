/*
 * Loads and holds the staging data for one numbered battle movie: a data prefab, a character
 * animator controller, a stage-setting text and thirteen character animation texts, all requested
 * from one asset bundle. Load queues sixteen requests through the resource manager's multi-asset
 * loader and keeps their IDs in request order. OnLoadCount counts completions, and at zero
 * OnLoadComplete reads each asset back by a fixed slot number. It then parses the setting text
 * into three stage readers and the character texts into four DanceAnimationData lists, and fires
 * the caller's callback. The accessors and the camera and spotlight wrappers are meant for use
 * between that callback and Remove.
 */
using UnityEngine;
using System.Collections.Generic;

//--------------------------------------------------------
//      バトルムービーの演出データを管理
//-------------------------------------------------------
//      Instance.
//      new BattleMovieEffectDataManager2().
//
//      背景などの演奏場面を読み込み.
//      Load( resource_manager, battle_number, callback ).
//      battle_number で呼び出すバトルを指定
//      callback : 読み込み完了時に実行される.
//
//--------------------------------------------------------
public class BattleMovieEffectDataManager2
{
#region CONSTANT
	//	Text内名称 開始トークのアニメーション名
	public const string BLOCK_NAME_START_EFFECT_CONTROL = "StartStageEffect";
	//	Text内名称 楽曲のアニメーション名
	public const string BLOCK_NAME_BATTLE_EFFECT_CONTROL = "BattleStageEffect";
	//	Text内名称 ライブ結果のアニメーション名
	public const string BLOCK_NAME_RESULT_EFFECT_CONTROL = "ResultStageEffect";

	//	カメラ座標 歌唱開始掛け合い時.
	public const float COORDINATE_BATTLE_START_TIME =  3.0f;
	//	カメラ座標 ライブ楽曲時.
	public const float COORDINATE_BATTLE_TIME =  10.0f;
	//	カメラ座標 ライブ結果時.
	public const float COORDINATE_RESULT_TIME =  6.0f;
	
	//	ダンスアニメーション 歌唱開始掛け合い時 一列目左.
	public const int ANIMATION_ID_START_1	= 0;
	//	ダンスアニメーション 歌唱開始掛け合い時 一列目右.
	public const int ANIMATION_ID_START_2	= 1;
	//	ダンスアニメーション 歌唱開始掛け合い時 二列目.
	public const int ANIMATION_ID_START_3	= 2;
	//	ダンスアニメーション 楽曲時 一列目.
	public const int ANIMATION_ID_MAIN_1	= 3;
	//	ダンスアニメーション 楽曲時 二列目.
	public const int ANIMATION_ID_MAIN_2	= 4;
	//	ダンスアニメーション 勝利時 優勝ユニット.
	public const int ANIMATION_ID_WIN_1		= 5;
	//	ダンスアニメーション 勝利時 負けユニット左
	public const int ANIMATION_ID_WIN_2		= 6;
	//	ダンスアニメーション 勝利時 負けユニット右
	public const int ANIMATION_ID_WIN_3		= 7;
	//	ダンスアニメーション 敗北時.
	public const int ANIMATION_ID_LOSE_1	= 8;

	//	ダンスアニメーション 複数対戦 優勝チーム
	public const int ANIMATION_COMBINATION_WIN	= 34;
	//	ダンスアニメーション 複数対戦 敗北チーム
	public const int ANIMATION_COMBINATION_LOSE	= 35;
	//  ダンスアニメーション 複数対戦 マカロン勝利チーム １列目
	public const int ANIMATION_COMBINATION_LAST_LOSE=23;
	//  ダンスアニメーション 複数対戦 マカロン勝利チーム ２列目中央
	public const int ANIMATION_COMBINATION_LAST_WIN_CENTER=24;
	//  ダンスアニメーション 複数対戦 マカロン勝利チーム ２列目左右
	public const int ANIMATION_COMBINATION_LAST_WIN=25;
	
	//	カメラアニメーションのインデックス 楽曲開始カメラ.
	public const int CAMERA_ANIMATION_COORDINATE_BATTLE_START	= 1;
	//	カメラアニメーションのインデックス 歌唱開始掛け合いカメラ.
	public const int CAMERA_ANIMATION_COORDINATE_BATTLE_FIRST	= 2;
	//	カメラアニメーションのインデックス 楽曲中カメラ.
	public const int CAMERA_ANIMATION_COORDINATE_BATTLE_SECOND	= 3;
	//	カメラアニメーションのインデックス 楽曲中カメラ.
	public const int CAMERA_ANIMATION_COORDINATE_BATTLE_THIRD	= 4;
	//	カメラアニメーションのインデックス 結果.
	public const int CAMERA_ANIMATION_FINAL_RESULT				= 5;
	//	カメラアニメーションのインデックス 勝者が左「横から」.
	public const int CAMERA_ANIMATION_WIN_LEFT					= 6;
	//	カメラアニメーションのインデックス 勝者が右「横から」.
	public const int CAMERA_ANIMATION_WIN_RIGHT					= 7;

	//	ライブ演出関連ファイルの置かれているフォルダパス.
	public static readonly string[] LOCAL_FILEPASS			= { "Prefabs/Stages/",
														"Animation/CommonMotion/",
														"TextAsset/StageAnimation/"};
	/// <summary>
	/// Base names of the three bundle assets, in the order of ASSET_INDEX_DATA_PREFAB,
	/// ASSET_INDEX_CHARACTER_MOTION and ASSET_INDEX_STAGE_SETTING. Load appends the three-digit
	/// battle number and the ASSET_LAST_STRING entry at the same index, so for battle 7 the names
	/// are BattleEffectData_007, BattleStageAnimation_007_AC and BattleStageSetting_007.
	/// </summary>
	public static readonly string[] ASSET_NAMES			= { "BattleEffectData_",
														"BattleStageAnimation_",
														"BattleStageSetting_"};
	/// <summary>
	/// Suffix for each ASSET_NAMES entry, read with the same index, so this array must be at least
	/// as long as ASSET_NAMES; only the motion asset gets a non-empty suffix.
	/// </summary>
	public static readonly string[] ASSET_LAST_STRING		= { string.Empty,
														"_AC",
														string.Empty};
	public const string LOCAL_FILEPASS_CHARACTER_CONTROL		= "TextAsset/CharacterAnimation/Battle/";
	//	ファイルパス開始トークのキャラクターアニメーション.
	public const string TEXT_NAME_BATTLE_START				= "BattleStart_";
	//	ファイルパス楽曲のキャラクターアニメーション.
	public const string TEXT_NAME_BATTLE_MAIN				= "BattleMain_";
	//	ファイルパス勝利のキャラクターアニメーション.
	public const string TEXT_NAME_BATTLE_WIN				= "BattleWin_";
	//	ファイルパス敗北のキャラクターアニメーション.
	public const string TEXT_NAME_BATTLE_LOSE				= "BattleLose_";

	//	ファイル名の数 開始トークのキャラクターアニメーション.
	public const int TEXT_COUNT_BATTLE_START				= 3;
	//	ファイル名の数 楽曲のキャラクターアニメーション.
	public const int TEXT_COUNT_BATTLE_MAIN					= 6;
	//	ファイル名の数 勝利のキャラクターアニメーション.
	public const int TEXT_COUNT_BATTLE_WIN					= 3;
	//	ファイル名の数 敗北のキャラクターアニメーション.
	public const int TEXT_COUNT_BATTLE_LOSE					= 1;
	
	//	演出に用いるアセットの数字部分の長さ.
	public const int DIGIT_OF_BATTLE_NUMBER						= 3;
	
	//	アセットの読込インデックス 演出データプレハブ.
	public const int ASSET_INDEX_DATA_PREFAB		= 0;
	//	アセットの読込インデックス モーション.
	public const int ASSET_INDEX_CHARACTER_MOTION	= 1;
	//	アセットの読込インデックス ステージ設定.
	public const int ASSET_INDEX_STAGE_SETTING		= 2;
	
	//	読込 テキストインデックス キャラクターアニメーション開始トーク.
	public const int ASSET_INDEX_TEXT_BATTLE_START	= 3;
	//	読込 テキストインデックス キャラクターアニメーション楽曲.
	public const int ASSET_INDEX_TEXT_BATTLE_MAIN	= 6;
	//	読込 テキストインデックス キャラクターアニメーション勝利.
	public const int ASSET_INDEX_TEXT_BATTLE_WIN	= 12;
	//	読込 テキストインデックス キャラクターアニメーション敗北.
	public const int ASSET_INDEX_TEXT_BATTLE_LOSE	= 15;

#endregion

#region VARIABLE

	//	リソース管理クラス.
	private ResourceManager						_resource_manager;

	//	アセットからMotionControllerを取得して保持させる アセットバンドル.
	private RuntimeAnimatorController			_character_motion;
	//	アセットからスクリプトを取得して保持させる 開始？前カメラ汎用.
	private StageAnimationScriptReader			_start_stage_animation;
	//	アセットからスクリプトを取得して保持させる 開始？前無視カメラ汎用.
	private StageAnimationScriptReader			_battle_stage_animation;
	//	アセットからスクリプトを取得して保持させる 終演後無視カメラ汎用.
	private StageAnimationScriptReader			_result_stage_animation;

	//	キャラクターのセリフを保存する.
	private List< DanceAnimationData > 			_start_animations;
	//	キャラクターの歌っている歌詞を保存する.
	private List< DanceAnimationData >			_battle_animations;
	//	キャラクターの勝利を保存する.
	private List< DanceAnimationData > 			_win_animations;
	//	キャラクターの敗北を保存する.
	private List< DanceAnimationData >			_lose_animations;
	
	/// <summary>
	/// Component taken from the loaded data prefab; it supplies the camera, camera animations,
	/// spotlights and the start, spotlight and final position arrays that the wrappers below
	/// forward to.
	/// </summary>
	private BattleMovieEffectData				_battle_movie_effect_data;
	
	//	カメラアニメーション キャラクター共通アニメーション
	private RuntimeAnimatorController			_common_character_motion;
	//	カメラアニメーション ダンス演出用汎用顔モーション
	private RuntimeAnimatorController			_common_face_motion;
	//	カメラアニメーション ダンス演出用汎用顔モーション
	private RuntimeAnimatorController			_dance_face_motion;
	
	//	ロードカウンタ.
	private int									_load_count;
	//	ロードしたアセットのID.
	private List< int >							_load_id_list;

	//	ロード完了時コールバック.
	private Callback _on_load_complete;
#endregion

#region INITIALIZE_REMOVE

	/// <summary>
	/// Starts the asynchronous load for battle_number; nothing is usable until callback runs.
	/// Request order fixes each asset's slot in _load_id_list: slots 0 to 2 follow ASSET_NAMES,
	/// BattleStart_001 to 003 take 3 to 5, BattleMain_001 to 006 take 6 to 11, BattleWin_001 to 003
	/// take 12 to 14 and BattleLose_001 takes 15. For that reason each ASSET_INDEX_TEXT_* value
	/// must equal the running sum of the TEXT_COUNT_* values before it.
	/// </summary>
	public void Load( ResourceManager resource_manager, int battle_number, Callback callback )
	{
		_resource_manager	= resource_manager;
		_on_load_complete	= callback;

		// Counter and ID list are reset here, so they only describe the requests made by this
		// call.
		_load_count = 0;
		_load_id_list = new List< int >();
		
		List< string > fileName = new List<string>();

		//	バトル番号3桁に変換して、ロードキューに加える.
		string str_battle_number = ( string.Empty + battle_number ).PadLeft( DIGIT_OF_BATTLE_NUMBER, '0' );

		//	キャラクター演出アセットバンドルの場所
		string assetbundle = GlobalManager.ServerUrl("http://cdn.example/AssetBundles/Android/3DCharacter/battlepb_ac/battlepbver2_") + str_battle_number;

		//	演出に用いるファイルを読み込む.
		for( int i = 0 ; i < ASSET_NAMES.Length ; i++ )
		{
			// Each name is the base, the battle number padded with zeros to three digits and the
			// suffix; PadLeft never shortens, so battle 12 gives 012 while battle 1234 keeps all
			// four digits.
			fileName.Add( ASSET_NAMES[i] + str_battle_number + ASSET_LAST_STRING[i] );
		}


		//	セリフのファイルを読み込む.
		fileName.AddRange(GetTextAssetName( TEXT_NAME_BATTLE_START, TEXT_COUNT_BATTLE_START ));
		fileName.AddRange(GetTextAssetName( TEXT_NAME_BATTLE_MAIN, TEXT_COUNT_BATTLE_MAIN ));
		fileName.AddRange(GetTextAssetName( TEXT_NAME_BATTLE_WIN, TEXT_COUNT_BATTLE_WIN ));
		fileName.AddRange(GetTextAssetName( TEXT_NAME_BATTLE_LOSE, TEXT_COUNT_BATTLE_LOSE ));

		

		//	ロード.
		for( int i = 0 ; i < fileName.Count ; i ++ )
		{
			// The counter rises once per request and OnLoadCount lowers it once per finished
			// asset, so completion is reached when every request made in this loop has called
			// back. Each returned ID is stored at the same position as its file name.
			_load_count++;
				_load_id_list.Add( _resource_manager.GetMultiAssetLoader().LoadAsset(assetbundle,fileName[i],new Callback( OnLoadCount ))); 
		}
	}

	/// <summary>
	/// Releases the prefab component, the stage readers and the animation lists, each only if
	/// present. Calling it before loading finishes, or a second time, therefore just skips the
	/// missing parts. After it runs, the list accessors and the camera and spotlight wrappers can
	/// no longer be used.
	/// </summary>
	public void Remove()
	{
		if( _battle_movie_effect_data != null )
		{
			_battle_movie_effect_data.Remove();
			_battle_movie_effect_data = null;
		}

		if( _start_stage_animation != null )
		{
			_start_stage_animation.Remove();
			_start_stage_animation = null;
		}

		if( _battle_stage_animation != null )
		{
			_battle_stage_animation.Remove();
			_battle_stage_animation = null;
		}
				
		if( _result_stage_animation != null )
		{
			_result_stage_animation.Remove();
			_result_stage_animation = null;
		}

		if( _battle_animations != null )
		{
			// Each DanceAnimationData is told to Remove before the list itself is dropped.
			RemoveDanceAnimationDataList(_battle_animations);
			_battle_animations = null;
		}

		if( _start_animations != null )
		{
			RemoveDanceAnimationDataList(_start_animations);
			_start_animations = null;
		}

		if( _win_animations != null )
		{
			RemoveDanceAnimationDataList(_win_animations);
			_win_animations = null;
		}

		if( _lose_animations != null )
		{
			RemoveDanceAnimationDataList(_lose_animations);
			_lose_animations = null;
		}

		_resource_manager = null;

		_character_motion = null;
		return;
	}

	/// <summary>
	/// Toggles the GameObject of the prefab's camera. Like the two wrappers below, it needs a
	/// completed load, since _battle_movie_effect_data is only set in OnLoadComplete.
	/// </summary>
	public void SetCameraActive( bool status )
	{
		_battle_movie_effect_data._camera.gameObject.SetActive( status );
		return;
	}

	public void PlayCameraAnimation( int animation_number )
	{
		_battle_movie_effect_data.PlayCameraAnimation( animation_number );
		return;
	}

	public void SetSpotLightActive( int spot_light_number, bool status )
	{
		_battle_movie_effect_data.SetSpotLightActive( spot_light_number, status );
		return;
	}

#endregion

#region ACCESSOR
	/// <summary>
	/// Controller read from the battle's bundle; the three getters below return controllers read
	/// from Resources instead. All four stay null until loading completes.
	/// </summary>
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
	
	/// <summary>
	/// Stage readers built by ParseText from the setting text's named blocks; a reader stays null
	/// if its block was absent.
	/// </summary>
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
	
	//	会場開始地点に置く.
	public Vector3[] GetBasePosition()
	{
		return _battle_movie_effect_data.GetStartPositions();
	}
		
	//	会場スポットライトに置く.
	public Vector3[] GetSpotLightPosition()
	{
		return _battle_movie_effect_data.GetSpotLightPositions();
	}	

	//	会場最終演出に置く.
	public Vector3[] GetFinalPosition()
	{
		return _battle_movie_effect_data.GetFinalPositions();
	}

	//	バトル掛け合いアニメーションデータ 配列で返す.
	public DanceAnimationData[] GetCharacterAnimationDataStart()
	{
		// ToArray builds a new array on each call, so callers can change it without touching the
		// stored list.
		return 	_start_animations.ToArray();
	}
	
	//	バトルアニメーションデータ 配列で返す.
	public DanceAnimationData[] GetCharacterAnimationDataMain()
	{
		return 	_battle_animations.ToArray();
	}
	
	//	勝利キャラクター配列で返す.
	public DanceAnimationData[] GetCharacterAnimationDataWin()
	{
		return 	_win_animations.ToArray();
	}
	
	//	敗北キャラクター配列で返す.
	public DanceAnimationData[] GetCharacterAnimationDataLose()
	{
		return 	_lose_animations.ToArray();
	}
	
	/// <summary>
	/// Collects material names in a fixed order: every start, main, win and lose animation in list
	/// order, then the start, battle and result stage readers; duplicates are kept. It needs all
	/// four lists and all three readers, so it only works after a completed load whose setting text
	/// held all three blocks.
	/// </summary>
	public string[] GetMaterialNameList()
	{
		List<string> return_list = new List<string>();
		
		//	掛け合い.
		for( int i = 0 ; i < _start_animations.Count ; i++ )
		{
			return_list.AddRange(_start_animations[i]._material_name_list);
		}
	
		//	歌唱.
		for( int i = 0 ; i < _battle_animations.Count ; i++ )
		{
			return_list.AddRange(_battle_animations[i]._material_name_list);
		}

		//	勝利.
		for( int i = 0 ; i < _win_animations.Count ; i++ )
		{
			return_list.AddRange(_win_animations[i]._material_name_list);
		}

		//	敗北.
		for( int i = 0 ; i < _lose_animations.Count ; i++ )
		{
			return_list.AddRange(_lose_animations[i]._material_name_list);
		}
		
		//	ゲームステージ.
		return_list.AddRange(_start_stage_animation.MaterialNameList);
		//	本番設備.
		return_list.AddRange(_battle_stage_animation.MaterialNameList);
		//	終演後.
		return_list.AddRange(_result_stage_animation.MaterialNameList);
		
		return return_list.ToArray();
	}
	
	/// <summary>
	/// Same order and requirement as GetMaterialNameList, limited to the three stage readers.
	/// </summary>
	public string[] GetObjectNameList()
	{
		List<string> return_list = new List<string>();
				
		//	ゲームステージ.
		return_list.AddRange(_start_stage_animation.AssetNameList);
		//	本番設備.
		return_list.AddRange(_battle_stage_animation.AssetNameList);
		//	終演後.
		return_list.AddRange(_result_stage_animation.AssetNameList);
		
		return return_list.ToArray();
	}
	
	/// <summary>
	/// Movie names from the three stage readers, in start, battle, result order.
	/// </summary>
	public string[] GetMovieNameList()
	{
		List<string> return_list = new List<string>();
				
		//	ゲームステージ.
		return_list.AddRange(_start_stage_animation.MovieNameList);
		//	本番設備.
		return_list.AddRange(_battle_stage_animation.MovieNameList);
		//	終演後.
		return_list.AddRange(_result_stage_animation.MovieNameList);
		
		return return_list.ToArray();
	}
	
#endregion
#region LOCAL_PRIVATE_FUNCTION

	//	読込完了ごとに呼び出し、数を減らしていく.
	private void OnLoadCount()
	{
		// Runs once per finished request; the load counts as complete when the counter gets back
		// to zero.
		_load_count--;
		if( _load_count <= 0 )
		{
			OnLoadComplete();
		}
	}
	
	//	ロード完了時に呼び出し、ロードしたアセットの処理を行う.
	private void OnLoadComplete()
	{
		// Every GetAsset call below reads by the slot numbers fixed in Load, so _load_id_list must
		// still hold all sixteen IDs at this point.
		MultiAssetLoader loader = _resource_manager.GetMultiAssetLoader();

		//	モーション.
		_character_motion	= (RuntimeAnimatorController)loader.GetAsset( _load_id_list[ ASSET_INDEX_CHARACTER_MOTION ], false );
		// The shared controllers come from Resources, not from the battle bundle, so they are the
		// same for every battle number.
		_common_character_motion = (RuntimeAnimatorController)Resources.Load( "Animation/CommonMotion/CommonMotion_001_AC" );
		_common_face_motion = (RuntimeAnimatorController)Resources.Load( "Animation/CommonMotion/CommonFaceMotion_001_AC" );
		_dance_face_motion = (RuntimeAnimatorController)Resources.Load( "Animation/DanceMotion/DanceFaceMotion_001_AC" );
		
		//	演出演者.
		_battle_movie_effect_data = ((GameObject)loader.GetAsset( _load_id_list[ ASSET_INDEX_DATA_PREFAB ], true )).GetComponent< BattleMovieEffectData >();
		// Initialize runs here, before the callback, so the camera and spotlight wrappers reach an
		// initialized component.
		_battle_movie_effect_data.Initialize();
					
		//	ステージに対するアニメーション設定.
		TextAsset setting_text = (TextAsset)loader.GetAsset( _load_id_list[ ASSET_INDEX_STAGE_SETTING ], false );	//	Text.
		ParseText( setting_text.text );

		//	データ読込.
		List<TextAsset> start_text_list  = GetAnimationTextAsset( ASSET_INDEX_TEXT_BATTLE_START, TEXT_COUNT_BATTLE_START );
		// Each call reads a run of consecutive slots; for example, the main texts come from slots
		// 6 to 11.
		List<TextAsset> main_text_list   = GetAnimationTextAsset( ASSET_INDEX_TEXT_BATTLE_MAIN,  TEXT_COUNT_BATTLE_MAIN );
		List<TextAsset> win_text_list    = GetAnimationTextAsset( ASSET_INDEX_TEXT_BATTLE_WIN,   TEXT_COUNT_BATTLE_WIN );
		List<TextAsset> lose_text_list   = GetAnimationTextAsset( ASSET_INDEX_TEXT_BATTLE_LOSE,  TEXT_COUNT_BATTLE_LOSE );

		//	データ読込.
		_start_animations  = ParseDanceAnimation(start_text_list);
		// Each list holds one DanceAnimationData per text in file-number order: 3 start entries, 6
		// main, 3 win and 1 lose.
		_battle_animations = ParseDanceAnimation(main_text_list);
		_win_animations    = ParseDanceAnimation(win_text_list);
		_lose_animations   = ParseDanceAnimation(lose_text_list);
		
		//	読込したテキストの分類IDを削除する.
		_load_id_list.Clear();
		// The IDs are not needed once every asset has been read, so the list is dropped.
		_load_id_list = null;
		
		if( _on_load_complete != null )
		{
			// The callback is cleared after it runs, so it fires once per Load.
			_on_load_complete();
			_on_load_complete = null;
		}
		
		return;
	}
	
	//	文章を読み込んで演出のデータ用分類とテキストに分けて保存する.
	private void ParseText( string setting_text )
	{
		// Strips comments, then surplus line breaks and tabs, and splits what remains into named
		// blocks before matching each block to a stage reader.
		ControlParsing control_parsing = new ControlParsing();
		string work = control_parsing.RemoveComment( setting_text );	//	下準備（コメント削除）.
		work = control_parsing.RemoveIndent( work );		//	下準備（無駄な改行やタブを削除）.
		//	ブロックごとに分割する.
		List< ControlBlock > block_list = control_parsing.SplitBlock( work );

		for( int i = 0 ; i < block_list.Count ; i ++ )
		{
			// Names other than the three BLOCK_NAME constants match no case and are skipped. If a
			// name repeats, the later block replaces the reader built from the earlier one.
			switch( block_list[ i ]._block_name )
			{
			case BLOCK_NAME_START_EFFECT_CONTROL:
				_start_stage_animation = new StageAnimationScriptReader();
				_start_stage_animation.Initialize( block_list[ i ]._control_text );
				break;
			case BLOCK_NAME_BATTLE_EFFECT_CONTROL:
				_battle_stage_animation = new StageAnimationScriptReader();
				_battle_stage_animation.Initialize( block_list[ i ]._control_text );
				break;
			case BLOCK_NAME_RESULT_EFFECT_CONTROL:
				_result_stage_animation = new StageAnimationScriptReader();
				_result_stage_animation.Initialize( block_list[ i ]._control_text );
				break;
			}
		}
	}
	
	//	演出用テキストの読み込みはLoad()で済ませていて、取得だけできるようにしている.
	private List<TextAsset> GetAnimationTextAsset( int begin_index, int file_count )
	{
		List<TextAsset> animation_texts = new List<TextAsset>();
		
		for( int i = 0 ; i < file_count ; i ++ )
		{
			// The cast to TextAsset requires every slot in this run to hold a text asset.
			animation_texts.Add( (TextAsset)_resource_manager.GetMultiAssetLoader().GetAsset( _load_id_list[ begin_index + i ], false ) );
		}
		
		return animation_texts;
	}
	
	private List<DanceAnimationData> ParseDanceAnimation( List<TextAsset> animation_texts )
	{
		List< DanceAnimationData > animation_data_list = new List<DanceAnimationData>();
		
		for( int i = 0 ; i < animation_texts.Count ; i ++ )
		{
			DanceAnimationData animation_data = new DanceAnimationData();
			// Each text gets its own DanceAnimationData; an empty input list gives an empty
			// result.
			animation_data.ParseText( animation_texts[i].text );
			animation_data_list.Add( animation_data );
		}
		return animation_data_list;
	}
	
	private void RemoveDanceAnimationDataList( List<DanceAnimationData> animations )
	{
		// Each entry is released and its slot set to null before the list is cleared.
		for( int i = 0 ; i < animations.Count ; i ++ )
		{
			animations[ i ].Remove();
			animations[ i ] = null;
		}
		animations.Clear();
	}
	
	//	ロードの行先を完成させる.
	private string[] GetLocalFilePass( int battle_number )
	{
		List<string> return_list =  new List<string>();
		
		//	バトルナンバー 3桁表記に変更したテキスト.
		string battle_number_3 = ( string.Empty + battle_number ).PadLeft( DIGIT_OF_BATTLE_NUMBER, '0' );
		
		//	プレフィックスとファイルの場所とナンバーと接尾語を組み合わせて保存する.
		for( int i = 0 ; i < LOCAL_FILEPASS.Length ; i ++ )
		{
			// Joins folder, base name, padded number and suffix at the same index; for battle 7
			// the second entry is Animation/CommonMotion/BattleStageAnimation_007_AC.
			return_list.Add( LOCAL_FILEPASS[ i ] + ASSET_NAMES[ i ] + battle_number_3 + ASSET_LAST_STRING[ i ] );
		}
		return return_list.ToArray();
	}
	

	private string[] GetTextAssetName( string base_name, int text_count )
	{
		List<string> return_list = new List<string>();
		
		//	4桁の数字ではないので、0埋めで処理する.
		//	begin index の変更は必要とは限らないのでなし.
		for( int i = 0 ; i < text_count ; i ++ )
		{
			// Numbers start at 1, not 0, and are padded to three digits, so a count of 3 gives
			// base_name followed by 001, 002 and 003.
			string battle_number = ( string.Empty + ( i + 1 ) ).PadLeft( DIGIT_OF_BATTLE_NUMBER, '0' );
			
			return_list.Add( base_name + battle_number );
		}
		
		return return_list.ToArray();
	}
	
#endregion
}
