/*
 * Manages a character built from up to nine part objects, each held both in a typed field and in
 * the index-keyed _parts_array (slot 0 hair, 1 face, 2 body, 3 leg, 4 shoes, 5 skirt, 6 head, 7
 * deco, 8 back). Awake allocates the nine-slot arrays and fills the two static fallback shaders,
 * so it must run before init or SetParts. SetParts destroys the slot's old part and stores the new
 * one's transform and material. It then assigns a shader, resets an animator and updates the hair
 * for hoods. Finally it passes every part to CharacterPartsSynthesiser.ModelConstruct. Most other
 * methods pass a setting to every filled slot, or only to the body or face part.
 */
using UnityEngine;

//キャラクタの更新と表示を制御するクラス。基本的にはパーツの更新と表示を行う

public class GameCharacter : MonoBehaviour
{
	//キャラクタを構成するパーツ
	public PartsControl.CharacterHair   			_hair_parts; 	//髪
	public PartsControl.CharacterFace   			_face_parts; 	//顔
	public PartsControl.CharacterBody	 			_body_parts; 	//体
	public PartsControl.CharacterLeg    			_leg_parts;  	//足
	public PartsControl.CharacterShoes    			_shoes_parts;  	//靴
	public PartsControl.CharacterSkirt    			_skirt_parts;  	//スカート
	public PartsControl.CharacterHead    			_head_parts;  	//かぶりもの
	public PartsControl.CharacterDeco     			_deco_parts;	//ワッペン
	public PartsControl.CharacterBack     			_back_parts;	//背負い物

	/// <summary>
	/// Update moves the shadow under the body's back joint each frame.
	/// </summary>
	public GameObject    	 		_shadow;				//影

	//各パーツにアクセスしやすい用に配列としてまとめておく
	private Vector3[]  				_base_position_array;	//繰り返しベースとするパーツ位置管理配列
	private Quaternion[] 			_base_rotation_array;	//繰り返しベースとするパーツ角度管理配列
	private PartsControl.CharacterPartsBase[]  	 	_parts_array;			//パーツ管理配列

	/// <summary>
	/// Per-slot material saved in SetParts, which SetOriginalMaterial restores after SetMaterial
	/// has overridden every part.
	/// </summary>
	private Material[] 				_original_materials;	//パーツの元々のマテリアル
	/// <summary>
	/// Static, so one lookup is shared by all characters; only the first Awake that finds it null
	/// searches for it.
	/// </summary>
	private static Shader 			_idle_shader 		= null;	//パーツ通常時のシェーダー
	private static Shader 			_idle_face_shader 	= null;	//顔パーツ通常時のシェーダー
	
	//起動時に初期化を行っておく
	void Awake(){
		// Each per-slot array has nine entries, one per slot 0 to 8, so any other parts_type
		// passed to SetParts, RemoveParts or the flash methods indexes outside the arrays.
		_base_position_array 	= new Vector3[9];
		_base_rotation_array 	= new Quaternion[9];
		_parts_array 			= new PartsControl.CharacterPartsBase[9];
		_original_materials 	= new Material[9];
		if( _idle_face_shader == null ){
			_idle_face_shader 	= Shader.Find ("Custom/IdolFaceShader");
		}
		if( _idle_shader == null ){
			_idle_shader 		= Shader.Find ("Custom/IdolShader");
		}
	}

	//インスタンスを生成したら、パーツをセットする
	//指定されていないパーツもあるが、それはinitを通らない場合NULLなのでそれで更新しておく
	public void init(
		PartsControl.CharacterHair hair_parts, 
		PartsControl.CharacterFace face_parts, 
		PartsControl.CharacterBody body_parts,
		PartsControl.CharacterLeg leg_parts, 
		PartsControl.CharacterShoes shoes_parts, 
		PartsControl.CharacterSkirt skirt_parts,
		PartsControl.CharacterHead head_parts,
		PartsControl.CharacterDeco deco_parts,
		PartsControl.CharacterBack back_parts
	){
		// instantiate_flag is false, so the given objects are used as they are rather than cloned,
		// and this character later destroys them in RemoveParts or Remove. A null argument only
		// empties its slot.
		SetParts(2,body_parts,false);
		SetParts(3,leg_parts,false);
		SetParts(5,skirt_parts,false);
		SetParts(4,shoes_parts,false);
		SetParts(1,face_parts,false);
		SetParts(0,hair_parts,false);
		SetParts(6,head_parts,false);
		SetParts(7,deco_parts,false);
		SetParts(8,back_parts,false);
	}

