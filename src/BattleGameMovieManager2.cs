/*
 * Runs two battle movies in turn on one shared stage: first a charm battle, then a coordinate
 * battle. Initialize starts three asynchronous loads (stage, charm manager, effect data) that
 * count down a shared counter. At zero the game objects load, then materials and textures load
 * side by side with the counter reused for those two. After that everything is wired together and
 * the caller's callback runs. InitializeCoordinateBattle needs that finished state; it swaps the
 * charm manager for the coordinate manager and registers new timed phase callbacks, while Update
 * ticks whichever managers exist and Remove tears them down.
 */
using UnityEngine;
using System.Collections.Generic;
		
/// <summary>
/// ムービーで使用するクラスの管理をするクラス
/// プレゼントムービーと、コーディネートバトルムービーの管理に使用する
/// </summary>
public class BattleGameMovieManager2 : MonoBehaviour
{
	/// <summary>
	/// Team size; the charm and coordinate phase callbacks below play member indices 0, 1 and 2.
	/// </summary>
	public const int COUNT_OF_TEAM_MEMBERS = 3;

	private ObjectManager3D	_object_manager;
	private ResourceManager _resource_manager;
	
	private PhaseChangeManager	_phase_change_manager;
	private MaterialStore _material_store;
	private TextureStore _texture_store;
	private GameObjectStore _gameobject_store;
	private BattleMovieEffectDataManager2 _coordinate_battle_effect_data_manager;
	private BattleStageManager _stage_manager;
	private BattleCharmManager _battle_charm_manager;
	private BattleCoordinateManager2 _battle_coordinate_manager;
	private ScreenMovieManager _screen_movie_manager;

	/// <summary>
	/// Number of asynchronous loads still pending. It is set to 3 in Initialize and to 2 in
	/// LoadMaterialAndTexture, and each completion callback decrements it until the next stage
	/// starts at zero or below.
	/// </summary>
	private int	_resource_load_count;
	/// <summary>
	/// Invoked from OnResourceLoadComplete after every Initialize load and wiring step, then
	/// cleared so it fires once.
	/// </summary>
	private Callback _init_complete_callback;
	private Callback _coordinate_battle_init_complete;

	private CharacterProfile[] _my_team_profiles;
	private CharacterProfile[] _opponent_team_profiles;
	private FashionCoordinate[] _my_team_coordinates;
	private FashionCoordinate[] _opponent_team_coordinates;
	/// <summary>
	/// Held from InitializeCoordinateBattle until the coordinate manager finishes loading, when
	/// OnCoordinateBattleInitComplete passes it on.
	/// </summary>
	private int[] _battle_result;

	/// <summary>
	/// キャラを表示するオブジェクト管理、リソース管理のオブジェクトをもらって初期化
	/// </summary>
	public void Initialize(	ObjectManager3D object_manager,
							ResourceManager resource_manager,
							CharacterProfile[] my_team_profiles,
							CharacterProfile[] opponent_team_profiles,
							FashionCoordinate[] my_team_coordinates,
							FashionCoordinate[] opponent_team_coordinates,
							CharacterStatus[] my_team_status,
							int stage_id,
							int stage_attribute,
							int graphic_quality,
							Callback callback)
	{
		// Returns before anything is loaded; callback runs only at the end of the chain
		// OnResourceLoadCount, LoadGameObject, LoadMaterialAndTexture, OnResourceLoadComplete.
		_object_manager   = object_manager;
		_resource_manager = resource_manager;
		_init_complete_callback = callback;

		_my_team_profiles = my_team_profiles;
		_opponent_team_profiles = opponent_team_profiles;
		_my_team_coordinates = my_team_coordinates;
		_opponent_team_coordinates = opponent_team_coordinates;
		
		_material_store = new MaterialStore();
		_texture_store = new TextureStore();
		_gameobject_store = new GameObjectStore();
		
		_phase_change_manager = new PhaseChangeManager();
		_phase_change_manager.Initialize();
		
		//初期化するのに必要な数だけ。
		_resource_load_count = 3;
		
		// ステージのロード
		_stage_manager = _object_manager.InitBattleStage(stage_id, stage_attribute,
										new Callback(OnResourceLoadCount));
		_stage_manager.transform.SetParent(transform);

		//　チャーム対決ムービー
		_battle_charm_manager = new BattleCharmManager();
		// Second of the three counted loads. The counter was set before the first load began, so a
		// load that completes immediately cannot bring it to zero early.
		_battle_charm_manager.Load(	_object_manager, _resource_manager, my_team_profiles, my_team_coordinates,
									my_team_status, graphic_quality, new Callback(OnResourceLoadCount));

		_coordinate_battle_effect_data_manager = new BattleMovieEffectDataManager2();
		_coordinate_battle_effect_data_manager.Load(_resource_manager, stage_id, new Callback(OnResourceLoadCount));
	}

