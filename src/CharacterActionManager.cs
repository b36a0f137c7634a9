/*
 * Runs one game character's scripted actions. It keeps at most one movement action at a time and
 * forwards pose, face, lip-sync, speed, material and lighting requests to the character. Script
 * animation ids are mapped through a CharacterAnimationManager. Callers run init first, since most
 * methods use the character it stores, then call Update and LateUpdate each frame so the current
 * action advances, and call Remove at the end. Each move method removes the running action, stores
 * the caller's callback, may set a body motion, then builds a TransformMove or TransformMoveFade
 * or reuses the single TransformMoveBezierCurve. The plain body and facial setters reset to the
 * neutral pose or face before applying the new one, while the Interpolation variants apply it
 * directly; body changes then resync physics bones.
 */
using UnityEngine;

// --------------------------------------------------
// キャラクターのアクションマネージャ
// --------------------------------------------------
public class CharacterActionManager
{

    // --------------------------------------------------
    // 変数宣言
    // --------------------------------------------------
    private GameCharacter _character;
    /// <summary>
    /// The single running action. Every method that assigns it calls RemoveAction first, so an old
    /// action is never simply overwritten. It is not cleared when the action finishes, only by
    /// RemoveAction or Remove, so Update and LateUpdate keep forwarding to a finished action until
    /// it is replaced.
    /// </summary>
    private TransformControlBase _action;
    /// <summary>
    /// The caller's completion callback for the current move; each move method overwrites it.
    /// ActionEndCallback is the end callback given to TransformMove, TransformMoveFade and the
    /// curve in CustomMoveBezierSimple, and it clears this field before invoking it. RemoveAction
    /// does not touch this field, so a removed move's callback stays stored until the next move
    /// overwrites it.
    /// </summary>
    private Callback _action_callback;
    /// <summary>
    /// Created in init and reused by both Bezier methods, which re-Initialize this same instance
    /// and assign it to _action. By then RemoveAction has already called Remove on it if it was the
    /// running action.
    /// </summary>
    private TransformMoveBezierCurve _move_bezier_curve;
    /// <summary>
    /// Built together with this object, so it exists even when init receives no script.
    /// SetAnimation maps one animation id to a body motion id through GetMotionID and a facial
    /// morph id through GetMorphID.
    /// </summary>
    private CharacterAnimationManager _character_animation_manager = new CharacterAnimationManager();

    // --------------------------------------------------
    // 初期化関数
    // --------------------------------------------------
    public CharacterActionManager()
    {
    }

    // --------------------------------------------------
    // 初期化関数
    // --------------------------------------------------
    public void init(GameCharacter character, TextAsset script_text)
    {

        // キャラクターの設定
        this._character = character;

        // ベジェ曲線の移動の初期化
        this._move_bezier_curve = new TransformMoveBezierCurve();

        // アニメーション用マネージャの初期化
        if (script_text != null)
        {
            // With a null script, Init is not called here; SetCommonAnimationText can supply an
            // animation file later.
            this._character_animation_manager.Init(script_text);
        }

    }

    // --------------------------------------------------
    // 更新関数
    // --------------------------------------------------
    public void Update()
    {

        // Nothing to advance without a current action. The owner must call this every frame for a
        // move to progress over its time.
        if (this._action != null)
        {
            this._action.Update();
        }

    }
    
    // --------------------------------------------------
    // 遅い更新関数
    // --------------------------------------------------
    public void LateUpdate()
    {

        // Unity runs LateUpdate after all Update calls of a frame, so the action gets a second
        // pass once other objects have updated; it uses the same null guard as Update.
        if (this._action != null)
        {
            this._action.LateUpdate();
        }

    }

    // --------------------------------------------------
    // アクションの削除
    // --------------------------------------------------
    public void RemoveAction()
    {

        // With no action this does nothing, which lets every move method and SetCharacterPosition
        // call it unconditionally.
        if (this._action != null)
        {
            // Remove is called on the old action before the reference is dropped; for the shared
            // Bezier instance this happens before the next Bezier move re-Initializes it.
            this._action.Remove();
            this._action = null;
        }

    }