	//特定のパーツをセットする
	public void SetParts(int parts_type,PartsControl.CharacterPartsBase parts,bool instantiate_flag = true){
		// The slot's previous part is destroyed first. For a null part the slot stays empty and
		// the method returns before the model is rebuilt or the hair is updated.
		RemoveParts (parts_type);
		if (parts == null)
			return;

		PartsControl.CharacterPartsBase parts_entity;
		//インスタンスを生成する場合は生成する
		if (instantiate_flag) {
			// Cloning leaves the passed prefab untouched, and only the clone is owned and
			// destroyed by this character.
			parts_entity = (PartsControl.CharacterPartsBase)Instantiate (parts);
		} else {
			parts_entity = parts;
		}
		
		switch(parts_type){
			case 2:_body_parts 		= parts_entity.GetComponent<PartsControl.CharacterBody>();  	break;
			case 3:_leg_parts 		= parts_entity.GetComponent<PartsControl.CharacterLeg>();  		break;
			case 5:_skirt_parts 	= parts_entity.GetComponent<PartsControl.CharacterSkirt>();  	break;
			case 4:_shoes_parts 	= parts_entity.GetComponent<PartsControl.CharacterShoes>(); 	break;
			case 1:_face_parts 		= parts_entity.GetComponent<PartsControl.CharacterFace>(); 		break;
			case 0:_hair_parts 		= parts_entity.GetComponent<PartsControl.CharacterHair>();		break;
			case 6:_head_parts 		= parts_entity.GetComponent<PartsControl.CharacterHead>();		break;
			case 7:_deco_parts 		= parts_entity.GetComponent<PartsControl.CharacterDeco>();  	break;
			case 8:_back_parts 		= parts_entity.GetComponent<PartsControl.CharacterBack>();  	break;
		}

		// Captured before ModelConstruct runs, so SetBasePosition can return the part to the pose
		// it had when it was set.
		_base_position_array[parts_type] = parts_entity.transform.localPosition;
		_base_rotation_array[parts_type] = parts_entity.transform.localRotation;
		
		_parts_array[parts_type] = parts_entity.GetComponent<PartsControl.CharacterPartsBase>();
		
		//シェーダーを変更
		//モデルの元のマテリアルを保存
		_original_materials[parts_type] = parts_entity._mesh_renderer.material;
		// The shader is named by the part's own _shader field under "Custom/". If it is not found,
		// the face slot falls back to the face shader and every other slot to the general shader.
		Shader shader = Shader.Find ("Custom/" + parts_entity._shader);
		if( shader != null ){
			//見つかったシェーダーを設定する
			parts_entity.SetShader (shader);
		} else {
			//見つからなかったら既定のシェーダにしておく
			if(parts_type == 1){
				parts_entity.SetShader (_idle_face_shader);
			} else {
				parts_entity.SetShader (_idle_shader);
			}
		}
		// A null controller clears the face animator for slot 1. For any other slot it clears the
		// body animator, because setAnimatorController acts only on the body.
		if(parts_type == 1){
			setAnimatorControllerFacial (null);
		} else {
			setAnimatorController (null);
		}
		
		parts_entity = null;

		//髪型を再セット
		if (_hair_parts != null) {
			// Hair type 1 is chosen whenever any filled slot reports _hood, else 0. This runs on
			// every SetParts that places a part, so adding a hooded item updates the hair.
			if( GetHoodEnable() ){
				_hair_parts.ChangeHairType(1);
			} else {
				_hair_parts.ChangeHairType(0);
			}
		}

		//モデルを構成する際必要な情報を渡す
		CharacterPartsSynthesiser.ModelConstruct(transform,_hair_parts, _face_parts, _body_parts, _leg_parts, _shoes_parts, _skirt_parts,_head_parts,_deco_parts,_back_parts);
		// Ends by restoring every part's stored local transform and a scale of 1.
		SetBasePosition ();
	}

	//パーツを外して初期状態に戻す
	public void RemoveParts(int parts_type){
		// Only the array slot is cleared here. The typed field keeps pointing at the destroyed
		// component, which Unity's overloaded == then reports as null.
		_parts_array[parts_type] = null;
		switch(parts_type){
			case 2:PartsDestroy(_body_parts);  					break;
			case 3:PartsDestroy(_leg_parts);  					break;
			case 5:PartsDestroy(_skirt_parts);  				break;
			case 4:PartsDestroy(_shoes_parts); 					break;
			case 1:PartsDestroy(_face_parts); 					break;
			case 0:PartsDestroy(_hair_parts);					break;
			case 6:PartsDestroy(_head_parts);					break;
			case 7:PartsDestroy(_deco_parts);  					break;
			case 8:PartsDestroy(_back_parts);  					break;
		}
	}

	//パーツの削除
	void PartsDestroy(PartsControl.CharacterPartsBase parts){
		if(parts != null){
			parts.Remove();
			Destroy(parts.gameObject);
		}
	}
	
