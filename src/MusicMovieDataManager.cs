/*
 * Loads the nine assets one music movie needs from a single bundle URL. Once all of them have
 * arrived, it turns them into camera and dance animator controllers, stage animation scripts and
 * per-character dance data. Initialize queues the loads and counts them, and each load callback
 * lowers the count. At zero, onLoadComplete reads every asset by its load ID, builds the readers
 * and fires the caller's callback once. The getters return null before that and after Remove,
 * which tears down every object built here.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 楽曲ムービーのデータ管理者.
/// </summary>
public class MusicMovieDataManager
{
	/// <summary>
	/// Each index is the position of that asset's load ID in _load_id_list and of its name parts in
	/// the arrays below, because Initialize adds the IDs in loop order from 0 to 8.
	/// </summary>
	private const int 			ASSET_INDEX_CAMERA_ANIMATION			= 0;			// アセットのインデックス_カメラアニメーション.
	private const int 			ASSET_INDEX_STAGE_TEXT					= 1;			// アセットのインデックス_ステージテキスト.
	private const int 			ASSET_INDEX_DANCE_MOTION				= 2;			// アセットのインデックス_ダンスモーション.
	private const int 			ASSET_INDEX_CHARACTER_START_MAIN		= 3;			// アセットのインデックス_キャラクター開始演出_メイン.
	private const int 			ASSET_INDEX_CHARACTER_START_SECOND		= 4;			// アセットのインデックス_キャラクター開始演出_サブ2.
	private const int 			ASSET_INDEX_CHARACTER_START_THIRD		= 5;			// アセットのインデックス_キャラクター開始演出_サブ3.
	private const int 			ASSET_INDEX_CHARACTER_DANCE_MAIN		= 6;			// アセットのインデックス_キャラクターダンス_メイン.
	private const int 			ASSET_INDEX_CHARACTER_DANCE_SECOND		= 7;			// アセットのインデックス_キャラクターダンス_サブ2.
	private const int 			ASSET_INDEX_CHARACTER_DANCE_THIRD		= 8;			// アセットのインデックス_キャラクターダンス_サブ3.

	private const int 			ASSET_NUM								= 9;			// アセット数.

	/// <summary>
	/// This is the width the music ID is zero-padded to when names are built, so ID 7 becomes
	/// "007".
	/// </summary>
	private const int DIGIT_OF_CHARM_NUMBER			= 3;

	public static readonly string[] LOCAL_FILEPASS		= { "Animation/Camera/", "TextAsset/StageAnimation/",
															"Animation/DanceMotion/Dance_", 
															"TextAsset/CharacterAnimation/Dance/Dance_",
															"TextAsset/CharacterAnimation/Dance/Dance_",
															"TextAsset/CharacterAnimation/Dance/Dance_",
															"TextAsset/CharacterAnimation/Dance/Dance_",
															"TextAsset/CharacterAnimation/Dance/Dance_",
															"TextAsset/CharacterAnimation/Dance/Dance_" };	// ロードファイルのパス.

	/// <summary>
	/// These are the name prefixes for high graphic quality. The middle-quality table differs only
	/// in the stage text entry.
	/// </summary>
	public static readonly string[] ASSET_NAMES			= { "StageCamera_",
															"StageAnimation_",
															"GameMusicDance_",
															"LipSync_MusicStartMain_",
															"LipSync_MusicStartSecond_",
															"LipSync_MusicStartThird_",
															"LipSync_GameMusicDanceMain_",
															"LipSync_GameMusicDanceSecond_",
															"LipSync_GameMusicDanceThird_" };					// アセットの名前.

	public static readonly string[] ASSET_NAMES_MIDDLE	= { "StageCamera_",
															"StageAnimationMiddle_",
															"GameMusicDance_",
															"LipSync_MusicStartMain_",
															"LipSync_MusicStartSecond_",
															"LipSync_MusicStartThird_",
															"LipSync_GameMusicDanceMain_",
															"LipSync_GameMusicDanceSecond_",
															"LipSync_GameMusicDanceThird_" };					// アセットの名前_中画質.

	/// <summary>
	/// This is the suffix for each index, and only the camera animation and dance motion names end
	/// in "_AC". With music ID 12 and high quality, index 0 becomes "StageCamera_012_AC" and index
	/// 1 becomes "StageAnimation_012".
	/// </summary>
	public static readonly string[] ASSET_NAMES_END_STRING	= { "_AC",
																string.Empty,
																"_AC",
																string.Empty,
																string.Empty,
																string.Empty,
																string.Empty,
																string.Empty,
																string.Empty };			// アセット名の最後につける文字列.
	
	private ResourceManager							_resource_manager;						// リソースマネージャー.
	private int										_music_id;								// 楽曲ID.
	private int										_friend_count;							// フレンド数.
	private GameEffectTimeData						_time_data;								// ゲームエフェクト用時間データ.
	private StageControlTextLoader					_stage_text_loader;						// ステージ操作用テキストローダー.
	private StageAnimationScriptReader				_stage_animation_wait;					// ステージのアニメーション演出読み込み(待機時).
	private StageAnimationScriptReader				_stage_animation_main;					// ステージのアニメーション演出読み込み(演出時).
	private DanceAnimationData						_character_wait;						// キャラクターモーション(待機).
	private DanceAnimationData						_character_wait_sub1;					// キャラクターモーション(待機sub1).
	private DanceAnimationData						_character_wait_sub2;					// キャラクターモーション(待機sub2).
	private DanceAnimationData						_character_main;						// キャラクターダンスモーション(楽曲演出時).
	private DanceAnimationData						_character_main_sub1;					// キャラクターダンスモーション(楽曲演出sub1時).
	private DanceAnimationData						_character_main_sub2;					// キャラクターダンスモーション(楽曲演出sub2時).
	private RuntimeAnimatorController				_character_motion;						// キャラクターダンスモーション.
	private RuntimeAnimatorController				_camera_animation;						// カメラアニメーション.
	/// <summary>
	/// Counts the loads still outstanding. It is raised once per queued request and lowered by
	/// OnLoadCount.
	/// </summary>
	private int										_load_count;							// 読み込み終了数.
	/// <summary>
	/// Holds the load IDs in asset-index order. It is cleared and set to null once onLoadComplete
	/// has read them.
	/// </summary>
	private List<int>								_load_id_list;							// ロードアニメIDのリスト.
	private Callback								_callback;								// 終了時コールバック.


	/// <summary>
	/// 初期化.
	/// </summary>
	public void Initialize( ResourceManager resource_manager, 
	                        int music_id,
	                        int friend_count,
	                        GameEffectTimeData time_data,
	                        int graphic_quality,
	                        Callback callback )
	{
		_music_id		= music_id;
		_friend_count	= friend_count;
		_time_data		= time_data;
		_resource_manager = resource_manager;
		_callback		= callback;
		

		MultiAssetLoader multi_asset_loader = resource_manager.GetMultiAssetLoader();

		_load_count = 0;
		_load_id_list = new List<int>();
		
		// Concatenating with string.Empty turns the int into text before padding. IDs with more
		// than three digits are left as they are.
		string music_name   = (string.Empty+music_id).PadLeft( DIGIT_OF_CHARM_NUMBER, '0' );
		string[] asset_names	= null;
		// Any quality other than HIGH falls back to the middle-quality names.
		if( graphic_quality == (int)Config.GRAPHIC_QUALITY.HIGH )
		{
			asset_names		= ASSET_NAMES;
		}
		else
		{
			asset_names		= ASSET_NAMES_MIDDLE;
		}

		// All nine assets are requested from the same bundle, whose URL ends with the padded music
		// ID.
		string url					= GlobalManager.ServerUrl("http://cdn.game.example/AppAssets/AssetBundles/Android/3DCharacter/dance_ac/game_music_dance_") + music_name;

			
		string asset_name;
		

		// Android対応
		for( int i=0; i<ASSET_NUM; ++i )
		{
			// The count goes up once per request, and OnLoadCount takes it down once per finished
			// load.
			_load_count++;
			asset_name				= asset_names[i] + music_name + ASSET_NAMES_END_STRING[i];
			// Every request shares OnLoadCount as its callback. The returned ID lands at the index
			// that matches the asset constants.
			_load_id_list.Add( multi_asset_loader.LoadAsset( url, asset_name, new Callback( OnLoadCount ) ) );
		}
	}


	/// <summary>
	/// 削除.
	/// </summary>
	public void Remove()
	{
		// Each reader and data object is removed and nulled only if onLoadComplete built it, so
		// Remove can also run before loading finishes.
		if ( _stage_animation_wait != null )
		{
			_stage_animation_wait.Remove();
			_stage_animation_wait = null;
		}
		if ( _stage_animation_main != null )
		{
			_stage_animation_main.Remove();
			_stage_animation_main = null;
		}
		if ( _stage_text_loader != null )
		{
			_stage_text_loader.Remove();
			_stage_text_loader = null;
		}
		if ( _character_wait != null )
		{
			_character_wait.Remove();
			_character_wait = null;
		}
		if ( _character_wait_sub1 != null )
		{
			_character_wait_sub1.Remove();
			_character_wait_sub1 = null;
		}
		if ( _character_wait_sub2 != null )
		{
			_character_wait_sub2.Remove();
			_character_wait_sub2 = null;
		}
		if ( _character_main != null )
		{
			_character_main.Remove();
			_character_main = null;
		}
		if ( _character_main_sub1 != null )
		{
			_character_main_sub1.Remove();
			_character_main_sub1 = null;
		}
		if ( _character_main_sub2 != null )
		{
			_character_main_sub2.Remove();
			_character_main_sub2 = null;
		}

		// The controllers are only dropped, not removed, because they are assets fetched from the
		// loader rather than objects built here.
		_character_motion        = null;
		_camera_animation        = null;

		_resource_manager = null;
	}

	
	/// <summary>
	/// ステージアニメーションの取得(待機).
	/// </summary>
	public StageAnimationScriptReader GetStageAnimationWait()
	{
		return _stage_animation_wait;
	}

	
	/// <summary>
	/// ステージアニメーションの取得(演出時).
	/// </summary>
	public StageAnimationScriptReader GetStageAnimationMain()
	{
		return _stage_animation_main;
	}

	
	/// <summary>
	/// キャラクターダンスモーションの取得.
	/// </summary>
	public RuntimeAnimatorController GetCharacterMotion()
	{
		return _character_motion;
	}



	/// <summary>
	/// アニメーションフレームデータ(ダンスアニメーション)の取得(待機).
	/// </summary>
	public DanceAnimationData GetDanceAnimationWait()
	{
		return _character_wait;
	}
	
	/// <summary>
	/// アニメーションフレームデータ(ダンスアニメーション)の取得(待機).
	/// </summary>
	public DanceAnimationData GetDanceAnimationWaitForSub( int number )
	{
		// Number 1 maps to the second character and 2 to the third. Any other number, including 0,
		// returns null; the main character's data comes from GetDanceAnimationWait.
		switch( number )
		{
		case 1:
			return _character_wait_sub1;
		case 2:
			return _character_wait_sub2;
		default:
			break;
		}
		return null;
	}

	
	/// <summary>
	/// アニメーションフレームデータ(ダンスアニメーション)の取得(演出時).
	/// </summary>
	public DanceAnimationData GetDanceAnimationMain()
	{
		return _character_main;
	}

	
	/// <summary>
	/// アニメーションフレームデータ(ダンスアニメーション)の取得(演出時).
	/// </summary>
	public DanceAnimationData GetDanceAnimationMainForSub( int number )
	{
		// Uses the same numbering as GetDanceAnimationWaitForSub: 1 and 2 are the subs, and
		// anything else gives null.
		switch( number )
		{
		case 1:
			return _character_main_sub1;
		case 2:
			return _character_main_sub2;
		default:
			break;
		}
		return null;
	}

	
	/// <summary>
	/// カメラアニメーションの取得.
	/// </summary>
	public RuntimeAnimatorController GetCameraAnimation()
	{
		return _camera_animation;
	}

	
	/// <summary>
	/// ロード完了確認用カウント用.
	/// </summary>
	private void OnLoadCount()
	{
		// Each finished load lowers the count, and the load that brings it to zero triggers the
		// build.
		_load_count--;
		if ( _load_count <= 0 )
		{
			onLoadComplete();
		}	
	}


	/// <summary>
	/// ロード完了時.
	/// </summary>
	private void onLoadComplete()
	{
		// プレハブ取得(モーフィングと取得にかかわるのでそのままひっぱてくる).
		MultiAssetLoader multi_asset_loader = _resource_manager.GetMultiAssetLoader();

		// The camera and dance motion assets are the two "_AC" entries, and they are cast to
		// animator controllers.
		_character_motion	= (RuntimeAnimatorController)multi_asset_loader.GetAsset( _load_id_list[ASSET_INDEX_DANCE_MOTION], false );
		_camera_animation	= (RuntimeAnimatorController)multi_asset_loader.GetAsset( _load_id_list[ASSET_INDEX_CAMERA_ANIMATION ], false );

		_stage_text_loader			= new StageControlTextLoader();
		_stage_animation_wait		= new StageAnimationScriptReader();
		_stage_animation_main		= new StageAnimationScriptReader();
		
		// The stage text is parsed once into named control blocks. The wait reader takes
		// "MusicStart" and the main reader takes "MainAnimation".
		_stage_text_loader.Read( ((TextAsset)multi_asset_loader.GetAsset( _load_id_list[ASSET_INDEX_STAGE_TEXT], false )).text );
		
		_stage_animation_wait.Initialize( _stage_text_loader.GetControlBlock( "MusicStart" )._control_text );
		_stage_animation_main.Initialize( _stage_text_loader.GetControlBlock( "MainAnimation" )._control_text );

		// With one or more friends, the "FriendAppealFirst" block is read on its own and shifted
		// to start one second before the first friend appeal time. Its entries are then inserted
		// into the main reader, and a second friend adds "FriendAppealSecond" the same way. For
		// example, a first appeal at 30.0 gives an offset of 29.0.
		if( _friend_count >= 1 )
		{
			StageAnimationScriptReader script_reader = new StageAnimationScriptReader();
			script_reader.Initialize( _stage_text_loader.GetControlBlock( "FriendAppealFirst" )._control_text );
			script_reader.SetOffsetTime( _time_data._begin_time_first_friend_appeal + -1.0f );
			for( int i=0; i<script_reader.GetDataLength(); ++i )
			{
				_stage_animation_main.InsertData( script_reader.GetData(i) );
			}
		}
		
		if( _friend_count >= 2 )
		{
			StageAnimationScriptReader script_reader = new StageAnimationScriptReader();
			script_reader.Initialize( _stage_text_loader.GetControlBlock( "FriendAppealSecond" )._control_text );
			script_reader.SetOffsetTime( _time_data._begin_time_second_friend_appeal + -1.0f );
			for( int i=0; i<script_reader.GetDataLength(); ++i )
			{
				_stage_animation_main.InsertData( script_reader.GetData(i) );
			}
		}

		// Six dance data objects hold the start (wait) motion and the main dance motion for the
		// main character and the two subs. Each one is parsed from its own lip-sync text asset.
		_character_wait			= new DanceAnimationData();
		_character_wait_sub1	= new DanceAnimationData();
		_character_wait_sub2	= new DanceAnimationData();
		_character_main			= new DanceAnimationData();
		_character_main_sub1	= new DanceAnimationData();
		_character_main_sub2	= new DanceAnimationData();

		_character_wait.ParseText( ((TextAsset)multi_asset_loader.GetAsset( _load_id_list[ASSET_INDEX_CHARACTER_START_MAIN], false )).text );
		_character_wait_sub1.ParseText( ((TextAsset)multi_asset_loader.GetAsset( _load_id_list[ASSET_INDEX_CHARACTER_START_SECOND], false )).text );
		_character_wait_sub2.ParseText( ((TextAsset)multi_asset_loader.GetAsset( _load_id_list[ASSET_INDEX_CHARACTER_START_THIRD], false )).text );
		_character_main.ParseText( ((TextAsset)multi_asset_loader.GetAsset( _load_id_list[ASSET_INDEX_CHARACTER_DANCE_MAIN], false )).text );
		_character_main_sub1.ParseText( ((TextAsset)multi_asset_loader.GetAsset( _load_id_list[ASSET_INDEX_CHARACTER_DANCE_SECOND], false )).text );
		_character_main_sub2.ParseText( ((TextAsset)multi_asset_loader.GetAsset( _load_id_list[ASSET_INDEX_CHARACTER_DANCE_THIRD], false )).text );
		
		// The load IDs are no longer needed once every asset has been read.
		_load_id_list.Clear();
		_load_id_list = null;
		

 		// The callback is cleared after the call, so it runs only once.
 		if ( _callback != null )
 		{
			_callback();
            _callback = null;
 		}
	}
}