    // --------------------------------------------------
    // 削除
    // --------------------------------------------------
    public void Remove()
    {

        // アクションの削除
        RemoveAction();

        // アニメーションマネージャの削除
        if (this._character_animation_manager != null)
        {
            // After this the field is null, so SetAnimation and SetCommonAnimationText have no
            // manager to use once Remove has run.
            this._character_animation_manager.remove();
            this._character_animation_manager = null;
        }

        // 残りのメンバの削除
        this._character = null;
        // The Bezier instance is only dropped here; if it was the current action, RemoveAction
        // above has already called its Remove.
        this._move_bezier_curve = null;

    }

    // --------------------------------------------------
    // 共通アニメーションファイルの設定
    // --------------------------------------------------
    public void SetCommonAnimationText(TextAsset animation_text)
    {
        // A null asset leaves the current animation data as it is.
        if (animation_text == null)
        {
            return;
        }

        // The existing manager instance is cleared with remove and initialized again with the new
        // file, rather than being replaced by a new object.
        this._character_animation_manager.remove();
        this._character_animation_manager.Init(animation_text);

    }

    // --------------------------------------------------
    // キャラクターの座標の設定
    // --------------------------------------------------
    public void SetCharacterPosition(Vector3 position)
    {

        // アクションの削除
        RemoveAction();

        // キャラクターに座標をセット
        this._character.transform.localPosition = position;

        // 物理演算ボーン用にボーン回転を同期
        this._character.InitializePhysicsBone();

    }

    // --------------------------------------------------
    // アニメーションの設定
    // --------------------------------------------------
    public void SetAnimation(int animation_id)
    {

        // 身体のアニメーションの設定
        SetAnimationOfBody(this._character_animation_manager.GetMotionID(animation_id));

        // 表情のアニメーションの設定
        SetAnimationOfFacial(this._character_animation_manager.GetMorphID(animation_id));

    }

    // --------------------------------------------------
    // 身体のアニメーションの設定
    // --------------------------------------------------
    public void SetAnimationOfBody(int motion_id)
    {

        // ニュートラルポーズの設定
        this._character.PlayNeutralAnimationBody();

        // 身体のアニメーションの設定
        this._character.SetAnimationMotion(motion_id);

        // 物理演算ボーン用にボーン回転を同期
        this._character.InitializePhysicsBone();

    }

    // --------------------------------------------------
    // 表情のアニメーションの設定
    // --------------------------------------------------
    public void SetAnimationOfFacial(int morph_id)
    {

        // ニュートラル表情の設定
        this._character.PlayNeutralAnimationFacial();

        // 表情のアニメーションの設定
        this._character.SetAnimationFacial(morph_id);

    }

    // --------------------------------------------------
    // 身体のアニメーションの設定
    // --------------------------------------------------
    public void SetAnimationOfBodyInterpolation(int motion_id)
    {

        // 身体のアニメーションの設定
        this._character.SetAnimationMotion(motion_id);

        // 物理演算ボーン用にボーン回転を同期
        this._character.InitializePhysicsBone();

    }

    // --------------------------------------------------
    // 表情のアニメーションの設定
    // --------------------------------------------------
    public void SetAnimationOfFacialInterpolation(int morph_id)
    {

        // 表情のアニメーションの設定
        this._character.SetAnimationFacial(morph_id);

    }

    // --------------------------------------------------
    // リップシンクのモーフ設定処理
    // --------------------------------------------------
    public void SetLipSync(int lipsync_id,float weight)
    {
	    // The face animation is reset before the lip-sync shape is applied. lipsync_id must be a
	    // valid index into LipSyncController.BLEND_SHAPE_NAME, and weight is passed through
	    // unchanged.
	    this._character._face_parts.InitFaceAnimation();
	    this._character._face_parts.setFaceAnimation(LipSyncController.BLEND_SHAPE_NAME[lipsync_id], weight, false);
    }

