/*
 * Plays a variant of the coordinate battle movie with six dancers placed at the start, a per-round
 * animation index that shifts with the order, and a different start layout for battle modes 1 and
 * 2. Load and Initialize follow the same sequence as the other manager: the character manager's
 * single load callback fires the caller's callback, and Initialize then supplies the dance
 * animation data and the common character motion. The caller drives each phase through public
 * methods, including PlayBattleMotion, PlayCameraAnimation and ChangeResultAction, and this class
 * never calls PhaseChangeManager.Play. _personality is indexed as [team, member], and
 * _battle_result[FINAL_RESULT_INDEX] names the final winning team.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// コーディネートバトルムービー再生マネージャ2（ダンスシーンの変更対応）.
/// </summary>
public class BattleCoordinateManager2 {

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
    private BattleMovieEffectDataManager2 _battle_movie_effect_data_manager;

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
    /// バトルモード
    /// </summary>
    private int _battleMode;

    /// <summary>
    /// スポットライトカラー.
    /// </summary>
    public readonly Color SPOT_LIGHT_COLOR = new Color(1.0f, 1.0f, 1.0f, 1.0f);

    /// <summary>
    /// Initializes a new instance of the <see cref="BattleCoordinateManager2"/> class.
    /// </summary>
    public BattleCoordinateManager2(){}

    /// <summary>
    /// リソースロード
    /// </summary>
    public void Load(ObjectManager3D object_manager, ResourceManager resource_manager, CharacterProfile[] my_team_profiles, CharacterProfile[] opponent_profiles, FashionCoordinate[] my_team_coordinates, FashionCoordinate[] opponent_coordinates, int[] my_team_charm_results, int[] opponent_charm_results, Vector3[] start_position_list, int win_lose, int[,] personality, int battleMode, Callback callback) {

        _object_manager = object_manager;
        _resource_manager = resource_manager;
        _on_load_callback = callback;
        // Only the character manager reports back, so one decrement of this count fires
        // _on_load_callback.
        _resource_load_count = 1;
        _win_lose = win_lose;
        _personality = personality;
        // Only PlayBattleStartAnimation reads _battleMode, where values 1 and 2 change the start
        // layout.
        _battleMode = battleMode;

        _character_manager = new BattleMovieCharacterManagerCoordinate();
        _character_manager.Initialize(_object_manager, _resource_manager, my_team_profiles, opponent_profiles, my_team_coordinates, opponent_coordinates, my_team_charm_results, opponent_charm_results, start_position_list, new Callback(OnResourceLoadCount));
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Initialize(int[] battle_result, BattleMovieEffectDataManager2 battle_movie_effect_data, MaterialStore material_store) {

        _battle_result = battle_result;
        _battle_movie_effect_data_manager = battle_movie_effect_data;

        // Groups are concatenated start, main, win, lose; the AddRange order fixes where each
        // group lands in the array passed to SetCharacterAnimation.
        List<DanceAnimationData> animation_data_list = new List<DanceAnimationData> ();
        animation_data_list.AddRange (battle_movie_effect_data.GetCharacterAnimationDataStart ());
        animation_data_list.AddRange (battle_movie_effect_data.GetCharacterAnimationDataMain ());
        animation_data_list.AddRange (battle_movie_effect_data.GetCharacterAnimationDataWin ());
        animation_data_list.AddRange (battle_movie_effect_data.GetCharacterAnimationDataLose ());
        _character_manager.SetCharacterAnimation (animation_data_list.ToArray (), material_store);

        // The motion comes from GetCommonCharacterMotion, the same source ChangeResultAction and
        // PlayResultAnimation use for the animator controller.
        _character_manager.SetCharacterMotion(battle_movie_effect_data.GetCommonCharacterMotion());

        // The ChangeResultAction entry is registered, but nothing in this class starts this
        // manager; Update only ticks it.
        _phase_change_manager = new PhaseChangeManager ();
        _phase_change_manager.Initialize ();

        SetPhaseChangeManager();
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void Update () {

        // The null check tolerates calls before Initialize and after Remove.
        if (_phase_change_manager != null) {
            _phase_change_manager.Update();
        }
    }

    /// <summary>
    /// 削除
    /// </summary>
    public void Remove () {

        // Fields are nulled after release, so a repeated Remove skips both blocks.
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

        _character_manager.SetVisibleStartCharacter2 ();

        // コンテニュープレイの立ち幅調整.
        int maxNum = 6;
        // Slots 0 to 2 are team 0 at x -0.5 turned -40 degrees on y, and slots 3 to 5 are team 1
        // at x 0.5 turned 40 degrees; each team is spread along z at -7.8, -5.4 and -2.8.
        Vector3[] startPositionTable = new Vector3[] {
            new Vector3(-0.5f, 0, -7.8f), new Vector3(-0.5f, 0, -5.4f), new Vector3(-0.5f, 0, -2.8f),
            new Vector3( 0.5f, 0, -7.8f), new Vector3( 0.5f, 0, -5.4f), new Vector3( 0.5f, 0, -2.8f)
        };
        Vector3[] startRotationTable = new Vector3[] {
            new Vector3(0, -40, 0), new Vector3(0, -40, 0), new Vector3(0, -40, 0),
            new Vector3(0,  40, 0), new Vector3(0,  40, 0), new Vector3(0,  40, 0)
        };
        //コンテニュー立ち幅調整.
        if( _battleMode == 1 || _battleMode == 2 ){
            // In battle modes 1 and 2, team 1's slots 3 and 4 are placed at y -100 and slot 5
            // moves to z -5.4, the middle of the three depths.
            startPositionTable[3].y = -100;
            startPositionTable[4].y = -100;
            startPositionTable[5] = new Vector3( 0.5f, 0, -5.4f );
        }

        int[] charactorMotion = new int[]{ 58, 59 };

        List<int[]> motionids = new List<int[]>();
        // Each team gets one base motion array, looked up with 58 for team 0 and 59 for team 1
        // from that team's member 0 personality.
        motionids.Add(MotionSelectScript.getMotionData(58, _personality[0,0], 0));
        motionids.Add(MotionSelectScript.getMotionData(59, _personality[1,0], 0));

        for (int i = 0; i < maxNum; ++i) {
            // i maps to team i / 3 and member i % 3; for example, i = 4 gives team 1, member 1,
            // and i = 2 gives team 0, member 2.
            int chracter_number = i / 3;
            int dancer_number = i % 3;
            if(i == 0)
                dancer_number = 0;

            int[] nextMotionId = MotionSelectScript.getMotionData(58, _personality[chracter_number,dancer_number], 0);

            int[] motionid = motionids[chracter_number];
            // Element 1 of the team's array in motionids is overwritten in place with the current
            // member's value from a 58 lookup. Each PlayMotion call therefore gets the team's
            // element 0 together with that member's element 1, and the same array object is reused
            // across a team's three iterations.
            motionid[1] = nextMotionId[1]; 
            // Position and rotation use the flat slot index i, while PlayMotion takes the member
            // first and the team second.
            _character_manager.SetCharacterPosition(i, startPositionTable[i]);
            _character_manager.SetCharacterRotation(i, startRotationTable[i]);
            _character_manager.PlayMotion(dancer_number, chracter_number, motionid);
        }

        // ステージ
        _battle_movie_effect_data_manager.PlayCameraAnimation (1);
    }

    /// <summary>
    /// バトルのアニメーションを再生
    /// </summary>
    /// <param name="order_number">番号</param>
    public void PlayBattleAnimation(int order_number) {
        _playing_order_number = order_number;

        int maxNum = 6;
        // Every slot's rotation is set to zero, replacing the 40-degree y turns applied by
        // PlayBattleStartAnimation.
        Vector3[] rotationTable = new Vector3[] {
            new Vector3(0f, 0.0f, 0), new Vector3(0f, 0.0f, 0), new Vector3(0f, 0.0f, 0),
            new Vector3(0, 0.0f, 0), new Vector3(0, 0.0f, 0), new Vector3(0, 0.0f, 0)
        };
        for (int i = 0; i < maxNum; i++) {
            _character_manager.SetCharacterRotation (i, rotationTable[i]);
        }

        _character_manager.SetVisibleBattleCharacter (_playing_order_number);
        _character_manager.SetBattleCharacterPosition (order_number, _battle_movie_effect_data_manager.GetBasePosition ());

        for (int i = 0; i < 2; ++i) {
            // The animation index advances by two per round: order 0 plays 3 and 4, order 1 plays
            // 5 and 6, and order 2 plays 7 and 8, for teams 0 and 1.
            _character_manager.PlayAnimation (order_number, i, 3 + i + (order_number*2));
            _character_manager.SetCharacterLight (_playing_order_number, i, false, SPOT_LIGHT_COLOR);
        }

        _battle_movie_effect_data_manager.SetSpotLightActive (0, false);
        // Orders 0, 1 and 2 play camera animations 2, 3 and 4.
        _battle_movie_effect_data_manager.PlayCameraAnimation (order_number + 2);
    }

    /// <summary>
    /// バトルのモーションを再生
    /// </summary>
    /// <param name="order_number">番号</param>
    public void PlayBattleMotion(int order_number) {

        // The member at order_number in each team gets a motion looked up with 57 and its own
        // [team, member] personality.
        for (int i = 0; i < 2; ++i) {
            int[] motionData = MotionSelectScript.getMotionData(57, _personality[i,order_number], 0);
            _character_manager.PlayMotion (order_number, i, motionData);
        }
    }

    /// <summary>
    /// カメラのアニメーションを再生
    /// </summary>
    /// <param name="type">タイプ</param>
    public void PlayCameraAnimation(int type) {
        // PlayResultAnimation in this class starts no camera animation, leaving any result camera
        // to calls of this method.
        _battle_movie_effect_data_manager.PlayCameraAnimation (type);
    }

    /// <summary>
    /// 結果のアニメーションを再生
    /// </summary>
    public void PlayResultAnimation() {

        _battle_movie_effect_data_manager.SetSpotLightActive (0, false);
        // The result uses only the final winning team for visibility, placement and animation.
        _character_manager.SetVisibleResultCharacter (_battle_result [FINAL_RESULT_INDEX]);

        int maxNum = 6;
        Vector3[] rotationTable = new Vector3[] {
            new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0),
            new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0)
        };
        // Rotations are reset to zero again before the result characters are placed.
        for (int i = 0; i < maxNum; i++) {
            _character_manager.SetCharacterRotation (i, rotationTable[i]);
        }

        // The order [1], [2], [0] puts member 0 at final position 1, member 1 at 2 and member 2 at
        // 0.
        List<Vector3> position_list = new List<Vector3> ();
        position_list.Add(_battle_movie_effect_data_manager.GetFinalPosition()[1]);
        position_list.Add(_battle_movie_effect_data_manager.GetFinalPosition()[2]);
        position_list.Add(_battle_movie_effect_data_manager.GetFinalPosition()[0]);

        _character_manager.SetResultCharacterPosition (_battle_result [FINAL_RESULT_INDEX], position_list.ToArray ());
        _character_manager.SetAnimatorController (_battle_movie_effect_data_manager.GetCommonCharacterMotion (), _battle_movie_effect_data_manager.GetCommonFaceMotion ());

        // _win_lose 1 gives 25 to members 0 and 1 and 24 to member 2; 0 gives 23 to all three; any
        // other value plays nothing but still switches the lights off.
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
    }

    /// <summary>
    /// リソースロード後処理
    /// </summary>
    private void OnResourceLoadCount () {

        // Clearing the callback after its first call keeps later decrements from firing it again.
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
        // The entry is registered with the value 6.0f and runs only if the phase change manager is
        // started, which this class never does.
        _phase_change_manager.AddFunction (6.0f, new Callback (ChangeResultAction));
    }

    /// <summary>
    /// 勝敗判定に対応したアニメーションへと変更
    /// </summary>
    public void ChangeResultAction() {

        int lose_count = 0;

        // This reads _playing_order_number from the last PlayBattleAnimation call, so it must come
        // after that call to act on the intended round; the spotlight index is that round's
        // winning team.
        _battle_movie_effect_data_manager.SetSpotLightActive (_battle_result[_playing_order_number], true);
        _character_manager.SetAnimatorController (_battle_movie_effect_data_manager.GetCommonCharacterMotion (), _battle_movie_effect_data_manager.GetCommonFaceMotion ());

        for (int i = 0; i < 2; ++i) {
            if (_battle_result [_playing_order_number] == i) {
                // The round's winning team plays 34 and gets its character light on; the other
                // team plays 35.
                _character_manager.PlayAnimationCombination(_playing_order_number, i, 34, _personality[i, _playing_order_number]);
                _character_manager.SetCharacterLight (_playing_order_number, i, true, SPOT_LIGHT_COLOR);
            } else {
                _character_manager.PlayAnimationCombination(_playing_order_number, i, 35, _personality[i, _playing_order_number]);
                lose_count++;
            }

        }
    }
}
