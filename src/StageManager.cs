/*
 * Loads a stage and then its sky in two chained asynchronous steps. Init builds the stage URL and
 * asset name and hands them to the base LoadStage, whose completion calls onStageLoadComplete.
 * That method initializes the stage, builds the friend appeal camera from the stage's clone camera
 * and requests the sky asset numbered by the stage's _sky_number. onSkyLoadComplete applies the
 * skydome type and fires the caller's callback once. The camera methods forward to the stage or
 * the friend camera, and Remove frees the camera and sky before the base cleanup.
 */
using UnityEngine;

public class StageManager : StageManagerBase {

	// 演出単位のステージ管理
	
	private int _skydome_type;
	private int _stage_number;
	private GameObject _sky_dome;
	private FriendAppealCamera _friend_appeal_camera;
	private int _sky_load_id;

	private Callback _on_load_complete;

	public StageManager() {

	}

	private string MANAGER_BASE_NAME = "StageManager_";
	private string STAGE_BASE_NAME = "Stage_";
	public void Init(int stage_id, int stage_number, int skydome_type, ResourceManager resource_manager, Callback callback) {
		SetParameter(stage_id, resource_manager);
		this._skydome_type = skydome_type;
		this._stage_number = stage_number;
		this._on_load_complete = callback;


		// Pads to three digits, e.g. stage 7 gives "007" while 1234 stays "1234"; the same string
		// forms both the URL suffix and the asset name.
		string formated_number = (("" + stage_number).PadLeft(3, '0')); 

		string url = GlobalManager.ServerUrl("https://cdn.stage-assets.example/AssetBundles/Android/3DCharacter/stages/stage_") + formated_number;

		string asset_name = "Stage_" + formated_number;

		LoadStage(url, asset_name, onStageLoadComplete);
		// The GameObject is named from the stage id passed to SetParameter, not from stage_number.
		name = MANAGER_BASE_NAME + this._id;
		
	}

	public void SetFriendCameraAnimation(RuntimeAnimatorController animator_controller) {
		_friend_appeal_camera.SetCameraAnimation(animator_controller);
	}

	public void PlayCameraAnimation(int animation_status) {
		_stage.PlayMainCameraAnimation(animation_status);
	}

	public void ChangeCameraEnable(bool state) {
		_stage.SetCameraEnable(state);
	}

	public void ChangeFriendCameraEnable(bool state, int animation_state) {
		// The main stage camera gets the opposite flag, so enabling the friend camera disables the
		// main one and vice versa.
		_stage.SetCameraEnable(! state);
		_friend_appeal_camera.SetCamera(state, animation_state);
	}

	public void StopCameraChildAnimation() {
		_stage.StopCameraChildAnimation();
	}

	public override void Remove() {

		if(_friend_appeal_camera != null) {
			_friend_appeal_camera.Remove();
			_friend_appeal_camera = null;
		}
		
		if(_sky_dome != null) {
			DestroyObject(_sky_dome);
			_sky_dome = null;
		}

		this._on_load_complete = null;

		base.Remove();
	}

	public int GetStageNumber() {
		return _stage_number;
	}

	private void onStageLoadComplete() {

		this._stage.name = STAGE_BASE_NAME + this._id;

		this._stage.Initialize();

		
		// _friend_appeal_camera is only created here, so the friend camera methods need the stage
		// load to have finished first.
		_friend_appeal_camera = new FriendAppealCamera();
		_friend_appeal_camera.Initialize(_stage.GetCloneCamera());
		_friend_appeal_camera.SetCamera(false, 0);

		//スカイボックスの準備
		string formated_number = (("" + _stage._sky_number).PadLeft(3, '0')); 


		string url= GlobalManager.ServerUrl("https://cdn.stage-assets.example/AssetBundles/Android/3DCharacter/stages/sky_") + formated_number;

		string asset_name = "Sky_" + formated_number;
		// The returned id is kept so onSkyLoadComplete fetches this same asset from the loader.
		_sky_load_id = _resource_manager.GetMultiAssetLoader().LoadAsset(url, asset_name, onSkyLoadComplete);

	}

	private void onSkyLoadComplete() {
		this._sky_dome = (GameObject) this._resource_manager.GetMultiAssetLoader().GetAsset(_sky_load_id, true);
		this._sky_dome.GetComponent<SkyDome>().SetTexture(this._skydome_type);

		// Cleared after the call, so the callback runs at most once per Init.
		if(this._on_load_complete != null) {
			this._on_load_complete();
			this._on_load_complete = null;
		}

	}
}