    // --------------------------------------------------
    // アニメーションの速度の設定
    // --------------------------------------------------
    public void SetAnimationSpeed(float animation_speed)
    {

        // 速度を設定
        this._character.SetAnimationSpeed(animation_speed);

    }

    // --------------------------------------------------
    // 移動
    // --------------------------------------------------
    public void Move(Vector3 move_vector, float time, Callback callback)
    {

        // アクションの削除
        RemoveAction();

        // アクションのコールバック処理を保存
        this._action_callback = callback;

        // 移動クラスを作成
        this._action = new TransformMove(
            this._character.transform,
            this._character.transform.localPosition + move_vector,
            -this._character.transform.forward,
            time,
            0.1f,
            new Callback(ActionEndCallback)
        );

    }

    // --------------------------------------------------
    // 補間付き移動
    // --------------------------------------------------
    public void Move(Vector3 move_vector, Vector3 move_direct, float time, float interpolation_time, Callback callback)
    {

        // アクションの削除
        RemoveAction();

        // アクションのコールバック処理を保存
        this._action_callback = callback;

        // 移動クラスを作成
        this._action = new TransformMove(
            this._character.transform,
            this._character.transform.localPosition + move_vector,
            move_direct,
            time,
            interpolation_time,
            new Callback(ActionEndCallback)
        );

    }

    // --------------------------------------------------
    // 歩いて移動
    // --------------------------------------------------
    public void MoveToWalk(Vector3 target_position, float time, Callback callback)
    {

        // アクションの削除
        RemoveAction();

        // アクションのコールバック処理を保存
        this._action_callback = callback;

        // キャラクターを歩きモードに設定
        SetAnimationOfBody(4);

        // 移動クラスを作成
        this._action = new TransformMove(
            this._character.transform,
            target_position,
            time,
            new Callback(ActionEndCallback)
        );

    }

    // --------------------------------------------------
    // フェード付きで歩いて移動
    // --------------------------------------------------
    public void MoveToWalk(Vector3 target_position, float time, float before_alpha, float after_alpha, Callback callback)
    {


        // アクションの削除
        RemoveAction();

        // アクションのコールバック処理を保存
        this._action_callback = callback;

        // キャラクターを歩きモードに設定
        SetAnimationOfBody(4);

        // 移動クラスを作成
        this._action = new TransformMoveFade(
            this._character,
            target_position,
            time,
            before_alpha,
            after_alpha,
            new Callback(ActionEndCallback)
        );

    }

    // --------------------------------------------------
    // 走って移動
    // --------------------------------------------------
    public void MoveToRun(Vector3 target_position, float time, Callback callback)
    {


        // アクションの削除
        RemoveAction();


        // アクションのコールバック処理を保存
        this._action_callback = callback;


        // キャラクターを走りモードに設定
        SetAnimationOfBody(5);


        // 移動クラスを作成
        this._action = new TransformMove(
            this._character.transform,
            target_position,
            time,
            new Callback(ActionEndCallback)
        );

    }

    // --------------------------------------------------
    // フェード付きで走って移動
    // --------------------------------------------------
    public void MoveToRun(Vector3 target_position, float time, float before_alpha, float after_alpha, Callback callback)
    {

        // アクションの削除
        RemoveAction();


        // アクションのコールバック処理を保存
        this._action_callback = callback;

        // キャラクターを走りモードに設定
        SetAnimationOfBody(5);


        // 移動クラスを作成
        this._action = new TransformMoveFade(
            this._character,
            target_position,
            time,
            before_alpha,
            after_alpha,
            new Callback(ActionEndCallback)
        );

    }

