/*
 * Holds the state and controls for one costume part: its Animator, skinned mesh, extra renderers
 * and physics bone managers. A subclass Awake is expected to call init first. init creates the
 * flash helper, finds the Animator and caches each material's sphere-map values, which
 * SetSphereMapParam later restores by material index. Update ticks the flash helper and measures
 * animation progress against _start_time. PlayAnimation and SetAnimatorParamInt reset that
 * baseline, so the end callback fires once per started animation. Remove reparents the skeleton
 * before the object is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PartsControl
{
	//	全てのパーツ共通で使われるスクリプト
	public class CharacterPartsBase : MonoBehaviour
	{
		
		/// <summary>
		/// Only read by GetPartsSetting, where it is printed as the shader entry.
		/// </summary>
		public string _shader = string.Empty;
		public SkinnedMeshRenderer _mesh_renderer;
		public PhysicsBoneManager[] _bone_managers;
		public Renderer[] _ex_renderer;
		
		/// <summary>
		/// Applied together with _emission_power by SetOriginalFlashColor, which init calls, so
		/// this inspector value becomes the starting emission of the first material.
		/// </summary>
		public Color _emission_color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
		public float _emission_power = 0.0f;
		public bool _hood = false;
		public bool _flash_enable = true;
		
		protected Animator _animator;

		private FlashIdolShader _flash_manager;
		
		/// <summary>
		/// Holds one entry per material of _mesh_renderer, in material order. Materials without the
		/// sphere-map properties get zero placeholders so the indices stay aligned.
		/// </summary>
		private List<Color> _mat_sphere_map_color;
		private List<float> _mat_sphere_map_power;
		
		
		public int _before_state_hash = 0;
		private Callback _on_animation_end = null;
		/// <summary>
		/// Set after the end callback fires, so it runs at most once. It is cleared whenever a new
		/// animation or parameter is applied.
		/// </summary>
		public bool _animation_end_called = false;
		/// <summary>
		/// This is the layer 0 normalizedTime captured when playback starts. _normalize_time is
		/// progress measured from it, so 1.0 means one full pass since that start.
		/// </summary>
		public float _start_time = 0.0f;
		public float _normalize_time = 0.0f;

		protected void init()
		{
			if( _flash_manager == null )
			{
				_flash_manager = new FlashIdolShader();
			}
			
			//	アニメーターが宣言されていない場合はここで取得する
			if ( _animator == null )
			{
			    _animator = GetComponent<Animator>();
			}
			if ( _animator != null )
			{
			    // Lets the clips' root motion move this part's transform.
			    _animator.applyRootMotion = true;
			}

			// Parts without a mesh renderer skip material caching and the emission reset, so
			// SetSphereMapParam has no cached lists for them.
			if( _mesh_renderer != null )
			{
				//	各マテリアルのスフィアマップ情報を記憶しておく
				GetMaterialParam();
				
				//	フラッシュ色記憶
				SetOriginalFlashColor();
			}
		}

		private void Update()
		{
			//	フレーム更新
			if( _flash_manager != null )
			{
				_flash_manager.Update();
			}
			
			//	アニメーション終端判定
			if ( _animator != null && _animator.isInitialized && _on_animation_end != null )
			{
				// This check reads _normalize_time from the previous frame, before it is
				// recomputed below. For example, a _start_time of 0.2 and a normalizedTime of 1.25
				// give 1.05, so the callback fires once on the next frame.
				if ( _animation_end_called == false && _normalize_time >= 1.0f)
				{
				    if(!_animator.GetCurrentAnimatorStateInfo(0).IsName("Neutral"))
					{
						//	Neutralなら通知はしない
				        _on_animation_end();
						_animation_end_called = true;
					}
			    }
				
				// If normalizedTime falls below the captured start, the state has restarted or
				// changed. The baseline is then moved down, so progress never goes negative.
				if ( _start_time > _animator.GetCurrentAnimatorStateInfo(0).normalizedTime )
				{
					//	コールバックが呼ばれたタイミングで_start_timeを更新、stateが変わっていないということはanimation speedが0なので補正する
					_start_time = _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
				}
				else
				{
					_normalize_time = _animator.GetCurrentAnimatorStateInfo(0).normalizedTime - _start_time;
				}
			}
		}
		
		//	Destroy前に呼ぶ
		public void Remove()
		{
			// Every bone goes back under the root bone, and the root bone goes under this part, so
			// the skeleton sits in this object's hierarchy when it is destroyed. rootBone must be
			// set whenever a mesh renderer is assigned.
			if( _mesh_renderer != null )
			{
				//	ボーンと親ルートをルートボーンの子に戻す
				for( int bone_cnt = 0; bone_cnt < _mesh_renderer.bones.Length; ++bone_cnt )
				{
					if( _mesh_renderer.bones[bone_cnt] != null )
					{
						_mesh_renderer.bones[bone_cnt].SetParent( _mesh_renderer.rootBone );
					}
				}
				_mesh_renderer.rootBone.parent = transform;
			}

			_ex_renderer = null;
			// Clearing the callback stops Update from sending end notifications after removal.
			_on_animation_end = null;
		}
		
		//	アニメーターのコントローラーを設定する
		public void setAnimation( RuntimeAnimatorController animatorController )
		{
			if( _animator == null )
			{
				return;
			}
			
		    if (animatorController != null)
			{
		        _animator.runtimeAnimatorController = animatorController;
				// A tiny step evaluates the new controller, so the state info is valid for an
				// immediate query.
				_animator.Update( 0.0001f );
			}
			else
			{
		        _animator.runtimeAnimatorController = null;
			}
			
		}
		
		//	ステータス名を指定してアニメーションさせる
		public void PlayAnimation( string status_name, string parameter_name )
		{
			//	Animatorを取得できていない状態では動かない
			if( _animator != null )
			{
			    // The integer parameter is reset to 0 first, then the named state restarts from
			    // time 0 on layer 0.
			    _animator.SetInteger( parameter_name, 0 );
			    _animator.Play( status_name, 0, 0.0f );
				//	pauseしているときにアニメーションを途中から再生させる場合、_time_stampを強制的に入れてstateInfoを更新させる
				_animator.Update( 0.0001f );
				
				//	終了フラグOFF
				_animation_end_called = false;
				_normalize_time = 0.0f;
				// This is read after the forced step, so it is the baseline Update compares
				// against.
				_start_time = _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
			}
		}
		
		public void SetAnimatorParamInt( string parameter_name, int parameter )
		{
			//	Animatorを取得できていない状態では処理をリターンする
			if( _animator == null )
			{
				return;
			}
			else
			{
				//	RuntimeAnimatorControllerを取得できていない状態で処理をすすめると、
				//	Animatorコントローラーが取得できておらず、"status1"というステータスが存在しない、
				//	というエラーが発生するので、リターンする
				if( _animator.runtimeAnimatorController == null )
				{
					return;
				}
			    _animator.SetInteger( parameter_name, parameter );
				//	steteチェンジが起きない場合、ループアニメーションが切り替わらないので、時間を進めない
				_animator.Update( 0.0f );
				
				//	終了フラグOFF
				_animation_end_called = false;
				_normalize_time = 0.0f;
				
				//	コールバックが呼ばれたタイミングで_start_timeを更新、stateが変わっていないということはanimation speedが0なので補正する
				_start_time = _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
			}
		}
		
		public void SetAnimationSpeed( float animation_speed )
		{
			//	Animatorを取得できていない状態では処理をリターンする
			if( _animator == null )
			{
				return;
			}
			else
			{
				_animator.speed = animation_speed;
			}
			
		}
		
		
		public void SetAnimationEndCallback( Callback on_animation_end )
		{
			//アニメーション終端時のコールバック
			_on_animation_end = on_animation_end;
		   
		}
		
		/// <summary>
		/// Requires _mesh_renderer to be set, and returns the renderer's world-space bounds.
		/// </summary>
		public Bounds GetBounds()
		{
			return _mesh_renderer.bounds;
		}
		
		//	メッシュレンダラーを外部から取得
		public SkinnedMeshRenderer GetSkinnedMeshRenderer()
		{
			return _mesh_renderer;
		}
		
		//	シェーダーの肌色を変更する処理
		public void SetSkinColor(Color skinColor)
		{
			

			// Renderer.materials returns this renderer's own material instances, so the change
			// stays on this part.
			Material[] mat = _mesh_renderer.materials;

			for(int material_index = 0; material_index < mat.Length; ++material_index)
			{
				IdolShaderSetter.SetSkinColor(mat[material_index],skinColor);
			}
		}
		
		public void SetIndividualLight(bool use_flag, Color light_color)
		{
			Material[] mat = _mesh_renderer.materials;

			for(int material_index = 0; material_index < mat.Length; ++material_index)
			{
				// The shader toggle is passed as a float, 1.0 for on and 0.0 for off. The light
				// color is written in both cases.
				if (use_flag == true)
				{
					IdolShaderSetter.SetUseIndividualLight(mat[material_index],1.0f);
				}
				else
				{
					IdolShaderSetter.SetUseIndividualLight(mat[material_index],0.0f);
				}
				IdolShaderSetter.SetIndividualLightColor(mat[material_index],light_color);
			}
		}

		public void SetSphereMapParam(bool use_original_param, Color color, float power)
		{
			//	マテリアル分ループさせる
			for(int mat_index = 0; mat_index < _mesh_renderer.materials.Length; ++mat_index)
			{
				//	スフィアマッププロパティを参照しているシェーダーを使用している場合のみ行う
				if( _mesh_renderer.materials[mat_index].HasProperty( "_SphereMapColor" ) && _mesh_renderer.materials[mat_index].HasProperty( "_SphereMappingPower" ) )
				{
					// Restoring reads the cached values at the same material index, so the
					// material count must match what init saw.
					if( use_original_param )
					{
						// Original値にするのであれば、値を参照してマテリアルに渡す
						IdolShaderSetter.SetSphereMapColor( _mesh_renderer.materials[mat_index], _mat_sphere_map_color[mat_index] );
						IdolShaderSetter.SetSphereMapPower( _mesh_renderer.materials[mat_index], _mat_sphere_map_power[mat_index] );
					}
					else
					{
						//色と強度を設定する
						IdolShaderSetter.SetSphereMapColor( _mesh_renderer.materials[mat_index], color );
						IdolShaderSetter.SetSphereMapPower( _mesh_renderer.materials[mat_index], power );
					}
				}
				//	スフィアマッププロパティを参照しているシェーダーを使用していないなら次のマテリアルへ
				else
				{
					continue;
				}
			}
		}
		
		public void SetAlpha( float alpha )
		{
			Material[] mat = _mesh_renderer.materials;
			
			for( int i = 0; i < mat.Length; ++i )
			{
				// Only the alpha of each material's main color changes, and RGB is kept.
				mat[i].color = 
				new Color(mat[i].color.r, mat[i].color.g, mat[i].color.b, alpha);
			}
		}
		
		//	指定した色、力、フレーム数でフラッシュさせる
		public void Flash( Color emission_color, float emission_power, float flash_time )
		{
			if( _flash_manager != null )
			{
				// Only the first material takes part in flashing. It is handed to the helper,
				// which Update advances every frame.
				_flash_manager.Initialize( _mesh_renderer.material, emission_color, emission_power, flash_time );
			}
		}
		
		public void SetFlashColor( Color emission_color, float emission_power )
		{
			// When _flash_enable is false the call is ignored, and the current emission stays as
			// it is.
			if( _flash_enable )
			{
				IdolShaderSetter.SetEmissionColor( _mesh_renderer.material, emission_color );
				IdolShaderSetter.SetEmissionPower( _mesh_renderer.material, emission_power );
			}
		}
		
		//	エミッション色と強さを元の値に戻す
		public void SetOriginalFlashColor()
		{
			IdolShaderSetter.SetEmissionColor( _mesh_renderer.material, _emission_color );
			IdolShaderSetter.SetEmissionPower( _mesh_renderer.material, _emission_power );
		}
		
		public void SetShader( Shader shader )
		{
			_mesh_renderer.material.shader = shader;
		}
		
		public void SetMeshVisible( bool value )
		{
			//	メインレンダラーの透明化
			_mesh_renderer.enabled = value;
			
			//	サブレンダラーの透明化
			for( int i = 0; i < _ex_renderer.Length; ++i )
			{
				// Null entries are skipped, but the array itself must be assigned.
				if( _ex_renderer[i] != null )
				{
					_ex_renderer[i].enabled = value;
				}
			}
		}

		
		//	ボーンマネージャーのボーン設定完了処理を呼ぶ
		public void InitializeBoneManager()
		{
			// No entry is skipped, so every manager in the array must be non-null.
			for( int i = 0; i < _bone_managers.Length; ++i )
			{
				_bone_managers[i].InitializeBones();
			}
		}
		
		//	パーツのPhysicsBoneRotationの動作ONOFF
		public void SetPhysicsBoneEnable( bool value )
		{
			for( int i = 0; i < _bone_managers.Length; ++i )
			{
				_bone_managers[i].enabled = value;
			}
		}
		
		//	スケール設定処理
		public virtual void SetScale( Vector3 scale )
		{
			// ベースでは処理なし
		}
		
		private void GetMaterialParam()
		{
			_mat_sphere_map_color = new List<Color>();
			_mat_sphere_map_power = new List<float>();
			
			// Cached values come from the material instances at init time, so later shader changes
			// do not update them.
			for( int i = 0; i < _mesh_renderer.materials.Length; ++i )
			{
				if( !_mesh_renderer.materials[i].HasProperty( "_SphereMapColor" ) || !_mesh_renderer.materials[i].HasProperty( "_SphereMappingPower" ) )
				{
					Color setColor = new Color( 0.0f, 0.0f, 0.0f, 0.0f );
					_mat_sphere_map_color.Add( setColor );
					_mat_sphere_map_power.Add( 0.0f );
				}
				else
				{
					_mat_sphere_map_color.Add( _mesh_renderer.materials[i].GetColor( "_SphereMapColor" ) );
					_mat_sphere_map_power.Add( _mesh_renderer.materials[i].GetFloat( "_SphereMappingPower" ) );
				}
			}
		}
		
		//	全てのパーツの設定を文字列で返す
		public string GetPartsSetting()
		{
			// 返す設定文字列
			string return_string = string.Empty;
			
			// シェーダーチェック用
			string shader_string = string.Empty;
			
			// シェーダーチェック用
			shader_string += "shader : " + _shader;
			
			return_string += shader_string;
			
			// ボーンリストチェック用
			return_string += "\nbone managers : ";
			// Each bone manager and each extra renderer is listed by its GameObject name on its
			// own line. The emission channels below are scaled from 0–1 to 0–255, so 0.5 prints as
			// 127.5.
			for( int i = 0; i < _bone_managers.Length; ++i )
			{
				return_string += "\n" + _bone_managers[i].gameObject.name;
			}
			
			// レンダラーリストチェック用
			return_string += "\nex renderer : ";
			for( int i = 0; i < _ex_renderer.Length; ++i )
			{
				return_string += "\n" + _ex_renderer[i].gameObject.name;
			}
			
			// エミッション色チェック用
			return_string += "\nemission color : "
							+ "R : " + ( _emission_color.r * 255.0f ) + "G : " + ( _emission_color.g * 255.0f ) + "B : " + ( _emission_color.b * 255.0f );
			
			// エミッション強さチェック用
			return_string += "\nemission power : " + _emission_power;
			
			// フード着用用
			return_string += "\nhood : " + _hood;
			
			//	フラッシュフラグ
			return_string += "\nflash enable : " + _flash_enable;
			
			return return_string;
		}
	}
}
