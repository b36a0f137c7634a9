/*
 * Base for stage managers. SetParameter stores the id and resource manager. LoadStage or
 * LoadStageLocal then starts a stage load through the resource manager's multi-asset loader. On
 * completion, the IdolStage component is taken from the loaded GameObject before the stored
 * callback is called once. Most public methods forward straight to _stage, so they need the load
 * to have completed and Remove not to have run.
 */
using UnityEngine;

public class StageManagerBase : MonoBehaviour {

	protected int _id;

	protected IdolStage _stage;
	protected ResourceManager _resource_manager;
	private Callback _load_complete;

	private AssetBundleData _stage_assetbundle;

	private int _stage_load_id;

	public StageManagerBase() {

	}

	/// <summary>
	/// Must run before LoadStage or LoadStageLocal, which both read _resource_manager.
	/// </summary>
	protected void SetParameter(int id, ResourceManager resource_manager) {
		this._id = id;
		this._resource_manager = resource_manager;
	}

	/// <summary>
	/// Loads by file path instead of URL and asset name, but shares OnLoadComplete, _load_complete
	/// and _stage_load_id with LoadStage, so starting a second load before the first completes
	/// replaces the stored id and callback.
	/// </summary>
	protected void LoadStageLocal(string filepass, Callback callback) {
		this._load_complete = callback;
		this._stage_load_id = _resource_manager.GetMultiAssetLoader().LoadAssetLocal(filepass, OnLoadComplete);

	}

	protected void LoadStage(string url,string asset_name, Callback callback) {
		this._load_complete = callback;
		this._stage_load_id = this._resource_manager.GetMultiAssetLoader().LoadAsset(url, asset_name, OnLoadComplete);
	}

	/// <summary>
	/// The stage's own Remove runs before its GameObject is destroyed; StageManager frees its
	/// camera and sky before calling this.
	/// </summary>
	public virtual void Remove() {

		if(this._stage != null) {
			this._stage.Remove();
			DestroyObject(this._stage.gameObject);
			this._stage = null;
		}
		this._resource_manager = null;
		this._load_complete = null;
		this._stage_assetbundle = null;
	}

	public void InitTextureFrameAnimation(TextureStore texture_store, MaterialStore material_store) {
		this._stage.InitTextureFrameAnimation(texture_store, material_store);
	}

	public void PlayAnimation(StageAnimationScriptReader animation_data) {
		this._stage.Play(animation_data);
	}

	public void StopAnimation() {
 		this._stage.Stop();
 	}

	public int GetID() {
		return this._id;
	}

	public string[] GetTextureNameList() {
		return _stage.GetTextureNameList();
	}

	public string[] GetMaterialNameList() {
		return _stage.GetMaterialNameList();
	}

	public void SetStageParent(Transform parent) {
		this._stage.transform.SetParent(parent);
	}

	public void SetCameraAnimation(RuntimeAnimatorController camera_animation) {
		this._stage.SetMainCameraAnimation(camera_animation);
	}

	public void LoadAnimationObject(GameObjectStore gameobject_store, StageAnimationScriptReader stage_animation_reader) {
		this._stage.LoadAnimationObject(gameobject_store, stage_animation_reader);
	}

	public void SetMainCharacter(GameObject character) {
		this._stage.SetMainCharacter(character);
	}

	public void ChangeStageVisible(bool state) {
		this._stage.SetVisible(state);
	}

	public void SetMaterialStore(MaterialStore material_store) {
		this._stage.SetMaterialStore(material_store);
	}

	public void SetScreenMovieManager(ScreenMovieManager screen_movie_manager) {
		this._stage.SetScreenMovieManager(screen_movie_manager);
	}

	private void OnLoadComplete() {
		// Uses the id saved when the load started to fetch the loaded GameObject.
		this._stage = ((GameObject)_resource_manager.GetMultiAssetLoader().GetAsset(_stage_load_id, true)).GetComponent<IdolStage>();

		// Cleared after the call, so one completion triggers the callback only once.
		if(this._load_complete != null) {
			this._load_complete();
			this._load_complete = null;
		}
	}
}
