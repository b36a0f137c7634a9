/*
 * Loads a stage, a charm battle and the coordinate movie data, gathers their object, movie,
 * material and texture names into shared stores, and then plays a timed charm sequence followed by
 * a timed coordinate battle. Loading runs in two counted stages: three asynchronous loads trigger
 * LoadGameObject, then a material load and a texture load trigger OnResourceLoadComplete, which
 * fires the Initialize callback. InitializeCoordinateBattle reads base positions from the effect
 * data loaded here and passes on the material store filled during loading. When the coordinate
 * battle is ready, the charm manager is removed, the shared phase change manager is restarted and
 * the coordinate timings are registered.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleGameMovieManager : MonoBehaviour {
	
	/// <summary>
	/// 所属メンバー人数
	/// </summary>
	public const int COUNT_OF_TEAM_MEMBERS = 3;
	
	/// <summary>
	/// オブジェクトマネージャ
	/// </summary>
	private ObjectManager3D _object_manager;
	
	/// <summary>
	/// リソースマネージャ
	/// </summary>
	private ResourceManager _resource_manager;
	
	/// <summary>
	/// 切り替え処理マネージャ
	/// </summary>
	private PhaseChangeManager _phase_change_manager;
	
	/// <summary>
	/// マテリアルストア
	/// </summary>
	private MaterialStore _material_store;
	
	/// <summary>
	/// テクスチャストア
	/// </summary>
	private TextureStore _texture_store;
	
	/// <summary>
	/// ゲームオブジェクトストア
	/// </summary>
	private GameObjectStore _gameobject_store;
	
	/// <summary>
	/// ムービーエフェクトデータマネージャ
	/// </summary>
	private BattleMovieEffectDataManager _coordinate_battle_effect_data_manager;
	
	/// <summary>
	/// ステージマネージャ
	/// </summary>
	private BattleStageManager _stage_manager;
	
	/// <summary>
	/// チャームマネージャ
	/// </summary>
	private BattleCharmManager _battle_charm_manager;
	
	/// <summary>
	/// コーディネートバトルムービーマネージャ
	/// </summary>
	private BattleCoordinateManager _battle_coordinate_manager;
	
	/// <summary>
	/// スクリーンムービーマネージャ
	/// </summary>
	private ScreenMovieManager _screen_movie_manager;
	
	/// <summary>
	/// リソースロードカウント
	/// </summary>
	private int _resource_load_count;
	
	/// <summary>
	/// コールバック
	/// </summary>
	private Callback _init_complete_callback;

	/// <summary>
	/// コールバック
	/// </summary>
	private Callback _coordinate_battle_init_complete;
	
	/// <summary>
	/// 自分チームのプロフィール
	/// </summary>
	private CharacterProfile[] _my_team_profiles;
	
	/// <summary>
	/// 相手チームのプロフィール
	/// </summary>
	private CharacterProfile[] _opponent_team_profiles;
	
	/// <summary>
	/// 自分チームのコーディネート
	/// </summary>
	private FashionCoordinate[] _my_team_coordinates;
	
	/// <summary>
	/// 相手チームのコーディネート
	/// </summary>
	private FashionCoordinate[] _opponent_team_coordinates;
	
	/// <summary>
	/// バトル結果
	/// </summary>
	private int[] _battle_result;
	
	/// <summary>
	/// 初期化
	/// </summary>
	public void Initialize(ObjectManager3D object_manager, ResourceManager resource_manager, CharacterProfile[] my_team_profiles, CharacterProfile[] opponent_team_profiles, FashionCoordinate[] my_team_coordinates, FashionCoordinate[] opponent_team_coordinates, CharacterStatus[] my_team_status, int stage_id, int stage_attribute, int graphic_quality, Callback callback) {

		_object_manager = object_manager;
		_resource_manager = resource_manager;
		// OnResourceLoadComplete fires this once after every loading stage has finished, then
		// clears it.
		_init_complete_callback = callback;
		
		_my_team_profiles = my_team_profiles;
		_opponent_team_profiles = opponent_team_profiles;
		_my_team_coordinates = my_team_coordinates;
		_opponent_team_coordinates = opponent_team_coordinates;
		// The stores created here are handed to the stage, charm, screen movie and coordinate
		// managers, which is why Remove releases them after all of those.
		_material_store = new MaterialStore ();
		_texture_store = new TextureStore ();
		
		_gameobject_store = new GameObjectStore ();
		_phase_change_manager = new PhaseChangeManager ();
		_phase_change_manager.Initialize ();

		// コーディネートバトルとチャームバトルでのリソースの読み込みをする
		// ※重複を避けるため
		_resource_load_count = 3;
		// The stage, the charm manager and the effect data each call OnResourceLoadCount once,
		// matching the count of 3 set above; adding another loader here means raising that count.
		_stage_manager = _object_manager.InitBattleStage(stage_id, stage_attribute, new Callback (OnResourceLoadCount));
		((Component)_stage_manager).transform.SetParent (transform);

		_battle_charm_manager = new BattleCharmManager ();
		_battle_charm_manager.Load (_object_manager, _resource_manager, my_team_profiles, my_team_coordinates, my_team_status, graphic_quality, new Callback (OnResourceLoadCount));
		
		_coordinate_battle_effect_data_manager = new BattleMovieEffectDataManager ();
		// The effect data must finish loading before InitializeCoordinateBattle, which reads its
		// base positions.
		_coordinate_battle_effect_data_manager.Load (_resource_manager, stage_id, new Callback (OnResourceLoadCount));
	}
	
	/// <summary>
	/// コーディネートバトルの初期化
	/// </summary>
	public void InitializeCoordinateBattle(int[] my_team_charm_results, int[] opponent_charm_results, int[] battle_result, int win_lose, int[,] personality, Callback callback) {
		
		// Kept for OnCoordinateBattleInitComplete, which passes it to the coordinate manager's
		// Initialize.
		_battle_result = battle_result;
		_coordinate_battle_init_complete = callback;
		
		_battle_coordinate_manager = new BattleCoordinateManager ();
		// The effect data's base positions serve as the start positions, and the coordinate
		// manager calls OnCoordinateBattleInitComplete once its characters have loaded.
		_battle_coordinate_manager.Load(_object_manager, _resource_manager, _my_team_profiles, _opponent_team_profiles, _my_team_coordinates, _opponent_team_coordinates, my_team_charm_results, opponent_charm_results, _coordinate_battle_effect_data_manager.GetBasePosition(), win_lose, personality, new Callback(OnCoordinateBattleInitComplete));
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	public void Update () {
		
		// Each manager is null-checked because the charm manager is removed once the coordinate
		// battle is set up, and the coordinate manager exists only after
		// InitializeCoordinateBattle.
		if (_battle_charm_manager != null) {
			_battle_charm_manager.Update();
		}
		
		if (_battle_coordinate_manager != null) {
			_battle_coordinate_manager.Update();
		}

		if (_phase_change_manager != null) {
			_phase_change_manager.Update();
		}
	}
	
	/// <summary>
	/// 削除
	/// </summary>
	public void Remove () {
		
		// Release runs from the screen movie through the managers, the stage and the phase
		// manager, and ends with the three stores those parts were given.
		if (_screen_movie_manager != null) {
			_screen_movie_manager.Remove ();
			_screen_movie_manager = null;
		}

		if (_coordinate_battle_effect_data_manager != null) {
			_coordinate_battle_effect_data_manager.Remove();
			_coordinate_battle_effect_data_manager = null;
		}

		if (_battle_coordinate_manager != null) {
			_battle_coordinate_manager.Remove();
			_battle_coordinate_manager = null;
		}

		if (_battle_charm_manager != null) {
			_battle_charm_manager.Remove();
			_battle_charm_manager = null;
		}

		if (_stage_manager != null) {
			// The stage was created through the object manager, so it is released through it.
			_object_manager.RemoveBattleStageManager(_stage_manager);
			_stage_manager = null;
		}
		
		if (_phase_change_manager != null) {
			_phase_change_manager.Remove();
			_phase_change_manager = null;
		}

		if (_gameobject_store != null) {
			_gameobject_store.RemoveAll();
			_gameobject_store = null;
		}

		if (_texture_store != null) {
			_texture_store.RemoveAll();
			_texture_store = null;
		}

		if (_material_store != null) {
			_material_store.RemoveAll();
			_material_store = null;
		}

		_my_team_profiles = null;
		_opponent_team_profiles = null;
		_my_team_coordinates = null;
		_opponent_team_coordinates = null;
	}
	
	/// <summary>
	/// チャームバトルのムービーを再生
	/// </summary>
	public void PlayCharmBattleAnimation() {
		// Charm 0 plays at once; starting the phase change manager then runs charm 1 at 15.0 and
		// charm 2 at 30.0, as registered in SetCharmBattlePhaseChange.
		_battle_charm_manager.PlayCharmAnimation (0);
		_phase_change_manager.Play ();

		_stage_manager.ChangeCameraEnable (false);
	}
	
	/// <summary>
	/// コーディネートバトルのムービーを再生
	/// </summary>
	public void PlayCoordinateBattleAnimation() {
		// The start animation plays immediately; starting the phase change manager then runs
		// rounds 0, 1 and 2 at 3.0, 13.0 and 23.0 and the result at 33.0.
		_coordinate_battle_effect_data_manager.SetCameraActive (true);
		PlayCoordinateBattleStartAnimation ();
		_phase_change_manager.Play ();
	}

	/// <summary>
	/// チャーム評価値を設定
	/// </summary>
	/// <param name="result">評価値</param>
	public void SetCharmNotesResult(int result) {
		_battle_charm_manager.SetCharmNotesResult (result);
	}

	/// <summary>
	/// チャーム評価値を設定
	/// </summary>
	/// <param name="character_number">キャラクター番号</param>
	/// <param name="result">評価値</param>
	public void SetCharmResult(int character_number, int result) {
		_battle_charm_manager.SetCharmResult (character_number, result);
	}
	
	/// <summary>
	/// リソースロード後処理
	/// </summary>
	private void OnResourceLoadCount () {
		
		// The count reaches zero once the stage, the charm manager and the effect data have all
		// reported, which starts the game object load.
		_resource_load_count--;
		
		if (_resource_load_count <= 0) {
			LoadGameObject();
		}
	}
	
	/// <summary>
	/// ゲームオブジェクトを読み込み
	/// </summary>
	private void LoadGameObject() {
		
		// Movie names are loaded as game objects along with the plain object names, because
		// LoadMaterialAndTexture later fetches each movie from the game object store by name.
		List<string> object_list = new List<string> ();
		object_list.AddRange (_battle_charm_manager.GetObjectNameList ());
		object_list.AddRange (_coordinate_battle_effect_data_manager.GetObjectNameList ());
		object_list.AddRange (_battle_charm_manager.GetMovieNameList ());
		object_list.AddRange (_coordinate_battle_effect_data_manager.GetMovieNameList ());
		
		// With nothing to load, the next step is called directly so the chain still advances.
		if (object_list.Count > 0) {
			_gameobject_store.Load (_resource_manager, object_list.ToArray (), new Callback (LoadMaterialAndTexture));

		} else {
			LoadMaterialAndTexture ();
		}		
	}
	
	/// <summary>
	/// マテリアルとテクスチャを読み込み
	/// </summary>
	private void LoadMaterialAndTexture () {
		
		// The count is set to 2 before either load starts, because an empty list calls
		// OnMaterialAndTextureLoadComplete synchronously and must find the count already in place.
		_resource_load_count = 2;
		
		// ムービーの初期化
		_screen_movie_manager = new ScreenMovieManager ();
		_screen_movie_manager.Initialize ();
		
		GameObject gameobj;
		List<string> movie_name_list = new List<string> ();
		movie_name_list.AddRange (_battle_charm_manager.GetMovieNameList ());
		movie_name_list.AddRange (_coordinate_battle_effect_data_manager.GetMovieNameList ());
		
		// Movies missing from the game object store are skipped; each one found is registered
		// under its own name.
		for (int i = 0; i < movie_name_list.Count; ++i) {
			
			gameobj = _gameobject_store.GetObject(movie_name_list[i]);

			if (gameobj != null) {
				_screen_movie_manager.AddMovie (gameobj.GetComponent<TextureFrameAnimation> (), movie_name_list [i]);
			}
		}
		
		List<string> material_name_list = new List<string> ();
		material_name_list.AddRange (_battle_charm_manager.GetMaterialNameList ());
		material_name_list.AddRange (_coordinate_battle_effect_data_manager.GetMaterialNameList ());
		// GetMaterialName and GetTextureName are called on the screen movie manager only after its
		// movies have been added in the loop above.
		material_name_list.AddRange (_screen_movie_manager.GetMaterialName ());
		
		// An empty material list counts as one finished load; for example, no materials and three
		// textures still brings the count from 2 to 1 at once, and the texture load then finishes
		// it.
		if (material_name_list.Count > 0) {
			_material_store.Load (_resource_manager, material_name_list.ToArray (), new Callback (OnMaterialAndTextureLoadComplete));
			
		} else {
			OnMaterialAndTextureLoadComplete ();
		}
		
		List<string> texture_name_list = new List<string> ();
		// Texture names come from the stage, the charm manager and the screen movie; the effect
		// data contributes materials only.
		texture_name_list.AddRange (_stage_manager.GetTextureNameList ());
		texture_name_list.AddRange (_battle_charm_manager.GetTextureNameList ());
		texture_name_list.AddRange (_screen_movie_manager.GetTextureName ());
		
		if (texture_name_list.Count > 0) {
			_texture_store.Load (_resource_manager, texture_name_list.ToArray (), new Callback (OnMaterialAndTextureLoadComplete));
			
		} else {
			OnMaterialAndTextureLoadComplete ();
		}		
	}
	
	/// <summary>
	/// マテリアルとテクスチャの読み込み後の処理
	/// </summary>
	private void OnMaterialAndTextureLoadComplete () {
		
		_resource_load_count--;
		
		if (_resource_load_count <= 0) {
			OnResourceLoadComplete();
		}
	}
	
	/// <summary>
	/// リソースロード後処理
	/// </summary>
	private void OnResourceLoadComplete () {
		
		// This runs once the material and texture stores are both filled, which every consumer
		// below needs.
		_screen_movie_manager.SetTextureAndMaterial (_texture_store, _material_store);
		
		// The start, battle and result stage animations are all prepared now, so later phase steps
		// only play them.
		_stage_manager.LoadAnimationObject (_gameobject_store, _coordinate_battle_effect_data_manager.GetStartStageAnimation());
		_stage_manager.LoadAnimationObject (_gameobject_store, _coordinate_battle_effect_data_manager.GetBattleStageAnimation());
		_stage_manager.LoadAnimationObject (_gameobject_store, _coordinate_battle_effect_data_manager.GetResultStageAnimation());
		_stage_manager.InitTextureFrameAnimation (_texture_store, _material_store);
		
		// ステージマネージャにスクリーンムービーを登録
		_stage_manager.SetScreenMovieManager (_screen_movie_manager);
		
		// The charm manager is initialised last, with all stores; the charm timings are then
		// registered and the caller is told that loading is done.
		_battle_charm_manager.Initialize (_material_store, _gameobject_store, _texture_store, _screen_movie_manager);
		
		SetCharmBattlePhaseChange ();
		
		if (_init_complete_callback != null) {
			_init_complete_callback();
			_init_complete_callback = null;
		}
	}
	
	/// <summary>
	/// チャームバトルの切り替え処理を設定
	/// </summary>
	private void SetCharmBattlePhaseChange() {
		// The values 15.0f and 30.0f schedule the second and third charm; PlayCharmBattleAnimation
		// plays the first directly.
		_phase_change_manager.AddFunction (15.0f, new Callback (PlaySecondCharm));
		_phase_change_manager.AddFunction (30.0f, new Callback (PlayThirdCharm));
	}
	
	/// <summary>
	/// 2個目のチャームを再生
	/// </summary>
	private void PlaySecondCharm() {
		_battle_charm_manager.PlayCharmAnimation (1);
	}
	
	/// <summary>
	/// 3個目のチャームを再生
	/// </summary>
	private void PlayThirdCharm() {
		_battle_charm_manager.PlayCharmAnimation (2);
	}

	/// <summary>
	/// コーディネートバトル初期化完了後の処理
	/// </summary>
	private void OnCoordinateBattleInitComplete () {

		// The coordinate manager receives the battle result, the loaded effect data and the
		// material store filled during Initialize.
		_battle_coordinate_manager.Initialize (_battle_result, _coordinate_battle_effect_data_manager, _material_store);

		// If the charm manager still exists, it is removed and the shared phase change manager is
		// restarted with Remove and Initialize before the coordinate timings are added; if it is
		// already null, the manager is not restarted.
		if (_battle_charm_manager != null) {
			_battle_charm_manager.Remove();
			_battle_charm_manager = null;
			_phase_change_manager.Remove();
			_phase_change_manager.Initialize();		
		}

		SetCoordinateBattlePhaseChange();

		// Fired once, then cleared.
		if (_coordinate_battle_init_complete != null) {
			_coordinate_battle_init_complete();
			_coordinate_battle_init_complete = null;
		}
	}
	
	/// <summary>
	/// コーディネートバトル開始アニメーションの再生
	/// </summary>
	private void PlayCoordinateBattleStartAnimation() {

		// Each of these three play methods pairs the coordinate manager's phase with the matching
		// start, battle or result stage animation.
		_battle_coordinate_manager.PlayBattleStartAnimation ();
		_stage_manager.PlayAnimation (_coordinate_battle_effect_data_manager.GetStartStageAnimation ());
	}
	
	/// <summary>
	/// コーディネートバトルのアニメーションの再生
	/// </summary>
	/// <param name="order_number">再生順番</param>
	private void PlayCoordinateBattleAnimation(int order_number) {
		
		// PlayBattleAnimation also starts the coordinate manager's own phase change manager, which
		// holds its ChangeResultAction entry for the round.
		_battle_coordinate_manager.PlayBattleAnimation (order_number);
		_stage_manager.PlayAnimation (_coordinate_battle_effect_data_manager.GetBattleStageAnimation ());
	}
	
	/// <summary>
	/// コーディネートバトル結果のアニメーションの再生
	/// </summary>
	private void PlayCoordinateResultAnimation() {
		
		_battle_coordinate_manager.PlayResultAnimation ();
		_stage_manager.PlayAnimation (_coordinate_battle_effect_data_manager.GetResultStageAnimation());
	}
	
	/// <summary>
	/// コーディネートバトルの切り替え処理を設定
	/// </summary>
	private void SetCoordinateBattlePhaseChange() {
		// The rounds start 10 apart, at 3.0, 13.0 and 23.0, and the result follows at 33.0.
		_phase_change_manager.AddFunction (3.0f, new Callback (PlayFirstCoordinate));
		_phase_change_manager.AddFunction (13.0f, new Callback (PlaySecondCoordinate));
		_phase_change_manager.AddFunction (23.0f, new Callback (PlayThirdCoordinate));
		_phase_change_manager.AddFunction (33.0f, new Callback (PlayCoordinateResultAnimation));
	}
	
	/// <summary>
	/// 1個目のコーディネートを再生
	/// </summary>
	private void PlayFirstCoordinate() {
		// Orders 0, 1 and 2 are played by PlayFirstCoordinate, PlaySecondCoordinate and
		// PlayThirdCoordinate.
		PlayCoordinateBattleAnimation (0);
	}
	
	/// <summary>
	/// 2個目のコーディネートを再生
	/// </summary>
	private void PlaySecondCoordinate() {
		PlayCoordinateBattleAnimation (1);
	}
	
	/// <summary>
	/// 3個目のコーディネートを再生
	/// </summary>
	private void PlayThirdCoordinate() {
		PlayCoordinateBattleAnimation (2);
	}
}
