/*
 * Shows a single 2D backdrop with three posed characters instead of the full 3D stage. Initialize
 * starts two loads, the characters and a background texture downloaded by stage number, and both
 * report to OnLoadCount. After the second load, OnLoadComplete builds the background sprite, gives
 * each character its pose, face and lip-sync settings, and calls the callback once.
 */
using UnityEngine;

public class GameMovieManagerLightWeight : MonoBehaviour {

    public const string BG_TEXTURE_LOCAL_FILE_PASS = "Sprites/LightStages/";
    public const string BG_TEXTURE_ASSET_NAME = "LightStage_";

    public const string MOTIONCONTROLLER_FILE_PASS = "Animation/Model2D_Pose/Model2DLightweightPose_001_AC";

    public SpriteRenderer _background_renderer;
    private MultiCharacterManager _character_manager;
    private ResourceManager _resource_manager;

    private int _load_count;
    private int _texture_data_id;
    private Callback _on_initialize_complete;

    /// <summary>
    /// Passed to MultiCharacterManager as the character positions, normally filled in the editor.
    /// </summary>
    public Vector3[] _character_positions = new Vector3[3] ;

    /// <summary>
    /// Per-character settings read by index in OnLoadComplete. They hold three entries, so more
    /// than three characters would index past them.
    /// </summary>
    public readonly int[] CHARACTER_FACE_MORPH_ID = new int[3] { 5, 14, 8};
    public readonly int[] CHARACTER_LIPSYNC_ID = new int[3] { 0, 1, 1 };
    public readonly float[] CHARACTER_LIPSYNC_WEIGHT = new float[3] { 1.0f, 1.0f, 1.0f };

    public void Initialize(ObjectManager3D object_manager, ResourceManager resource_manager, CharacterProfile[] profiles, FashionCoordinate[] coordinates, int stage_number, Callback callback) {
        _resource_manager = resource_manager;
        _on_initialize_complete = callback;
        // Two loads must report: the character load and the background texture load.
        _load_count = 2;

        _character_manager = new MultiCharacterManager();
        _character_manager.Initialize(object_manager, profiles, coordinates, _character_positions, OnLoadCount);

        LoadBackGroundTexture(stage_number);
    }

    public void Remove() {
        if (_character_manager != null) {
            _character_manager.Remove();
            _character_manager = null;
        }

        _resource_manager = null;
    }

    private void LoadBackGroundTexture(int stage_number) {
        MultiAssetLoader loader = _resource_manager.GetMultiAssetLoader();
        // Pads the stage number to three digits: 7 becomes "007", 12 becomes "012", and 1234 stays
        // "1234". The same text ends both the bundle path and the asset name, as in
        // "LightStage_007".
        string padded_number = (string.Empty + stage_number).PadLeft(3, '0');
        _texture_data_id = loader.LoadAsset(GlobalManager.ServerUrl("http://cdn.example/AssetBundles/Android/3DCharacter/sprites/light_stage_") + padded_number, BG_TEXTURE_ASSET_NAME + padded_number, OnLoadCount);
    }

    private void OnLoadCount() {
        _load_count--;

        if (_load_count <= 0) {
            OnLoadComplete();
        }
    }

    /// <summary>
    /// Builds the sprite with its pivot at the centre of the full texture. If either animator
    /// controller is missing, it logs and returns without calling the callback, so initialization
    /// never reports completion.
    /// </summary>
    private void OnLoadComplete() {

        Texture2D bg_texture = (Texture2D)_resource_manager.GetMultiAssetLoader().GetAsset(_texture_data_id, false);
        Rect rect = new Rect(0.0f, 0.0f, bg_texture.width, bg_texture.height);
        _background_renderer.sprite = Sprite.Create(bg_texture, rect, new Vector2(0.5f, 0.5f));

        RuntimeAnimatorController control = (RuntimeAnimatorController)Resources.Load(MOTIONCONTROLLER_FILE_PASS);
        RuntimeAnimatorController control_facial = (RuntimeAnimatorController)Resources.Load("Animation/DanceMotion/" + "DanceFaceMotion_001_AC");

        if (control == null) {
            Debug.Log("Animator Not Found : Animation/Model2D_Pose/Model2DLightweightPose_001_AC");
            return;
        }

        if (control_facial == null) {
            Debug.Log("Animator Not Found : Animation/DanceMotion/" + "DanceFaceMotion_001_AC");
            return;
        }

        for (int i = 0; i < _character_manager.GetCharacterNum(); i++) {
            _character_manager.GetCharacter(i).GetCharacterEditor().SetAnimatorController(control, control_facial);
            // Character i gets body pose i + 1, so the first character uses pose 1.
            _character_manager.GetCharacter(i).GetActionManager().SetAnimationOfBody(i+1);
            _character_manager.GetCharacter(i).GetActionManager().SetAnimationOfFacial(CHARACTER_FACE_MORPH_ID[i]);
            _character_manager.GetCharacter(i).GetActionManager().SetLipSync(CHARACTER_LIPSYNC_ID[i], CHARACTER_LIPSYNC_WEIGHT[i]);
            _character_manager.GetCharacter(i).SetVisible(true);
        }

        //初期化終了
        if (_on_initialize_complete != null) {
            _on_initialize_complete();
            _on_initialize_complete = null;
        }
    }
}