	void Update(){
		//影物を追従させる
		if (_shadow != null && _body_parts != null){
			// x and z come from the body's back joint, while y is fixed at 1.6.
			_shadow.transform.position = new Vector3(_body_parts._back_joint.transform.position.x, 1.6f, _body_parts._back_joint.transform.position.z);
		}
	}

	/// <summary>
	/// Hides or shows every filled slot's mesh and the shadow together.
	/// </summary>
	public void SetVisible(bool value){
		for (int i = 0;i < _parts_array.Length;i++) {
			if(_parts_array[i] != null){
				_parts_array[i].SetMeshVisible (value);
			}
		}
		if (_shadow != null) {
			_shadow.SetActive(value);
		}
	}

	//破壊する
	public void Remove(){
		// Destroys every filled part and the shadow. The GameCharacter component itself is not
		// destroyed here.
		for (int i = 0;i < _parts_array.Length;i++) {
			PartsDestroy(_parts_array[i]);
		}
		//影を削除しておく
		if (_shadow != null) {
			Destroy(_shadow);
			_shadow = null;
		}
		//マテリアル保存用配列を削除しておく
		if (_original_materials != null) {
			for(int i = 0;i < _original_materials.Length;i++){
				_original_materials[i] = null;
			}
			_original_materials = null;
		}
		//アクセス用パーツリストの削除
		_body_parts 	= null;
		_leg_parts 		= null;
		_skirt_parts    = null;
		_shoes_parts    = null;
		_face_parts 	= null;
		_hair_parts 	= null;
		_head_parts 	= null;
		_deco_parts 	= null;
		_back_parts 	= null;
	}

	//影を表示/非表示
	public void SetShadowVisible(bool value){
		if (_shadow != null) {
			_shadow.SetActive(value);
		}
	}
	
	//アニメーションコントローラーの切り替え
	public void setAnimatorController(RuntimeAnimatorController animatorController){
		if (_body_parts != null) {
			_body_parts.setAnimation(animatorController);
		}
	}
	//アニメーションコントローラーの切り替え
	public void setAnimatorControllerFacial(RuntimeAnimatorController animatorController){
		if (_face_parts != null) {
			//顔アニメーションが正しく実行されないのでひと工夫
			_face_parts.setAnimation( null );
			_face_parts.InitBlendShape();
			_face_parts.setAnimation (animatorController);
		}
	}

	//アニメーションに渡す整数
	public void SetAnimatorParamInt(string parameter_name,int parameter){
		// The same parameter name is sent to both the face and body animators.
		if (_face_parts != null) {
			_face_parts.SetAnimatorParamInt(parameter_name,parameter);
		}
		if (_body_parts != null) {
			_body_parts.SetAnimatorParamInt(parameter_name,parameter);
		}
	}

	//アニメーションを切り替え
	public void SetAnimationMotion(int parameter){
		if (_body_parts != null) {
			// The stored base transforms are restored before animation_status changes, so a new
			// motion starts from the pose captured in SetParts.
			SetBasePosition();
			_body_parts.SetAnimatorParamInt("animation_status",parameter);
		}
	}
	//アニメーションを切り替え
	public void SetAnimationFacial(int parameter){
		if (_face_parts != null) {
			_face_parts.SetAnimatorParamInt("facial_animation_status",parameter);
		}
	}

	//アニメーション再生速度を変更する
	public void SetAnimationSpeed(float animation_speed){
		if (_face_parts != null) {
			_face_parts.SetAnimationSpeed(animation_speed);
		}
		if (_body_parts != null) {
			_body_parts.SetAnimationSpeed(animation_speed);
		}
	}

	//肌の色を変更する
	public void SetSkinColor(Color skin_color){
		for (int i = 0;i < _parts_array.Length;i++) {
			if(_parts_array[i] != null){
				_parts_array[i].SetSkinColor (skin_color);
			}
		}
	}

	//透過率を変更する
	public void SetAlpha(float alpha){
		for (int i = 0;i < _parts_array.Length;i++) {
			if(_parts_array[i] != null){
				_parts_array[i].SetAlpha (alpha);
			}
		}
	}
	
	//キャラクタの大きさを変更する
	public void SetCharacterScale(CharacterProfile profile){
		// Deco uses the face scale and head uses the hair scale. Leg, shoes, skirt and back parts
		// are not scaled here.
		if (_body_parts != null) {
			_body_parts.SetScale (profile._body_scale);
		}
		if (_face_parts != null) {
			_face_parts.SetScale (profile._face_scale);
		}
		if (_deco_parts != null) {
			_deco_parts.SetScale (profile._face_scale);
		}
		if (_hair_parts != null) {
			_hair_parts.SetScale(profile._hair_scale);
		}
		if (_head_parts != null) {
			_head_parts.SetScale(profile._hair_scale);
		}
	}

