/*
 * Loads the charm stage for the character's series through StageManagerBase.LoadStage, choosing
 * the battle or the normal asset by battle_flag. It then initializes the stage and its
 * CharmEffectManagerBase with the character's rarity, brand and attribute. The stage is hidden
 * after loading, and the callback passed to Init runs at most once.
 */
using UnityEngine;

/// <summary>
/// チャーム演出用のステージ。キャラクターのシリーズ番号のチャームステージを読み込み、
/// レアリティ・ブランド・属性に合う演出オブジェクトを組み立てる。読み込み後は非表示で、ChangeStageVisible で表示する.
/// </summary>
public class CharmStageManager : StageManagerBase {

	private const int DIGIT_OF_CHARM_NUMBER = 3;

	private string MANAGER_BASE_NAME = "CharmStageManager_";
	private string STAGE_BASE_NAME = "CharmStage_";

	private CharacterStatus _character_status;
	private Callback _on_load_complete;

	public void Init(int id, CharacterStatus character_status, bool battle_flag, ResourceManager resource_manager, Callback callback) {
		SetParameter(id, resource_manager);
		_character_status = character_status;
		_on_load_complete = callback;

		// CharmTimeController と同じチャームのアセットバンドルから読む
		string number = ("" + character_status.Series).PadLeft(DIGIT_OF_CHARM_NUMBER, '0');
		string url = GlobalManager.ServerUrl("http://cdn.app.example/IdolIncident/AssetBundles/Android/3DCharacter/charm_ac/charm_" + number);
		// The series is padded to three digits, so series 12 with battle_flag set loads
		// CharmBattleStage_012 from charm_012.
		string asset_name = (battle_flag ? "CharmBattleStage_" : "CharmStage_") + number;

		LoadStage(url, asset_name, OnStageLoadComplete);
		name = MANAGER_BASE_NAME + _id;
	}

	public override void Remove() {
		// The status and callback are dropped before the base removal, so a load that finishes
		// later finds no callback.
		_character_status = null;
		_on_load_complete = null;
		base.Remove();
	}

	// ノーツ演出の設定(ステージに置かれたもの)
	public CharmNotesEffectDataBase GetCharmNotesEffectData() {
		// GetComponent returns null when the stage root has no such component.
		return _stage.GetComponent<CharmNotesEffectDataBase>();
	}

	// チャームの結果(1:成功 2:失敗)の演出を再生するようにする
	public void SetCharmResult(int result) {
		// Passes result to the stage's SetCategory.
		_stage.SetCategory(result);
	}

	private void OnStageLoadComplete() {
		_stage.name = STAGE_BASE_NAME + _id;
		_stage.Initialize();

		CharmEffectManagerBase effect_manager = _stage.GetComponent<CharmEffectManagerBase>();
		if(effect_manager != null) {
			// Runs only when the stage root carries an effect manager, and needs _character_status
			// from Init.
			effect_manager.Initialize(_character_status.Rarity, _character_status.Brand, _character_status.Attribute);
		}
		// Hidden before the callback runs, so the stage stays out of sight until the caller shows
		// it.
		_stage.SetVisible(false);

		if(_on_load_complete != null) {
			_on_load_complete();
			// Cleared after the call so the callback runs only once.
			_on_load_complete = null;
		}
	}
}