    // --------------------------------------------------
    // 移動アニメーションを指定した移動
    // --------------------------------------------------
    public void CustomMove(float time, Vector3 move_vector, Vector3 direct, int move_animation, Callback callback)
    {

        // アクションの削除
        RemoveAction();

        // アクションのコールバック処理を保存
        this._action_callback = callback;

        // キャラクターカスタムの移動アニメーションを設定
        SetAnimationOfBody(move_animation);

        // 移動クラスを作成
        this._action = new TransformMove(
            this._character.transform,
            this._character.transform.localPosition + move_vector,
            direct,
            time,
            0.1f,
            new Callback(ActionEndCallback)
        );

    }

    // --------------------------------------------------
    // ベジェ曲線の移動
    // --------------------------------------------------
    public void CustomMoveBezierCurve(float time, float interpolation_time, Vector3 end_point, Vector3 control_point1, int move_animation, Callback callback)
    {

        // アクションの削除
        RemoveAction();

        // アクションのコールバック処理を保存
        this._action_callback = callback;

        // キャラクターカスタムの移動アニメーションを設定
        SetAnimationOfBody(move_animation);

        // 移動クラスを作成
        this._move_bezier_curve.Initialize(
            this._character.transform,
            this._character.transform.localPosition,
            this._character.transform.localPosition + control_point1,
            this._character.transform.localPosition + end_point,
            time,
            interpolation_time,
            callback
        );

        // アクションにセット
        this._action = this._move_bezier_curve;

    }

    // --------------------------------------------------
    // ベジエ曲線の簡易版
    // --------------------------------------------------
    public void CustomMoveBezierSimple(float time, float interpolation_time, Vector3 end_point, Vector3 control_point1, Callback callback)
    {

        // アクションの削除
        RemoveAction();

        // アクションのコールバック処理を保存
        this._action_callback = callback;

        // 移動クラスを作成
        this._move_bezier_curve.Initialize(
            this._character.transform,
            this._character.transform.localPosition,
            this._character.transform.localPosition + control_point1,
            this._character.transform.localPosition + end_point,
            time,
            interpolation_time,
            new Callback(ActionEndCallback)
        );

        // アクションにセット
        this._action = this._move_bezier_curve;

    }

    // --------------------------------------------------
    // マテリアルを変更
    // --------------------------------------------------
    public void SetMaterialAll(Material material)
    {

        // A null material is the request to restore the character's original material, not an
        // error case.
        if (material != null)
        {
            // マテリアルを変更
            this._character.SetMaterial(material);
        }
        else
        {
            // オリジナルのマテリアルに戻す
            this._character.SetOriginalMaterial();
        }

    }

    // --------------------------------------------------
    // 個別ライトの設定
    // --------------------------------------------------
    public void SetIndividualLight(bool enable, Color light_color)
    {

        // Passed straight to the character; enable and light_color are not checked here.
        this._character.SetIndividualLight(enable, light_color);

    }

    // --------------------------------------------------
    // スフィアマップのパラメータ設定
    // --------------------------------------------------
    public void SetSphereMapParam(bool use_original_param, Color color, float power)
    {

        // use_original_param, color and power go unchanged to the character, which decides how
        // they combine.
        this._character.SetSphereMapParam(use_original_param, color, power);

    }

    // --------------------------------------------------
    // パーツを光らせる
    // --------------------------------------------------
    public void FlashParts(int parts_type, Color emission_color, float emission_power, float flash_time)
    {

        // parts_type, color, power and flash time are forwarded as they are; any timing of the
        // flash is left to the character.
        this._character.FlashParts(parts_type, emission_color, emission_power, flash_time);

    }

    // --------------------------------------------------
    // アクション終了時のコールバック
    // --------------------------------------------------
    private void ActionEndCallback()
    {

        // The stored callback is cleared before it runs so a second end notification cannot repeat
        // it, and a callback that starts a new move keeps that move's callback.
        if (this._action_callback != null)
        {
            // The callback is copied to a local first because the field is cleared on the next
            // line and the invocation still needs it.
            Callback callback = this._action_callback;
            this._action_callback = null;
            callback();
        }

    }

}
