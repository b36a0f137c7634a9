/*
 * Plays the coordinate battle movie for two teams of dancers. Load builds a character manager and
 * waits for its single load callback. Initialize then hands it the dance animation data and
 * registers one timed switch, and the caller invokes the Play methods phase by phase.
 * PlayBattleAnimation writes _playing_order_number and starts the phase change manager, and
 * ChangeResultAction later reads that order number. _battle_result holds the winning team index
 * for each round, with the final winner at FINAL_RESULT_INDEX, and _personality is indexed as
 * [team, member].
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// コーディネートバトルムービー再生マネージャ.
/// </summary>
public class BattleCoordinateManager {

	/// <summary>
	/// 最終結果のインデックス
	/// </summary>
	public const int FINAL_RESULT_INDEX = 3;

	/// <summary>
	/// オブジェクトマネージャ
	/// </summary>
	private ObjectManager3D _object_manager;

	/// <summary>
	/// リソースマネージャ
	/// </summary>
	private ResourceManager _resource_manager;
	
	/// <summary>
	/// キャラクターマネージャ
	/// </summary>
	private BattleMovieCharacterManagerCoordinate _character_manager;
	
	/// <summary>
	/// 切り替え処理マネージャ
	/// </summary>
	private PhaseChangeManager _phase_change_manager;

	/// <summary>
	/// バトルムービーデータマネージャ
	/// </summary>
	private BattleMovieEffectDataManager _battle_movie_effect_data_manager;

	/// <summary>
	/// 再生順番
	/// </summary>
	private int _playing_order_number;
	
	/// <summary>
	/// バトル結果
	/// </summary>
	private int[] _battle_result;

	/// <summary>
	/// リソースロードカウント
	/// </summary>
	private int _resource_load_count;
	
	/// <summary>
	/// コールバック
	/// </summary>
	private Callback _on_load_callback;

	/// <summary>
	/// 勝敗
	/// </summary>
	private int _win_lose;

	/// <summary>
	/// 性格
	/// </summary>
	private int[,] _personality;

	/// <summary>
	/// スポットライトカラー.
	/// </summary>
	public readonly Color SPOT_LIGHT_COLOR = new Color(1.0f, 1.0f, 1.0f, 1.0f);

	/// <summary>
	/// Initializes a new instance of the <see cref="BattleCoordinateManager"/> class.
	/// </summary>
	public BattleCoordinateManager(){}
	
	/// <summary>
	/// リソースロード
	/// </summary>
	public void Load(ObjectManager3D object_manager, ResourceManager resource_manager, CharacterProfile[] my_team_profiles, CharacterProfile[] opponent_profiles, FashionCoordinate[] my_team_coordinates, FashionCoordinate[] opponent_coordinates, int[] my_team_charm_results, int[] opponent_charm_results, Vector3[] start_position_list, int win_lose, int[,] personality, Callback callback) {

		_object_manager = object_manager;
		_resource_manager = resource_manager;
		_on_load_callback = callback;
		// Only the character manager reports back, so a count of one makes its first
		// OnResourceLoadCount call fire _on_load_callback.
		_resource_load_count = 1;
		_win_lose = win_lose;
		_personality = personality;

		_character_manager = new BattleMovieCharacterManagerCoordinate();
		// Initialize and the Play methods use _character_manager without a null check, so they
		// must follow the load callback started here.
		_character_manager.Initialize(_object_manager, _resource_manager, my_team_profiles, opponent_profiles, my_team_coordinates, opponent_coordinates, my_team_charm_results, opponent_charm_results, start_position_list, new Callback(OnResourceLoadCount));
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Initialize(int[] battle_result, BattleMovieEffectDataManager battle_movie_effect_data, MaterialStore material_store) {

		_battle_result = battle_result;
		_battle_movie_effect_data_manager = battle_movie_effect_data;

		// The groups are concatenated in the fixed order start, main, win, lose, so reordering
		// these AddRange calls changes where each group sits in the array SetCharacterAnimation
		// receives.
		List<DanceAnimationData> animation_data_list = new List<DanceAnimationData> ();
		animation_data_list.AddRange (battle_movie_effect_data.GetCharacterAnimationDataStart ());
		animation_data_list.AddRange (battle_movie_effect_data.GetCharacterAnimationDataMain ());
		animation_data_list.AddRange (battle_movie_effect_data.GetCharacterAnimationDataWin ());
		animation_data_list.AddRange (battle_movie_effect_data.GetCharacterAnimationDataLose ());
		_character_manager.SetCharacterAnimation (animation_data_list.ToArray (), material_store);
		
		_character_manager.SetCharacterMotion(battle_movie_effect_data.GetCharacterMotion());

		// A fresh phase change manager is created on each Initialize but not started here;
		// PlayBattleAnimation is the only caller of Play.
		_phase_change_manager = new PhaseChangeManager ();
		_phase_change_manager.Initialize ();

		SetPhaseChangeManager();
	}

	/// <summary>
	/// 更新
	/// </summary>
	public void Update () {

		// The null check lets Update run before Initialize and after Remove without touching a
		// missing manager.
		if (_phase_change_manager != null) {
			_phase_change_manager.Update();
		}
	}

	/// <summary>
	/// 削除
	/// </summary>
	public void Remove () {
		
		// Each manager is released and its field nulled, so a second Remove call skips both
		// blocks.
		if (_phase_change_manager != null) {
			_phase_change_manager.Remove();
			_phase_change_manager = null;
		}

		if (_character_manager != null) {
			_character_manager.Remove();
			_character_manager = null;
		}

		_battle_movie_effect_data_manager = null;
		_object_manager = null;
		_resource_manager = null;
	}

	/// <summary>
	/// バトル開始のアニメーションを再生
	/// </summary>
	public void PlayBattleStartAnimation() {

		_character_manager.SetVisibleStartCharacter ();
		_character_manager.SetAnimatorController (_battle_movie_effect_data_manager.GetCharacterMotion(), _battle_movie_effect_data_manager.GetDanceFaceMotion());

		// i is the team index; both teams use order 0 here, with third arguments 0 and 1.
		for (int i = 0; i < 2; ++i) {
			_character_manager.PlayAnimation (0, i, 0 + i);
		}

		// ステージ
		_battle_movie_effect_data_manager.PlayCameraAnimation (1);
	}

	/// <summary>
	/// バトルのアニメーションを再生
	/// </summary>
	/// <param name="order_number">番号</param>
	public void PlayBattleAnimation(int order_number) {
		
		// Stored for ChangeResultAction, which reads it later to pick this round's result and
		// personality column.
		_playing_order_number = order_number;
		_character_manager.SetAnimatorController (_battle_movie_effect_data_manager.GetCharacterMotion (), _battle_movie_effect_data_manager.GetDanceFaceMotion ());
		_character_manager.SetVisibleBattleCharacter (_playing_order_number);
		_character_manager.SetBattleCharacterPosition (order_number, _battle_movie_effect_data_manager.GetBasePosition ());

		// Team 0 always gets 3 and team 1 gets 4, whatever the order; both lights start off until
		// ChangeResultAction turns on the winner's.
		for (int i = 0; i < 2; ++i) {
			_character_manager.PlayAnimation (order_number, i, 3 + i);
			_character_manager.SetCharacterLight (_playing_order_number, i, false, SPOT_LIGHT_COLOR);
		}

		_battle_movie_effect_data_manager.SetSpotLightActive (0, false);
		// Orders 0, 1 and 2 play camera animations 2, 3 and 4, between 1 for the start and 5 for
		// the result.
		_battle_movie_effect_data_manager.PlayCameraAnimation (order_number + 2);

		// Starting the phase change manager here is what lets the ChangeResultAction entry from
		// SetPhaseChangeManager run.
		_phase_change_manager.Play ();
	}
	
	/// <summary>
	/// 結果のアニメーションを再生
	/// </summary>
	public void PlayResultAnimation() {
		
		_battle_movie_effect_data_manager.SetSpotLightActive (0, false);
		// The result uses only the final winning team, _battle_result[FINAL_RESULT_INDEX], for
		// visibility, placement and animation.
		_character_manager.SetVisibleResultCharacter (_battle_result [FINAL_RESULT_INDEX]);

		// Final positions are reordered as [1], [2], [0], so member 0 stands at final position 1,
		// member 1 at 2 and member 2 at 0.
		List<Vector3> position_list = new List<Vector3> ();
		position_list.Add(_battle_movie_effect_data_manager.GetFinalPosition()[1]);
		position_list.Add(_battle_movie_effect_data_manager.GetFinalPosition()[2]);
		position_list.Add(_battle_movie_effect_data_manager.GetFinalPosition()[0]);
		
		_character_manager.SetResultCharacterPosition (_battle_result [FINAL_RESULT_INDEX], position_list.ToArray ());
		_character_manager.SetAnimatorController (_battle_movie_effect_data_manager.GetCommonCharacterMotion (), _battle_movie_effect_data_manager.GetCommonFaceMotion ());

		// For _win_lose 1, members 0 and 1 play 25 and member 2 plays 24; for 0, all three play
		// 23; any other value plays no combination, but the lights are still set off.
		for (int i = 0; i < 3; ++i) {
			if (_win_lose == 1) {
				if (i == 2) {
					_character_manager.PlayAnimationCombination (i, _battle_result [FINAL_RESULT_INDEX], 24, _personality [_battle_result [FINAL_RESULT_INDEX], i]);
				} else {
					_character_manager.PlayAnimationCombination (i, _battle_result [FINAL_RESULT_INDEX], 25, _personality [_battle_result [FINAL_RESULT_INDEX], i]);
				}
			} else if (_win_lose == 0) {
				_character_manager.PlayAnimationCombination (i, _battle_result [FINAL_RESULT_INDEX], 23, _personality [_battle_result [FINAL_RESULT_INDEX], i]);
			}

			_character_manager.SetCharacterLight (i, _battle_result [FINAL_RESULT_INDEX], false, SPOT_LIGHT_COLOR);
		}

		_battle_movie_effect_data_manager.PlayCameraAnimation(5);
	}

	/// <summary>
	/// リソースロード後処理
	/// </summary>
	private void OnResourceLoadCount () {
		
		// The callback is cleared after its first call, so further decrements past zero do not
		// fire it again.
		_resource_load_count--;
		
		if (_resource_load_count <= 0) {
			if (_on_load_callback != null) {
				_on_load_callback();
				_on_load_callback = null;
			}
		}
	}

	/// <summary>
	/// 切り替え処理を設定
	/// </summary>
	private void SetPhaseChangeManager ()  {
		// ChangeResultAction is the only entry added, keyed by the value 6.0f.
		_phase_change_manager.AddFunction (6.0f, new Callback (ChangeResultAction));
	}
	
	/// <summary>
	/// 勝敗判定に対応したアニメーションへと変更
	/// </summary>
	private void ChangeResultAction() {

		int lose_count = 0;
		
		// The spotlight index is the team that won the current round; for example,
		// _battle_result[1] == 0 lights spotlight 0 during the second round.
		_battle_movie_effect_data_manager.SetSpotLightActive (_battle_result[_playing_order_number], true);
		_character_manager.SetAnimatorController (_battle_movie_effect_data_manager.GetCommonCharacterMotion (), _battle_movie_effect_data_manager.GetCommonFaceMotion ());

		// The winning team plays 21 with its character light on; the other team plays 22 and keeps
		// the light that PlayBattleAnimation switched off.
		for (int i = 0; i < 2; ++i) {
			if (_battle_result [_playing_order_number] == i) {
				_character_manager.PlayAnimationCombination(_playing_order_number, i, 21, _personality[i, _playing_order_number]);
				_character_manager.SetCharacterLight (_playing_order_number, i, true, SPOT_LIGHT_COLOR);
			} else {
				_character_manager.PlayAnimationCombination(_playing_order_number, i, 22, _personality[i, _playing_order_number]);
				lose_count++;
			}

		}
	}
}