	//マテリアルを変更する
	public void SetMaterial(Material material){
		// Every filled slot gets the same material, and SetOriginalMaterial undoes this per slot.
		for (int i = 0;i < _parts_array.Length;i++) {
			if(_parts_array[i] != null){
				_parts_array[i]._mesh_renderer.material = material;
			}
		}
	}
	
	//オリジナルマテリアルを設定する
	public void SetOriginalMaterial(){
		for (int i = 0;i < _parts_array.Length;i++) {
			if(_parts_array[i] != null){
				_parts_array[i]._mesh_renderer.material = _original_materials[i];
			}
		}
	}

	//キャラクターのライトの扱いを上書きする
	public void SetIndividualLight(bool enable,Color light_color){
		for (int i = 0;i < _parts_array.Length;i++) {
			if(_parts_array[i] != null){
				_parts_array[i].SetIndividualLight(enable,light_color);
			}
		}
	}
	
	//スフィアマップに変更を適用する
	public void SetSphereMapParam(bool use_original_param,Color color,float power){
		for (int i = 0;i < _parts_array.Length;i++) {
			if(_parts_array[i] != null){
				_parts_array[i].SetSphereMapParam(use_original_param,color,power);
			}
		}
	}
	
	//指定パーツの点滅色を設定する
	public void SetFlashStatus(int parts_type, Color emission_color, float emission_power){
		// parts_type is a slot number from 0 to 8, as in SetParts.
		if(_parts_array[parts_type] != null){
			_parts_array[parts_type].SetFlashColor(emission_color,emission_power);
		}
	}
	
	//点滅設定を元に戻す
	public void SetOriginalFlashStatus(int parts_type){
		if(_parts_array[parts_type] != null){
			_parts_array[parts_type].SetOriginalFlashColor();
		}
	}

	//通常状態に戻す
	public void PlayNeutralAnimationBody(){
		if(_body_parts != null){
			_body_parts.PlayAnimation("Neutral","animation_status");
		}
	}
	public void PlayNeutralAnimationFacial(){
		if(_face_parts != null){
			_face_parts.PlayAnimation("Neutral","facial_animation_status");
		}
	}

	//レイキャスト行う
	//顔→体の順で判定。どれにも該当しなければ「-1」
	public int JudgeRayCollision(Ray ray){
		//顔パーツの当たり判定チェック
		if (_face_parts != null && _face_parts.HeadRayCast (ray)) {
			// Face is checked first, so a ray that hits both face and body returns 0. On the body,
			// the breast check comes before the general body check, so its 2 wins over 1.
			return 0;
		}
		//胴体パーツの当たり判定チェック
		if (_body_parts != null) {
			if (_body_parts.BreastRayCast (ray)) {
				return 2;
			}
			if (_body_parts.BodyRayCast (ray)) {
				return 1;
			}
		}
		return -1;
	}
	
	//PhysicsCustomBoneの初期化
	public void InitializePhysicsBone(){
		for (int i = 0;i < _parts_array.Length;i++) {
			if(_parts_array[i] != null){
				_parts_array[i].InitializeBoneManager();
			}
		}
	}
	
	//PhysicsCustomBoneの有効化、無効化を変更する
	public void SetPhysicsBoneEnable(bool value){
		for (int i = 0; i < _parts_array.Length; i++) {
			if(_parts_array[i] != null){
				_parts_array[i].SetPhysicsBoneEnable(value);
			}
		}
	}

	//指定時間だけ点滅させる
	public void FlashParts(int parts_type, Color emission_color, float emission_power,float flash_time){
		if (_parts_array [parts_type] != null) {
			_parts_array [parts_type].Flash (emission_color, emission_power, flash_time);
		}
	}

	//フードの有無
	public bool GetHoodEnable(){
		// Returns true as soon as the first filled slot with _hood is found.
		for (int i = 0; i < _parts_array.Length; i++) {
			if(_parts_array[i] != null && _parts_array[i]._hood){
				return true;
			}
		}
		return false;
	}


	//ベース位置を元に戻す
	void SetBasePosition(){
		for (int i = 0; i < _parts_array.Length; i++) {
			if(_parts_array[i] != null){
				_parts_array[i].gameObject.transform.localPosition = _base_position_array[i];
				_parts_array[i].gameObject.transform.localRotation = _base_rotation_array [i];
				// Scale is always reset to 1, which discards any scale set on the part's own
				// transform, such as one applied by SetCharacterScale if it scales that transform.
				_parts_array [i].gameObject.transform.localScale   = new Vector3(1.0f,1.0f,1.0f);
			}
		}
	}

	
	//パーツの設定を取得する
	public string GetPartsSettingStatus(int parts_type){
		// An empty slot yields the text "missing!" instead of a setting string.
		if (_parts_array [parts_type] == null) {
			return "missing!";
		}
		return _parts_array [parts_type].GetPartsSetting ();
	}
}