	/// <summary>
	/// Precondition: Initialize must have completed, since this reads the effect data manager's
	/// base position and the load's completion later uses the material store. Completion is
	/// reported through callback from OnCoordinateBattleInitComplete.
	/// </summary>
	public void InitializeCoordinateBattle(
						int[] my_team_charm_results,
						int[] opponent_charm_results,
						int[] battle_result,
						int win_lose,
						int[,] personality,
						int battleMode,
						Callback callback)
	{
		_battle_result = battle_result;
		_coordinate_battle_init_complete = callback;

		_battle_coordinate_manager = new BattleCoordinateManager2();
		_battle_coordinate_manager.Load(_object_manager, _resource_manager,
										_my_team_profiles, _opponent_team_profiles,
										_my_team_coordinates, _opponent_team_coordinates,
										my_team_charm_results, opponent_charm_results,
										_coordinate_battle_effect_data_manager.GetBasePosition(),
										win_lose, personality, battleMode, new Callback(OnCoordinateBattleInitComplete));
	}

	/// <summary>
	/// Called each frame by Unity; ticks the charm, coordinate and phase change managers in that
	/// order, skipping any that are null before loading, after Remove or after the charm manager is
	/// dropped.
	/// </summary>
	public void Update()
	{
		if(_battle_charm_manager != null)
			_battle_charm_manager.Update();

		if(_battle_coordinate_manager != null)
			_battle_coordinate_manager.Update();

		// やばいかも
		if(_phase_change_manager != null)
			_phase_change_manager.Update();
	}

	/// <summary>
	/// Each member is released and nulled behind a null check, so a second call skips what is
	/// already gone. The three stores are emptied last, after the managers they were handed to have
	/// been removed.
	/// </summary>
	public void Remove()
	{
		if(_screen_movie_manager != null)
		{
			_screen_movie_manager.Remove();
			_screen_movie_manager = null;
		}

		if(_coordinate_battle_effect_data_manager != null)
		{
			_coordinate_battle_effect_data_manager.Remove();
			_coordinate_battle_effect_data_manager = null;
		}

		if(_battle_coordinate_manager != null)
		{
			_battle_coordinate_manager.Remove();
			_battle_coordinate_manager = null;
		}

		if(_battle_charm_manager != null)
		{
			_battle_charm_manager.Remove();
			_battle_charm_manager = null;
		}

		if(_stage_manager != null)
		{
			_object_manager.RemoveBattleStageManager(_stage_manager);
			_stage_manager = null;
		}

		// やばいかも
		if(_phase_change_manager != null)
		{
			_phase_change_manager.Remove();
			_phase_change_manager = null;
		}

		if(_gameobject_store != null)
		{
			_gameobject_store.RemoveAll();
			_gameobject_store = null;
		}

		if(_texture_store != null)
		{
			_texture_store.RemoveAll();
			_texture_store = null;
		}

		if(_material_store != null)
		{
			_material_store.RemoveAll();
			_material_store = null;
		}

		_my_team_profiles = null;
		_opponent_team_profiles = null;
		_my_team_coordinates = null;
		_opponent_team_coordinates = null;
	}

	/// <summary>
	/// Starts the first member's charm animation and the phase timer, which later runs
	/// PlaySecondCharm and PlayThirdCharm as queued in SetCharmBattlePhaseChange; the stage camera
	/// is switched off.
	/// </summary>
	public void PlayCharmBattleAnimation()
	{
		_battle_charm_manager.PlayCharmAnimation(0);
		_phase_change_manager.Play();

		_stage_manager.ChangeCameraEnable(false);
	}

	/// <summary>
	/// Requires InitializeCoordinateBattle to have completed; enables the effect data camera, then
	/// starts the opening animation of the characters and the stage.
	/// </summary>
	public void PlayCoordinateBattleAnimation()
	{
		_coordinate_battle_effect_data_manager.SetCameraActive(true);
		PlayCoordinateBattleStartAnimation();
		// カメラ、ステージアニメーションの再生
	}

	public void SetCharmNotesResult(int result)
	{
		_battle_charm_manager.SetCharmNotesResult(result);
	}

	public void SetCharmResult(int character_number, int result)
	{
		_battle_charm_manager.SetCharmResult(character_number, result);
	}

