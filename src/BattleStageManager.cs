/*
 * Loads a battle stage bundle chosen by stage number through StageManagerBase.LoadStage, then
 * initializes the stage and sets its sky dome texture from the attribute passed in. Init must be
 * called first, because it stores the attribute and the callback that OnStageLoadComplete uses.
 * The callback runs at most once, and Remove clears it so a later completion finds none.
 */
using UnityEngine;

/// <summary>
/// バトル用のステージ。ステージ番号のバトルステージを読み込み、スカイドームを属性の種類にする.
/// </summary>
public class BattleStageManager : StageManagerBase {

	private string MANAGER_BASE_NAME = "BattleStageManager_";
	private string STAGE_BASE_NAME = "BattleStage_";

	private int _stage_attribute;
	private Callback _on_load_complete;

	public void Init(int id, int stage_id, int stage_attribute, ResourceManager resource_manager, Callback callback) {
		SetParameter(id, resource_manager);
		_stage_attribute = stage_attribute;
		_on_load_complete = callback;

		// Zero-padded to three digits for both the URL and the asset name, so 7 gives 007; PadLeft
		// never shortens, so 1234 stays 1234.
		string formated_number = (("" + stage_id).PadLeft(3, '0'));
		string url = GlobalManager.ServerUrl("https://cdn.stage-assets.example/AssetBundles/Android/3DCharacter/stages/battle_stage_" + formated_number);
		string asset_name = STAGE_BASE_NAME + formated_number;

		LoadStage(url, asset_name, OnStageLoadComplete);
		// The manager object is renamed with the _id that SetParameter stored.
		name = MANAGER_BASE_NAME + _id;
	}

	public override void Remove() {
		_on_load_complete = null;
		base.Remove();
	}

	public void ChangeCameraEnable(bool state) {
		_stage.SetCameraEnable(state);
	}

	private void OnStageLoadComplete() {
		_stage.name = STAGE_BASE_NAME + _id;
		_stage.Initialize();

		SkyDome sky_dome = _stage.GetComponentInChildren<SkyDome>();
		if(sky_dome != null) {
			sky_dome.SetTexture(_stage_attribute);
		}

		// Cleared after the call so the callback runs only once.
		if(_on_load_complete != null) {
			_on_load_complete();
			_on_load_complete = null;
		}
	}
}
