/*
 * Drives the full 3D stage show that plays behind the rhythm game, or hands the work to a 2D
 * lightweight stage instead. Initialize starts five asynchronous loads, and each one reports back
 * to a shared counter. When all five finish, a second round loads game objects and then materials
 * and textures, and InitializeComplete wires the stages, characters and animations together before
 * calling the caller's callback. After that, PlayAnimation or PlayCharmAnimation builds a
 * PhaseChangeManager schedule, which Update advances each frame and which fires the friend-appeal
 * and charm steps at fixed times.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameMovieManager : MonoBehaviour {

    /// <summary>
    /// Charm result codes stored in _charm_result. Only CHARM_SUCCESS is tested, so any other value
    /// takes the failure branches.
    /// </summary>
    public const int CHARM_SUCCESS = 1;
    public const int CHARM_FAILURE = 2;

    /// <summary>
    /// Result codes passed straight through to CharmNotesEffectManager by SetCharmNotesResult.
    /// </summary>
    public const int CHARM_NOTES_SUCCESS = 1;
    public const int CHARM_NOTES_FAILURE = 2;

    /// <summary>
    /// Each friend appeal fires one second before its scheduled start and ends seven seconds after
    /// that. With a start of 30.0 the camera turns on at 29.0 and off at 36.0.
    /// </summary>
    public const float FRIEND_APPEAL_LENGTH = 7.0f;
    public const float FRIEND_APPEAL_BEGIN_OFFSET = -1.0f;

    //マネージャ
    private ObjectManager3D _object_manager;
    /// <summary>
    /// Stays set after Remove, unlike _object_manager.
    /// </summary>
    private ResourceManager _resource_manager;

    //このマネージャがなくてもリズムゲームは動きます
    private GameMovieManagerLightWeight _movie_manager_light_weight;

    //ステージ、フレンド、キャラ
    private MovieCharacterManager _characters_manager;
    private StageManager _stage_manager;

    /// <summary>
    /// Decides how many friend-appeal windows SetPhaseChangeData schedules: none below 1, the first
    /// at 1, both at 2 or more.
    /// </summary>
    private int _friend_num = 2;

    //チャーム演出
    private CharmStageManager _charm_stage_manager;

    //スクリーン演出
    private ScreenMovieManager _screen_movie_manager;

    //自動演出関連のデータ
    private GameEffectTimeData _time_Data;
    /// <summary>
    /// Created on the first PlayAnimation or PlayCharmAnimation call, not during initialization, so
    /// Update skips it until then.
    /// </summary>
    private PhaseChangeManager _phase_change_manager;
    private MusicMovieDataManager _music_movie_data_manager;
    private CharmTimeController _charm_time_controller;

    //内部リソース
    private MaterialStore _material_store;
    private TextureStore _texture_store;
    private GameObjectStore _game_object_store;

    //チャーム演出に使うノーツたち
    private CharmNotesEffectManager _charm_notes_effect_manager;


    /// <summary>
    /// Fired once at the end of InitializeComplete and then cleared, so a second completion cannot
    /// start the game twice.
    /// </summary>
    private Callback _on_init_complete;
    /// <summary>
    /// Called at 15 seconds into charm mode by CharmMode_EndCharmTime, and only when charm mode
    /// built the schedule.
    /// </summary>
    private Callback _on_charm_mode_end;
    /// <summary>
    /// Reused for two load rounds: it counts down from 5 for the Initialize loads, then from 2 for
    /// the material and texture loads.
    /// </summary>
    private int _init_counter;
    /// <summary>
    /// Read by BeginCharmResult, CostumeChange and EndCostumeChangeTime when they fire, so
    /// SetCharmResult must be called before the 8-second result step to take effect.
    /// </summary>
    private int _charm_result;
    private bool _play_flag;

    private bool _sub1_play;
    private bool _sub2_play;

    private float _start_time;

    /// <summary>
    /// Stores the inputs and starts the five loads whose callbacks all point at OnInitializeCount.
    /// The stage objects are parented under this manager, so they belong to its transform.
    /// </summary>
    public void Initialize(
        ObjectManager3D object_manager,
        ResourceManager resource_manager,
        CharacterProfile main_profile,
        CharacterProfile sub_profile1,
        CharacterProfile sub_profile2,
        FashionCoordinate main_coordinate,
        FashionCoordinate sub_coordinate1,
        FashionCoordinate sub_coordinate2,
        CharacterStatus character_status,
        GameEffectTimeData time_data,
        int friend_num,
        int stage_id,
        int music_id,
        int graphic_quality,
        int sky_dome_id,
        Callback callback)
    {

        _object_manager = object_manager;
        _resource_manager = resource_manager;
        _on_init_complete = callback;
        _friend_num = friend_num;
        _time_Data = time_data;

        _material_store = new MaterialStore();
        _texture_store = new TextureStore();
        _game_object_store = new GameObjectStore();

        _charm_result = CHARM_SUCCESS;

        // Set before any load starts, so a callback that fires at once still counts against all
        // five loads and cannot start LoadGameObject early.
        _init_counter = 5;
        _stage_manager = _object_manager.InitStage(stage_id, sky_dome_id, OnInitializeCount);
        _stage_manager.transform.SetParent(transform);

        _charm_stage_manager = _object_manager.InitCharmStage(character_status, false, OnInitializeCount);
        _charm_stage_manager.transform.SetParent(transform);

        _music_movie_data_manager = new MusicMovieDataManager();
        _music_movie_data_manager.Initialize(_resource_manager, music_id, _friend_num, _time_Data, graphic_quality, OnInitializeCount);

        _charm_time_controller = new CharmTimeController();
        _charm_time_controller.Initialize(_resource_manager, character_status, graphic_quality, false, OnInitializeCount);

        _characters_manager = new MovieCharacterManager();
        _characters_manager.Initialize(
            _object_manager,
            _resource_manager,
            main_profile,
            sub_profile1,
            sub_profile2,
            main_coordinate,
            sub_coordinate1,
            sub_coordinate2,
            OnInitializeCount);
    }

    /// <summary>
    /// Replaces the 3D path with a 2D stage loaded from Resources. Once _movie_manager_light_weight
    /// is set, every public play and result method returns at once, and the callback goes to the 2D
    /// stage instead of InitializeComplete.
    /// </summary>
    public void InitializeLightWeightMode(
        ObjectManager3D object_manager,
        ResourceManager resource_manager,
        CharacterProfile main_profile,
        CharacterProfile sub_profile1,
        CharacterProfile sub_profile2,
        FashionCoordinate main_coordinate,
        FashionCoordinate sub_coordinate1,
        FashionCoordinate sub_coordinate2,
        int stage_id,
        Callback callback) {

        _movie_manager_light_weight = Instantiate((GameObject)Resources.Load("Prefabs/Stages/GameStage2D")).GetComponent<GameMovieManagerLightWeight>();
        _movie_manager_light_weight.Initialize(
            object_manager,
            resource_manager,
            new CharacterProfile[]{main_profile, sub_profile1, sub_profile2},
            new FashionCoordinate[]{main_coordinate, sub_coordinate1, sub_coordinate2},
            stage_id, callback);
    }


    /// <summary>
    /// Forwards the frame tick to the three helpers that need one. Each stays null until its setup
    /// step runs, so calls made before initialization or after Remove are skipped.
    /// </summary>
    void Update()
    {
        if (_phase_change_manager != null)
        {
            _phase_change_manager.Update();
        }

        if (_charm_notes_effect_manager != null)
        {
            _charm_notes_effect_manager.Update();
        }

        if (_screen_movie_manager != null)
        {
            _screen_movie_manager.Update();
        }
    }

    /// <summary>
    /// Tears down every helper that exists and nulls it, so a second call does nothing for those.
    /// Stage and charm stage objects go back through the object manager instead of having Remove
    /// called on them. The lightweight stage's GameObject is destroyed here because this class
    /// instantiated it.
    /// </summary>
    public void Remove()
    {
        if (_screen_movie_manager != null)
        {
            _screen_movie_manager.Remove();
            _screen_movie_manager = null;
        }

        if (_movie_manager_light_weight != null) {
            _movie_manager_light_weight.Remove();
            Destroy(_movie_manager_light_weight.gameObject);
            _movie_manager_light_weight = null;
        }

        if (_charm_notes_effect_manager != null)
        {
            _charm_notes_effect_manager.Remove();
            _charm_notes_effect_manager = null;
        }

        if (_characters_manager != null)
        {
            _characters_manager.Remove();
            _characters_manager = null;
        }

        if (_charm_stage_manager != null)
        {
            _object_manager.RemoveCharmStageManager(_charm_stage_manager);
            _charm_stage_manager = null;
        }

        if (_stage_manager != null)
        {
            _object_manager.RemoveStageManager(_stage_manager);
            _stage_manager = null;
        }

        if (_phase_change_manager != null)
        {
            _phase_change_manager.Remove();
            _phase_change_manager = null;
        }

        if (_charm_time_controller != null)
        {
            _charm_time_controller.Remove();
            _charm_time_controller = null;
        }

        if (_music_movie_data_manager != null)
        {
            _music_movie_data_manager.Remove();
            _music_movie_data_manager = null;
        }

        if (_game_object_store != null)
        {
            _game_object_store.RemoveAll();
            _game_object_store = null;
        }

        if (_texture_store != null)
        {
            _texture_store.RemoveAll();
            _texture_store = null;
        }

        if (_material_store != null)
        {
            _material_store.RemoveAll();
            _material_store = null;
        }

        _object_manager = null;
        _on_init_complete = null;
        _on_charm_mode_end = null;
        _time_Data = null;

    }

    /// <summary>
    /// Starts normal play. It requires InitializeComplete to have run, since it reads the music
    /// data and plays animation number 1, the main dance that SetCharacterAnimation registered
    /// second, on every character.
    /// </summary>
    public void PlayAnimation()
    {
        if (_movie_manager_light_weight != null) {
            return;
        }

        // Built only once. A later PlayCharmAnimation reuses this schedule rather than the
        // charm-only one.
        if (_phase_change_manager == null)
        {
            SetPhaseChangeData();
        }

        PlayObjectAnimation(1, _music_movie_data_manager.GetStageAnimationMain());
        _phase_change_manager.Play();
        _play_flag = true;

        _start_time = Time.time;

    }

    /// <summary>
    /// Hides both friends ahead of charm mode. It uses the character manager, so it needs
    /// initialization to have finished.
    /// </summary>
    public void PlayCharmWaitAnimation() {
        if (_movie_manager_light_weight != null) {
            return;
        }

        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.SUB1).SetVisible(false);
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.SUB2).SetVisible(false);
    }

    /// <summary>
    /// Runs charm mode on its own. It starts the charm effect right away instead of at a scheduled
    /// time, and the 8, 9 and 15 second steps count from this call. The callback is kept for the
    /// 15-second end step.
    /// </summary>
    public void PlayCharmAnimation(Callback charm_end_callback = null)
    {
        if (_movie_manager_light_weight != null) {
            return;
        }

        _on_charm_mode_end = charm_end_callback;

        // If PlayAnimation already created a schedule, that one is reused, and its times, not the
        // charm-only ones, decide when the result and end steps fire.
        if (_phase_change_manager == null)
        {
            SetCharmPhaseChangeData();
        }

        _play_flag = true;
        _start_time = Time.time;

        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER).SetVisible(true);
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER_FOR_CHARM).SetVisible(false);

        _charm_stage_manager.StopAnimation();
        _phase_change_manager.Play();

        BeginCharmEffect();

    }

    /// <summary>
    /// Records the result for the timed charm steps and forwards it to the charm stage, which
    /// InitializeComplete first set to CHARM_SUCCESS.
    /// </summary>
    public void SetCharmResult(int result) {
        if (_movie_manager_light_weight != null) {
            return;
        }

        _charm_result = result;
        _charm_stage_manager.SetCharmResult(result);
    }

    /// <summary>
    /// The notes effect manager is created in InitializeComplete, so this needs initialization to
    /// have completed.
    /// </summary>
    public void SetCharmNotesResult(int result) {
        if (_movie_manager_light_weight != null) {
            return;
        }

        _charm_notes_effect_manager.SetCharmNotesResult(result);
    }

    /// <summary>
    /// Callback shared by the five loads in Initialize. The fifth decrement moves on to loading
    /// game objects.
    /// </summary>
    private void OnInitializeCount()
    {
        _init_counter--;

        if (_init_counter <= 0)
        {
            LoadGameObject();
        }

    }

    /// <summary>
    /// Gathers prefab and movie asset names from the wait and main stage animations and the charm
    /// background animation. Loading is skipped when none are listed, but the next step still runs,
    /// so the chain never stalls on an empty list.
    /// </summary>
    private void LoadGameObject()
    {
        List<string> assets = new List<string>();
        assets.AddRange(_music_movie_data_manager.GetStageAnimationWait().AssetNameList);
        assets.AddRange(_music_movie_data_manager.GetStageAnimationMain().AssetNameList);
        assets.AddRange(_charm_time_controller.GetCharmBGAnimation().AssetNameList);

        assets.AddRange(_music_movie_data_manager.GetStageAnimationWait().MovieNameList);
        assets.AddRange(_music_movie_data_manager.GetStageAnimationMain().MovieNameList);
        assets.AddRange(_charm_time_controller.GetCharmBGAnimation().MovieNameList);

        if (assets.Count > 0)
        {
            _game_object_store.Load(_resource_manager, assets.ToArray(), LoadUseMaterialAndTexture);
        }
        else
        {
            LoadUseMaterialAndTexture();
        }
    }

    /// <summary>
    /// Second load round. It registers the loaded movie objects with a new ScreenMovieManager, then
    /// starts one material load and one texture load, and both report to
    /// OnMaterialAndTextureLoadCount.
    /// </summary>
    private void LoadUseMaterialAndTexture()
    {
        // Set before either load starts. A list that turns out empty calls the counter directly,
        // so two calls always arrive, whether they come from loads or from the empty-list paths.
        _init_counter = 2;

        _screen_movie_manager = new ScreenMovieManager();
        _screen_movie_manager.Initialize();

        GameObject game_object;
        List<string> movie_asset_list = new List<string>();
        movie_asset_list.AddRange(_music_movie_data_manager.GetStageAnimationWait().MovieNameList);
        movie_asset_list.AddRange(_music_movie_data_manager.GetStageAnimationMain().MovieNameList);
        movie_asset_list.AddRange(_charm_time_controller.GetCharmBGAnimation().MovieNameList);

        // Names with no loaded object, or from the empty-list path, are skipped silently.
        for (int i = 0; i < movie_asset_list.Count; i++)
        {
            game_object = _game_object_store.GetObject(movie_asset_list[i]);
            if (game_object != null)
            {
                _screen_movie_manager.AddMovie(game_object.GetComponent<TextureFrameAnimation>(), movie_asset_list[i]);
            }
        }


        // Materials for every dance set, from wait, main and charm for the main character and both
        // friends, plus the stage, charm stage and screen materials. Everything ends up in the
        // shared _material_store.
        List<string> list = new List<string>();
        list.AddRange(_music_movie_data_manager.GetDanceAnimationWait()._material_name_list);
        list.AddRange(_music_movie_data_manager.GetDanceAnimationWaitForSub(1)._material_name_list);
        list.AddRange(_music_movie_data_manager.GetDanceAnimationWaitForSub(2)._material_name_list);

        list.AddRange(_music_movie_data_manager.GetDanceAnimationMain()._material_name_list);
        list.AddRange(_music_movie_data_manager.GetDanceAnimationMainForSub(1)._material_name_list);
        list.AddRange(_music_movie_data_manager.GetDanceAnimationMainForSub(2)._material_name_list);

        list.AddRange(_charm_time_controller.GetMainDanceAnimation()._material_name_list);
        list.AddRange(_charm_time_controller.GetSuccessDanceAnimation()._material_name_list);
        list.AddRange(_charm_time_controller.GetFailedDanceAnimation()._material_name_list);

        list.AddRange(_music_movie_data_manager.GetStageAnimationWait().MaterialNameList);
        list.AddRange(_music_movie_data_manager.GetStageAnimationMain().MaterialNameList);
        list.AddRange(_charm_time_controller.GetCharmBGAnimation().MaterialNameList);

        list.AddRange(_stage_manager.GetMaterialNameList());
        list.AddRange(_charm_stage_manager.GetMaterialNameList());
        list.AddRange(_screen_movie_manager.GetMaterialName());

        if (list.Count > 0)
        {
            _material_store.Load(_resource_manager, list.ToArray(), OnMaterialAndTextureLoadCount);
        }
        else
        {
            OnMaterialAndTextureLoadCount();
        }

        // Textures come only from the stage, charm stage and screen movie, not from the dance
        // data.
        list = new List<string>();
        list.AddRange(_stage_manager.GetTextureNameList());
        list.AddRange(_charm_stage_manager.GetTextureNameList());
        list.AddRange(_screen_movie_manager.GetTextureName());

        if (list.Count > 0)
        {
            _texture_store.Load(_resource_manager, list.ToArray(), OnMaterialAndTextureLoadCount);
        }
        else
        {
            OnMaterialAndTextureLoadCount();
        }

    }

    /// <summary>
    /// Second-round counter. The material load and the texture load each decrement it once, and
    /// reaching zero finishes initialization.
    /// </summary>
    private void OnMaterialAndTextureLoadCount()
    {
        _init_counter--;

        if (_init_counter <= 0)
        {
            InitializeComplete();
        }
    }

    /// <summary>
    /// Connects the loaded stores to the stages and screen. It then builds the charm notes effect,
    /// sets camera and dance data, shows only MAIN_CHARACTER, SUB1 and SUB2, and starts the wait
    /// animation, number 0, before calling the caller's callback.
    /// </summary>
    private void InitializeComplete()
    {
        _screen_movie_manager.SetTextureAndMaterial(_texture_store, _material_store);

        _charm_notes_effect_manager = new CharmNotesEffectManager();
        _charm_notes_effect_manager.Initialize();

        CharmNotesEffectDataBase charm_notes_effect_data = _charm_stage_manager.GetCharmNotesEffectData();
        if (charm_notes_effect_data != null)
        {
            _charm_notes_effect_manager.CreateCharmNotesEffect(charm_notes_effect_data, _characters_manager.GetMainCharacterWithEffectCharacter());
        }
        _characters_manager.SetParent(this.transform);

        _stage_manager.SetCameraAnimation(_music_movie_data_manager.GetCameraAnimation());
        _stage_manager.SetFriendCameraAnimation(_music_movie_data_manager.GetCameraAnimation());
        _charm_stage_manager.SetCameraAnimation(_charm_time_controller.GetCharmCameraAnimation());

        _stage_manager.LoadAnimationObject(_game_object_store, _music_movie_data_manager.GetStageAnimationWait());
        _stage_manager.LoadAnimationObject(_game_object_store, _music_movie_data_manager.GetStageAnimationMain());
        _stage_manager.SetMaterialStore(_material_store);
        _stage_manager.InitTextureFrameAnimation(_texture_store, _material_store);
        _stage_manager.SetScreenMovieManager(_screen_movie_manager);

        // Reset here as well as in Initialize, so the charm stage always starts from the success
        // state.
        _charm_result = CHARM_SUCCESS;
        _charm_stage_manager.LoadAnimationObject(_game_object_store, _charm_time_controller.GetCharmBGAnimation());
        _charm_stage_manager.SetCharmResult(_charm_result);
        _charm_stage_manager.SetMaterialStore(_material_store);
        _charm_stage_manager.InitTextureFrameAnimation(_texture_store, _material_store);
        _charm_stage_manager.SetScreenMovieManager(_screen_movie_manager);

        //見た目を初期化
        for (int i = 0; i < _characters_manager.GetCharacterNum(); i++)
        {
            // Mobs and the charm copy of the main character start hidden. EndCostumeChangeTime and
            // CostumeChange show them later.
            if(i == (int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER ||
                i == (int)MovieCharacterManager.CHARACTER_ID.SUB1 ||
                i == (int)MovieCharacterManager.CHARACTER_ID.SUB2){
                _characters_manager.GetCharacter(i).SetVisible(true);
            }
            else{
                _characters_manager.GetCharacter(i).SetVisible(false);
            }
        }

        //カメラターゲットを初期化
        _stage_manager.SetMainCharacter(_characters_manager.GetCharacter((int)(MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER)).GetCameraTarget());
        _charm_stage_manager.SetMainCharacter(_characters_manager.GetCharacter((int)(MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER)).GetCameraTarget());

        SetCharacterAnimation();

        #region アニメーションコントローラーのセット
        //アニメーションコントローラーを各キャラにセット
        RuntimeAnimatorController controller = _music_movie_data_manager.GetCharacterMotion();
        for (int i = 0; i < _characters_manager.GetCharacterNum(); i++)
        {
            if (_characters_manager.GetCharacter(i) != null)
            {
                _characters_manager.GetCharacter(i).GetDanceManager().SetDanceAnimation(controller);
            }
        }
        // The charm copy gets the charm animator now. MAIN_CHARACTER gets it only when
        // BeginCharmEffect runs.
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER_FOR_CHARM).GetCharacterEditor().SetAnimatorControllerBody(_charm_time_controller.GetCharmCharacterAnimation());
        #endregion

        PlayObjectAnimation(0, _music_movie_data_manager.GetStageAnimationWait());

        //ここでゲームが始まる
        if (_on_init_complete != null)
        {
            _on_init_complete();
            _on_init_complete = null;
        }
    }

    /// <summary>
    /// The order of the calls per character matches the numbers passed to Play elsewhere: 0 is
    /// wait, 1 is main, 2 is the charm dance, 3 is success and 4 is failure. Mobs and friends get
    /// only 0 and 1. The charm copy has no failure dance, which is why BeginCharmResult plays 4
    /// only on MAIN_CHARACTER. Reordering these calls would change which dance each number starts.
    /// </summary>
    private void SetCharacterAnimation()
    {
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER).GetDanceManager().SetAnimation(_music_movie_data_manager.GetDanceAnimationWait(), _material_store);
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.SUB1).GetDanceManager().SetAnimation(_music_movie_data_manager.GetDanceAnimationWaitForSub(1), _material_store);
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.SUB2).GetDanceManager().SetAnimation(_music_movie_data_manager.GetDanceAnimationWaitForSub(2), _material_store);

        // MOB1 and MOB2 reuse the main character's dance data, while MOB3 and MOB4 reuse the first
        // and second friend's.
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MOB1).GetDanceManager().SetAnimation(_music_movie_data_manager.GetDanceAnimationWait(), _material_store);
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MOB2).GetDanceManager().SetAnimation(_music_movie_data_manager.GetDanceAnimationWait(), _material_store);
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MOB3).GetDanceManager().SetAnimation(_music_movie_data_manager.GetDanceAnimationWaitForSub(1), _material_store);
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MOB4).GetDanceManager().SetAnimation(_music_movie_data_manager.GetDanceAnimationWaitForSub(2), _material_store);

        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER_FOR_CHARM).GetDanceManager().SetAnimation(_music_movie_data_manager.GetDanceAnimationWait(), _material_store);

        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER).GetDanceManager().SetAnimation(_music_movie_data_manager.GetDanceAnimationMain(), _material_store);
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.SUB1).GetDanceManager().SetAnimation(_music_movie_data_manager.GetDanceAnimationMainForSub(1), _material_store);
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.SUB2).GetDanceManager().SetAnimation(_music_movie_data_manager.GetDanceAnimationMainForSub(2), _material_store);

        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MOB1).GetDanceManager().SetAnimation(_music_movie_data_manager.GetDanceAnimationMain(), _material_store);
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MOB2).GetDanceManager().SetAnimation(_music_movie_data_manager.GetDanceAnimationMain(), _material_store);
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MOB3).GetDanceManager().SetAnimation(_music_movie_data_manager.GetDanceAnimationMainForSub(1), _material_store);
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MOB4).GetDanceManager().SetAnimation(_music_movie_data_manager.GetDanceAnimationMainForSub(2), _material_store);

        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER_FOR_CHARM).GetDanceManager().SetAnimation(_music_movie_data_manager.GetDanceAnimationMain(), _material_store);

        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER).GetDanceManager().SetAnimation(_charm_time_controller.GetMainDanceAnimation(), _material_store);
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER).GetDanceManager().SetAnimation(_charm_time_controller.GetSuccessDanceAnimation(), _material_store);
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER).GetDanceManager().SetAnimation(_charm_time_controller.GetFailedDanceAnimation(), _material_store);
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER_FOR_CHARM).GetDanceManager().SetAnimation(_charm_time_controller.GetMainDanceAnimation(), _material_store);
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER_FOR_CHARM).GetDanceManager().SetAnimation(_charm_time_controller.GetSuccessDanceAnimation(), _material_store);
    }

    /// <summary>
    /// Plays one animation number on every non-null character, then starts the matching stage
    /// animation. The caller must pair the number with the right stage data, as with 0 and wait, or
    /// 1 and main.
    /// </summary>
    private void PlayObjectAnimation(int character_animation_number, StageAnimationScriptReader animation_data)
    {
        for (int i = 0; i < _characters_manager.GetCharacterNum(); i++)
        {
            if (_characters_manager.GetCharacter(i) != null)
            {
                _characters_manager.GetCharacter(i).GetDanceManager().Play(character_animation_number);
            }
        }

        _stage_manager.PlayAnimation(animation_data);
    }

    /// <summary>
    /// Builds the full-song schedule from _time_Data. Friend appeals use the offset and length
    /// constants, and the charm steps follow _begin_time_charm by 0, 8, 9 and 15 seconds. For
    /// example, a charm at 60.0 gives the effect at 60, the result at 68, the costume change at 69
    /// and the return to the stage at 75.
    /// </summary>
    private void SetPhaseChangeData()
    {
        _phase_change_manager = new PhaseChangeManager();
        _phase_change_manager.Initialize();

        if (_friend_num >= 1)
        {
            _phase_change_manager.AddFunction(_time_Data._begin_time_first_friend_appeal + FRIEND_APPEAL_BEGIN_OFFSET, BeginFriendAppeal);
            _phase_change_manager.AddFunction(_time_Data._begin_time_first_friend_appeal + FRIEND_APPEAL_BEGIN_OFFSET + FRIEND_APPEAL_LENGTH, EndFriendAppeal);
        }

        if (_friend_num >= 2)
        {
            _phase_change_manager.AddFunction(_time_Data._begin_time_second_friend_appeal + FRIEND_APPEAL_BEGIN_OFFSET, BeginFriendAppeal2);
            _phase_change_manager.AddFunction(_time_Data._begin_time_second_friend_appeal + FRIEND_APPEAL_BEGIN_OFFSET + FRIEND_APPEAL_LENGTH, EndFriendAppeal);
        }

        _phase_change_manager.AddFunction(_time_Data._begin_time_charm, BeginCharmEffect);
        _phase_change_manager.AddFunction(_time_Data._begin_time_charm + 8.0f, BeginCharmResult);
        _phase_change_manager.AddFunction(_time_Data._begin_time_charm + 9.0f, CostumeChange);
        _phase_change_manager.AddFunction(_time_Data._begin_time_charm + 15.0f, EndCostumeChangeTime);

    }

    /// <summary>
    /// Charm-only schedule with times counted from the start of charm mode. It ends with the
    /// caller's callback instead of restoring the normal stage.
    /// </summary>
    private void SetCharmPhaseChangeData()
    {
        _phase_change_manager = new PhaseChangeManager();
        _phase_change_manager.Initialize();

        _phase_change_manager.AddFunction(8.0f, BeginCharmResult);
        _phase_change_manager.AddFunction(9.0f, CostumeChange);
        _phase_change_manager.AddFunction(15.0f, CharmMode_EndCharmTime);
    }

    /// <summary>
    /// Moves from the main stage to the charm stage. It turns off the stage camera, shows and
    /// animates the charm stage, starts the notes effect, and hides the friends and the main
    /// shadow. It then resets both main bodies to their starting point and plays the charm dance,
    /// number 2, on both.
    /// </summary>
    private void BeginCharmEffect()
    {
        _stage_manager.ChangeCameraEnable(false);

        //チャーム演出
        _charm_stage_manager.ChangeStageVisible(true);
        _charm_stage_manager.PlayAnimation(_charm_time_controller.GetCharmBGAnimation());
        _charm_notes_effect_manager.Play();

        //チャーム用キャラに切り替えて
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.SUB1).SetVisible(false);
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.SUB2).SetVisible(false);
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER).SetShadowVisible(false);
        //ここでポーズとモーションをストップ
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER).GetDanceManager().SetStartingPoint();
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER_FOR_CHARM).GetDanceManager().SetStartingPoint();

        //チャーム用ダンスセット
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER).GetCharacterEditor().SetAnimatorControllerBody(_charm_time_controller.GetCharmCharacterAnimation());

        //ダンスを再生
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER).GetDanceManager().Play(2);
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER_FOR_CHARM).GetDanceManager().Play(2);
    }

    /// <summary>
    /// At the 8-second step, both main bodies play success dance 3 on success, but only
    /// MAIN_CHARACTER plays failure dance 4 otherwise.
    /// </summary>
    private void BeginCharmResult()
    {
        if (_charm_result == CHARM_SUCCESS)
        {
            _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER).GetDanceManager().Play(3);
            _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER_FOR_CHARM).GetDanceManager().Play(3);
        }
        else
        {
            //失敗
            _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER).GetDanceManager().Play(4);
        }
    }

    /// <summary>
    /// At 9 seconds, a success swaps the visible main body for the charm copy. A failure keeps the
    /// original visible.
    /// </summary>
    private void CostumeChange()
    {
        if (_charm_result == CHARM_SUCCESS)
        {
            _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER).SetVisible(false);
            _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER_FOR_CHARM).SetVisible(true);
        }
    }

    /// <summary>
    /// Returns to the main stage and hides both main bodies whatever the result. A success brings
    /// in MOB1 as the new camera target with MOB3 and MOB4. A failure uses MOB2 as the target and
    /// shows SUB1 and SUB2 again.
    /// </summary>
    private void EndCostumeChangeTime()
    {
        _stage_manager.ChangeCameraEnable(true);

        _charm_stage_manager.ChangeStageVisible(false);
        _charm_stage_manager.StopAnimation();
        _charm_notes_effect_manager.Stop();
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER).SetVisible(false);
        _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER_FOR_CHARM).SetVisible(false);

        if (_charm_result == CHARM_SUCCESS)
        {
            _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MOB1).SetVisible(true);
            _stage_manager.SetMainCharacter(_characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MOB1).GetCameraTarget());

            _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MOB3).SetVisible(true);
            _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MOB4).SetVisible(true);
        }
        else
        {

            _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MOB2).SetVisible(true);
            _stage_manager.SetMainCharacter(_characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MOB2).GetCameraTarget());

            _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.SUB1).SetVisible(true);
            _characters_manager.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.SUB2).SetVisible(true);
        }
    }

    /// <summary>
    /// Reached only through the charm-only schedule. A null callback ends charm mode with nothing
    /// more happening.
    /// </summary>
    private void CharmMode_EndCharmTime()
    {
        if (_on_charm_mode_end != null)
        {
            _on_charm_mode_end();
        }
    }

    private void BeginFriendAppeal()
    {
        _stage_manager.ChangeFriendCameraEnable(true, 101);    //１人目のフレンドアピールカメラ
    }

    private void BeginFriendAppeal2()
    {
        _stage_manager.ChangeFriendCameraEnable(true, 102);    //２人目のフレンドアピールカメラ
    }

    /// <summary>
    /// Both friend appeals end through this one method, with 0 as the camera number.
    /// </summary>
    private void EndFriendAppeal()
    {
        _stage_manager.ChangeFriendCameraEnable(false, 0);    //フレンドアピール終わり
    }
}