	/// <summary>
	/// Completion callback shared by the three Initialize loads; whichever one brings the counter
	/// to zero or below moves on to LoadGameObject.
	/// </summary>
	private void OnResourceLoadCount()
	{
		_resource_load_count--;
		
		if(_resource_load_count <= 0)
		{
			LoadGameObject();
		}
	}

	/// <summary>
	/// Movie names are loaded as game objects together with the plain objects, so
	/// LoadMaterialAndTexture can fetch them from the store by name; with nothing to load it
	/// proceeds at once.
	/// </summary>
	private void LoadGameObject()
	{
		var list = new List<string>();
		list.AddRange(_battle_charm_manager.GetObjectNameList());
		list.AddRange(_coordinate_battle_effect_data_manager.GetObjectNameList());
		list.AddRange(_battle_charm_manager.GetMovieNameList());
		list.AddRange(_coordinate_battle_effect_data_manager.GetMovieNameList());
		
		if(list.Count > 0)
		{
			_gameobject_store.Load(_resource_manager, list.ToArray(), new Callback(LoadMaterialAndTexture));
		}
		else
		{
			LoadMaterialAndTexture();
		}
	}

	private void LoadMaterialAndTexture()
	{
		// Two loads follow, materials and textures. The counter is set before either starts
		// because an empty list calls OnMaterialAndTextureLoadComplete synchronously.
		_resource_load_count = 2;																		 

		_screen_movie_manager = new ScreenMovieManager();
		_screen_movie_manager.Initialize();
		
		GameObject game_object;

		var list = new List<string>();
		list.AddRange(_battle_charm_manager.GetMovieNameList());
		list.AddRange(_coordinate_battle_effect_data_manager.GetMovieNameList());
		
		for(int i = 0; i < list.Count; i++)
		{
			// Each movie object found in the store is registered with the screen movie manager
			// under its name through its TextureFrameAnimation component; names with no object are
			// skipped.
			game_object = _gameobject_store.GetObject(list[i]);
			if(game_object != null)
			{
				_screen_movie_manager.AddMovie(game_object.GetComponent<TextureFrameAnimation>(), list[i]);
			}
		}

		var list2 = new List<string>();

		list2.AddRange(_battle_charm_manager.GetMaterialNameList());
		
		list2.AddRange(_coordinate_battle_effect_data_manager.GetMaterialNameList());

		// The screen movie manager now holds the movies added above, so its material and texture
		// names can be collected into these lists.
		list2.AddRange(_screen_movie_manager.GetMaterialName());

		if(list2.Count > 0)
		{
			_material_store.Load(_resource_manager, list2.ToArray(), new Callback(OnMaterialAndTextureLoadComplete));
		}
		else
		{
			OnMaterialAndTextureLoadComplete();
		}

		var list3 = new List<string>();

		list3.AddRange(_stage_manager.GetTextureNameList());
		
		list3.AddRange(_battle_charm_manager.GetTextureNameList());

		list3.AddRange(_screen_movie_manager.GetTextureName());

		if(list3.Count > 0)
		{
			_texture_store.Load(_resource_manager, list3.ToArray(), new Callback(OnMaterialAndTextureLoadComplete));
		}
		else
		{
			OnMaterialAndTextureLoadComplete();
		}
	}
	
	/// <summary>
	/// Each of the two loads in LoadMaterialAndTexture calls this once; for example materials
	/// finishing takes 2 to 1, then textures take 1 to 0 and trigger OnResourceLoadComplete.
	/// </summary>
	private void OnMaterialAndTextureLoadComplete()
	{
		_resource_load_count--;
		
		if(_resource_load_count <= 0)
		{
			OnResourceLoadComplete();
		}
	}

	/// <summary>
	/// Hands the stores to the screen movie manager and the stage first, then loads the start,
	/// battle and result stage animations. The charm manager is initialized next, before its phase
	/// callbacks are queued and the caller is told.
	/// </summary>
	private void OnResourceLoadComplete()
	{
		_screen_movie_manager.SetTextureAndMaterial(_texture_store, _material_store);

		_stage_manager.LoadAnimationObject(_gameobject_store, _coordinate_battle_effect_data_manager.GetStartStageAnimation());
		_stage_manager.LoadAnimationObject(_gameobject_store, _coordinate_battle_effect_data_manager.GetBattleStageAnimation());

		_stage_manager.LoadAnimationObject(_gameobject_store, _coordinate_battle_effect_data_manager.GetResultStageAnimation());
		_stage_manager.InitTextureFrameAnimation(_texture_store, _material_store);

		_stage_manager.SetScreenMovieManager(_screen_movie_manager);

		// マテリアル、テクスチャのロードが終了したので、
		// ムービーに設定している必要な情報を読み込ませる
		_battle_charm_manager.Initialize(_material_store, _gameobject_store, _texture_store, _screen_movie_manager);
		SetCharmBattlePhaseChange();

		if(_init_complete_callback != null)
		{
			_init_complete_callback();
			_init_complete_callback = null;
		}
	}

