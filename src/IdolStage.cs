/*
 * Drives a stage's scripted effects. Initialize gathers the StageAnimationManager targets and
 * creates a StageAnimationPlayer that calls RunAnimationData for each script entry, and Update
 * ticks that player every frame. Play, Stop and SetCategory forward to the player, so they need
 * Initialize first. Movie entries go to the ScreenMovieManager; every other entry is applied to
 * each target matched by GetTargets through a per-type switch. The camera helpers act on
 * _main_camera, and Remove tears down the player, the targets and the cloned camera.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ステージ本体。ステージアニメーションスクリプトを再生し、対象の演出オブジェクト(StageAnimationManager)を動かす.
/// スクリプトの対象は、オブジェクト名が対象名のどれかに一致するか、カテゴリ(_category)が対象カテゴリのどれかに一致するもの.
/// </summary>
public class IdolStage : MonoBehaviour
{
	public int _sky_number;										// スカイドーム番号
	public List<StageAnimationManager> _object_list;			// 演出オブジェクト(空ならステージ以下のもの)
	public GameObject _main_camera;								// メインカメラ(Camera, Animator, StageAnimationManager)

	private StageAnimationPlayer _player;
	private MaterialStore _material_store;
	private ScreenMovieManager _screen_movie_manager;
	private GameObject _main_character;
	private GameObject _clone_camera;

	public void Initialize()
	{
		// When the list is null or empty, it is filled from the children; GetComponentsInChildren
		// is called without includeInactive, so only active ones are found.
		if(_object_list == null){
			_object_list = new List<StageAnimationManager>();
		}
		if(_object_list.Count == 0){
			_object_list.AddRange(GetComponentsInChildren<StageAnimationManager>());
		}
		_player = new StageAnimationPlayer();
		// RunAnimationData is the callback through which the player applies each script entry.
		_player.Initialize(RunAnimationData);
	}

	void Update()
	{
		// Does nothing before Initialize or after Remove, since _player is null in both cases.
		if(_player != null){
			_player.Update();
		}
	}

	public void Remove()
	{
		if(_player != null){
			_player.Remove();
			_player = null;
		}
		// Each target's own Remove runs before the list is dropped, and destroyed (null) entries
		// are skipped.
		if(_object_list != null){
			for(int i = 0; i < _object_list.Count; i++){
				if(_object_list[i] != null){
					_object_list[i].Remove();
				}
			}
			_object_list.Clear();
			_object_list = null;
		}
		// Only the clone made by GetCloneCamera is destroyed; _main_camera is left in place.
		if(_clone_camera != null){
			Destroy(_clone_camera);
			_clone_camera = null;
		}
		_material_store = null;
		_screen_movie_manager = null;
		_main_character = null;
	}

	public void Play(StageAnimationScriptReader animation_data)
	{
		_player.Play(animation_data);
	}

	public void Stop()
	{
		_player.Stop();
	}

	// 再生するカテゴリ(EStageAnimationCategory.ALL 以外のデータはこのカテゴリのものだけ再生)
	public void SetCategory(int category)
	{
		_player.SetCategory(category);
	}

	public void InitTextureFrameAnimation(TextureStore texture_store, MaterialStore material_store)
	{
		// Each TextureFrameAnimation under the stage is initialized with both stores and played at
		// once with Play(true).
		TextureFrameAnimation[] animations = GetComponentsInChildren<TextureFrameAnimation>();
		for(int i = 0; i < animations.Length; i++){
			animations[i].Initialize(texture_store, material_store);
			animations[i].Play(true);
		}
	}

	// スクリプトで追加する子オブジェクトを対象に持たせる
	public void LoadAnimationObject(GameObjectStore gameobject_store, StageAnimationScriptReader stage_animation_reader)
	{
		// Only AddChild entries are used; for example, two entries naming the same child for one
		// target attach it only on the first, because HasChild skips the second.
		for(int i = 0; i < stage_animation_reader.GetDataLength(); i++){
			StageAnimationScriptDataAddChild data = stage_animation_reader.GetData(i) as StageAnimationScriptDataAddChild;
			if(data == null){
				continue;
			}
			GameObject child_object = gameobject_store.GetObject(data._child_name);
			if(child_object == null){
				Debug.Log("Stage child object not found : " + data._child_name);
				// A child name missing from the store is logged and skipped, so the other entries
				// still load.
				continue;
			}
			List<StageAnimationManager> targets = GetTargets(data);
			for(int j = 0; j < targets.Count; j++){
				if(!targets[j].HasChild(data._child_name)){
					targets[j].SetAnimationChildObject(child_object, data._child_name);
				}
			}
		}
	}

	public string[] GetTextureNameList()
	{
		List<string> list = new List<string>();
		TextureFrameAnimation[] animations = GetComponentsInChildren<TextureFrameAnimation>();
		for(int i = 0; i < animations.Length; i++){
			// All animations' texture names are joined in child order, with duplicates kept.
			list.AddRange(animations[i].GetTextureNameList());
		}
		return list.ToArray();
	}

	public string[] GetMaterialNameList()
	{
		List<string> list = new List<string>();
		TextureFrameAnimation[] animations = GetComponentsInChildren<TextureFrameAnimation>();
		for(int i = 0; i < animations.Length; i++){
			// One material name per animation, so the result's length equals the animation count.
			list.Add(animations[i].GetMaterialName());
		}
		return list.ToArray();
	}

	public void SetMainCameraAnimation(RuntimeAnimatorController camera_animation)
	{
		// _main_camera has to carry an Animator, and the new controller replaces the one it had.
		_main_camera.GetComponent<Animator>().runtimeAnimatorController = camera_animation;
	}

	public void PlayMainCameraAnimation(int animation_status)
	{
		_main_camera.GetComponent<StageAnimationManager>().SetAnimation(animation_status);
	}

	public void SetCameraEnable(bool state)
	{
		_main_camera.SetActive(state);
	}

	public void StopCameraChildAnimation()
	{
		_main_camera.GetComponent<StageAnimationManager>().StopChildAnimation();
	}

	// メインカメラの複製(フレンドアピール用)
	public GameObject GetCloneCamera()
	{
		// The clone is made once and reused until Remove; it shares the main camera's parent and
		// takes its name with "_Clone" added.
		if(_clone_camera == null){
			_clone_camera = Instantiate(_main_camera);
			_clone_camera.name = _main_camera.name + "_Clone";
			_clone_camera.transform.SetParent(_main_camera.transform.parent);
		}
		return _clone_camera;
	}

	// カメラや追従演出のターゲットになるキャラクター
	public void SetMainCharacter(GameObject character)
	{
		_main_character = character;
		// The character is also passed to the static StageAnimationManager.SetCameraTarget.
		StageAnimationManager.SetCameraTarget(character);
	}

	public void SetVisible(bool visible)
	{
		// Deactivating the stage object also stops its Update, and so the player's ticks, while it
		// is hidden.
		gameObject.SetActive(visible);
	}

	public void SetMaterialStore(MaterialStore material_store)
	{
		// While this is null, material-change entries are skipped in RunAnimationData; the same
		// holds for movie entries while _screen_movie_manager is null.
		_material_store = material_store;
	}

	public void SetScreenMovieManager(ScreenMovieManager screen_movie_manager)
	{
		_screen_movie_manager = screen_movie_manager;
	}

	// スクリプトの対象になる演出オブジェクト
	private List<StageAnimationManager> GetTargets(StageAnimationScriptDataBaseObject data)
	{
		List<StageAnimationManager> targets = new List<StageAnimationManager>();
		for(int i = 0; i < _object_list.Count; i++){
			StageAnimationManager manager = _object_list[i];
			if(manager == null){
				continue;
			}
			// Either match is enough, and each manager is added at most once; for example, with
			// targets {"Light1"} and categories {2}, a manager named "Light1" in category 5
			// matches and so does one named "Spot" in category 2.
			if(System.Array.IndexOf(data._target_object, manager.name) >= 0 || System.Array.IndexOf(data._target_category, manager._category) >= 0){
				targets.Add(manager);
			}
		}
		return targets;
	}

	// スクリプトのデータを１つ実行する
	private void RunAnimationData(StageAnimationScriptDataBase animation_data)
	{
		// Movie entries play through the screen movie manager and return without reaching any
		// target; with no manager or an unknown movie name, nothing happens.
		if(animation_data._data_type == StageAnimationScriptDataBase.DATA_TYPE_PLAY_MOVIE){
			StageAnimationScriptDataPlayMovie movie_data = (StageAnimationScriptDataPlayMovie)animation_data;
			if(_screen_movie_manager != null){
				TextureFrameAnimation movie = _screen_movie_manager.GetMovie(movie_data._movie_name);
				if(movie != null){
					movie.Play(movie_data._loop);
				}
			}
			return;
		}

		StageAnimationScriptDataBaseObject data = animation_data as StageAnimationScriptDataBaseObject;
		// Entries that do not derive from StageAnimationScriptDataBaseObject have no targets and
		// are ignored.
		if(data == null){
			return;
		}

		List<StageAnimationManager> targets = GetTargets(data);
		for(int i = 0; i < targets.Count; i++){
			RunAnimationData(targets[i], data);
		}
	}

	private void RunAnimationData(StageAnimationManager target, StageAnimationScriptDataBaseObject data)
	{
		// Each case casts data to the subclass matching _data_type; a type with no case does
		// nothing.
		switch(data._data_type){
		case StageAnimationScriptDataBase.DATA_TYPE_SIMPLE_ANIMATION:
			target.SetAnimation(((StageAnimationScriptData)data)._animation_state);
			break;
		case StageAnimationScriptDataBase.DATA_TYPE_SET_ACTIVE:
			target.gameObject.SetActive(((StageAnimationScriptDataSetActive)data)._enable);
			break;
		case StageAnimationScriptDataBase.DATA_TYPE_CHANGE_MATERIAL:
			if(_material_store != null){
				target.SetMaterial(_material_store.GetMaterial(((StageAnimationScriptDataChangeMaterial)data)._material_name));
			}
			break;
		case StageAnimationScriptDataBase.DATA_TYPE_FOLLOW_TARGET:
			// TARGET_TYPE_CAMERA follows the main camera; any other type follows the main
			// character, which stays null until SetMainCharacter is called.
			if(((StageAnimationScriptDataFollowTarget)data)._target_type == StageAnimationScriptDataFollowTarget.TARGET_TYPE_CAMERA){
				target.SetFollowTarget(_main_camera);
			}else{
				target.SetFollowTarget(_main_character);
			}
			break;
		case StageAnimationScriptDataBase.DATA_TYPE_ADD_CHILD:{
			StageAnimationScriptDataAddChild child_data = (StageAnimationScriptDataAddChild)data;
			// Only children attached earlier with SetAnimationChildObject, as LoadAnimationObject
			// does, are shown; an unknown name does nothing.
			if(target.HasChild(child_data._child_name)){
				target.ShowChildObject(child_data._child_name, child_data._animation_num);
			}
			break;
		}
		case StageAnimationScriptDataBase.DATA_TYPE_SET_LIGHT_COLOR:
			target.SetLightColor(((StageAnimationScriptDataSetLightColor)data)._color);
			break;
		case StageAnimationScriptDataBase.DATA_TYPE_SET_CYALUME_COLOR:
			target.SetCyalumeColor(((StageAnimationScriptDataSetCyalumeColor)data)._color);
			break;
		case StageAnimationScriptDataBase.DATA_TYPE_SET_CYALUME_PARAM:{
			StageAnimationScriptDataSetCyalumeParam param = (StageAnimationScriptDataSetCyalumeParam)data;
			target.SetCyalumeParameter(param._wave_x, param._wave_y, param._wave_z, param._wave_correction, param._pitch, param._delay, param._bend, param._swing_type);
			break;
		}
		case StageAnimationScriptDataBase.DATA_TYPE_SET_POSITION:
			// The position is local, relative to the target's parent.
			target.transform.localPosition = ((StageAnimationScriptDataSetPosition)data)._position;
			break;
		case StageAnimationScriptDataBase.DATA_TYPE_SET_LASER_PARAM:{
			StageAnimationScriptDataSetLaserParam param = (StageAnimationScriptDataSetLaserParam)data;
			target.SetSingleLaserParam(param._start_width, param._end_width, param._length);
			break;
		}
		case StageAnimationScriptDataBase.DATA_TYPE_SET_LASER_COLOR:
			target.SetSingleLaserColor(((StageAnimationScriptDataSetLaserColor)data)._color);
			break;
		case StageAnimationScriptDataBase.DATA_TYPE_SET_LASERMANAGER_PARAM:{
			StageAnimationScriptDataSetLaserManagerParam param = (StageAnimationScriptDataSetLaserManagerParam)data;
			// The laser-manager entry carries the same three values as the single-laser entry but
			// goes to SetMultiLaserParam.
			target.SetMultiLaserParam(param._start_width, param._end_width, param._length);
			break;
		}
		case StageAnimationScriptDataBase.DATA_TYPE_SET_LASERMANAGER_COLOR:
			target.SetMultiLaserColor(((StageAnimationScriptDataSetLaserManagerColor)data)._color);
			break;
		case StageAnimationScriptDataBase.DATA_TYPE_SET_LASERSLIDE:{
			StageAnimationScriptDataLaserSlide param = (StageAnimationScriptDataLaserSlide)data;
			target.LaserSlide(param._slide_time, param._loop);
			break;
		}
		case StageAnimationScriptDataBase.DATA_TYPE_SET_LASERSPREAD:
			target.LaserSpread(((StageAnimationScriptDataLaserSpread)data)._spread_time);
			break;
		case StageAnimationScriptDataBase.DATA_TYPE_REMOVE_LASER_CONTROL:
			target.RemoveLaserControl();
			break;
		case StageAnimationScriptDataBase.DATA_TYPE_SET_LASERCONVERGENCE:
			target.LaserConvergence(((StageAnimationScriptDataLaserConvergence)data)._convergence_time);
			break;
		}
	}
}