	/// <summary>
	/// Queues the second and third charm animations on the phase change manager at 15.0 and 30.0;
	/// the first one is started directly by PlayCharmBattleAnimation.
	/// </summary>
	private void SetCharmBattlePhaseChange()
	{
		_phase_change_manager.AddFunction(15.0f, new Callback(PlaySecondCharm));
		_phase_change_manager.AddFunction(30.0f, new Callback(PlayThirdCharm));
	}

	private void PlaySecondCharm()
	{
		_battle_charm_manager.PlayCharmAnimation(1);
	}

	private void PlayThirdCharm()
	{
		_battle_charm_manager.PlayCharmAnimation(2);
	}

	/// <summary>
	/// Runs when the coordinate manager finishes loading. The charm manager is removed and the
	/// phase change manager reset only while the charm manager still exists; that reset clears the
	/// charm entries before the coordinate entries are added.
	/// </summary>
	private void OnCoordinateBattleInitComplete()
	{
		_battle_coordinate_manager.Initialize(_battle_result, _coordinate_battle_effect_data_manager, _material_store);

		if(_battle_charm_manager != null)
		{
			_battle_charm_manager.Remove();
			_battle_charm_manager = null;

			_phase_change_manager.Remove();
			_phase_change_manager.Initialize();
		}

		SetCoordinateBattlePhaseChange();

		if(_coordinate_battle_init_complete != null)
		{
			_coordinate_battle_init_complete();
			_coordinate_battle_init_complete = null;
		}
	}


	private void PlayCoordinateBattleStartAnimation()
	{
		_battle_coordinate_manager.PlayBattleStartAnimation();
		_stage_manager.PlayAnimation(
			_coordinate_battle_effect_data_manager.GetStartStageAnimation());
	}

	/// <summary>
	/// Plays member order_number's battle on the coordinate manager together with the stage battle
	/// animation; the phase callbacks call it for orders 0, 1 and 2.
	/// </summary>
	public void PlayCoordinateBattleAnimation(int order_number)
	{
		_battle_coordinate_manager.PlayBattleAnimation(order_number);
		_stage_manager.PlayAnimation(
			_coordinate_battle_effect_data_manager.GetBattleStageAnimation());
	}

	public void PlayCoordinateBattleResultAnimation()
	{
		_battle_coordinate_manager.ChangeResultAction();
	}

	/// <summary>
	/// Also queued at 33.0 by SetCoordinateBattlePhaseChange, after the third member's battle.
	/// </summary>
	public void PlayCoordinateResultAnimation()
	{
		_battle_coordinate_manager.PlayResultAnimation();
		_stage_manager.PlayAnimation(
			_coordinate_battle_effect_data_manager.GetResultStageAnimation());
	}

	public void PlayBattleMotion(int order_number)
	{
		_battle_coordinate_manager.PlayBattleMotion(order_number);
	}

	public void PlayCameraAnimation(int type)
	{
		_battle_coordinate_manager.PlayCameraAnimation(type);
	}

	/// <summary>
	/// Coordinate battle timeline, ten apart: member 0 at 3.0, member 1 at 13.0, member 2 at 23.0,
	/// result at 33.0.
	/// </summary>
	private void SetCoordinateBattlePhaseChange()
	{
		_phase_change_manager.AddFunction(03.0f,	new Callback(PlayFirstCoordinate));
		_phase_change_manager.AddFunction(13.0f,	new Callback(PlaySecondCoordinate));
		_phase_change_manager.AddFunction(23.0f,	new Callback(PlayThirdCoordinate));
		_phase_change_manager.AddFunction(33.0f,	new Callback(PlayCoordinateResultAnimation));
	}

	private void PlayFirstCoordinate()
	{
		PlayCoordinateBattleAnimation(0);
	}

	private void PlaySecondCoordinate()
	{
		PlayCoordinateBattleAnimation(1);
	}

	private void PlayThirdCoordinate()
	{
		PlayCoordinateBattleAnimation(2);
	}
}
