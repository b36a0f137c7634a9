/*
 * Runs a timed emission flash on one material. Initialize stores the target and the flash settings
 * and sets the flash colour; Update must then be called each frame to raise the emission power and
 * lower it again. When the flash time is used up, Update restores the captured emission colour and
 * power and drops the material. Re-initializing with the material still held skips capturing the
 * originals again, so a restarted flash still returns to the look from before the first flash, not
 * to a mid-flash value.
 */
using UnityEngine;

/**
 * 割り込みで光らせるシェーダの処理
 */
public class FlashIdolShader {

	// デフォルトの光が強くなる時間
	private const float	DEFAULT_LIGHTING_TIME	=	0.1f;

	// パラメータ
	private Material	_flash_material;
	private Color		_emission_color;
	private float		_emission_power;
	private float		_flash_time;
	private float		_lighting_time;
	private float		_extinction_time;

	// オリジナルのパラメータ
	private Color		_original_emission_color;
	private float		_original_emission_power;

	private bool	_init_flag;
	private float	_time;

	//------------------------------------------------

	/**
	 * 初期化
	 */
	public void Initialize(
							Material flash_material,
							Color emission_color,
							float emission_power,
							float flash_time
					){
		// パラメータ
		bool	running	=	(flash_material != null && _flash_material == flash_material);
		_flash_material	=	flash_material;
		_emission_color	=	emission_color;
		_emission_power	=	emission_power;
		_flash_time		=	flash_time;

		// オリジナルのパラメータを取得
		if(!running){ GetOriginalParam(); }

		// The timer restarts at zero, so a restarted flash begins its rise again from no extra
		// power.
		_init_flag	=	true;
		_time		=	0.0f;

		// 点灯時間の調整
		SetLightingTime();

		// 色を設定
		IdolShaderSetter.SetEmissionColor(_flash_material, _emission_color);
	}

	/**
	 * 削除
	 */
	public void Remove(){
		_flash_material	=	null;
	}

	public void Update(){
		if(!_init_flag){ return; }

		if(_flash_material != null){
			_time	+=	Time.deltaTime;

			// The flash has two phases: a linear rise over _lighting_time, then a linear fall
			// until _flash_time is reached.
			if(_time < _lighting_time){
				// 明るくする
				Lighting(_time);
			}else if(_time < _flash_time){
				// 明るさを戻す
				Extinction(_time);
			}else{
				// Reached once _time is at or past _flash_time. Remove then nulls the material, so
				// later Update calls do nothing.
				IdolShaderSetter.SetEmissionColor(_flash_material, _original_emission_color);
				IdolShaderSetter.SetEmissionPower(_flash_material, _original_emission_power);

				Remove();
			}
		}
	}

	/**
	 * 点灯する時間の調整
	 */
	private void SetLightingTime(){
		// デフォルト値(0.1)を超えている場合は調整する
		if(_flash_time <= (DEFAULT_LIGHTING_TIME*2)){
			// Short flashes split evenly between rise and fall. For example, flash_time 0.15 gives
			// 0.075 up and 0.075 down, while flash_time 0.5 gives 0.1 up and 0.4 down.
			_lighting_time		=	_flash_time * 0.5f;
		}else{
			_lighting_time		=	DEFAULT_LIGHTING_TIME;
		}
		_extinction_time	=	_flash_time - _lighting_time;
	}

	/**
	 * オリジナルのパラメータを取得する
	 */
	private void GetOriginalParam(){
		// Must run before the flash colour is set in Initialize, because these are the values
		// written back when the flash ends.
		_original_emission_color	=	_flash_material.GetColor("_ClothesEmissionColor");
		_original_emission_power	=	_flash_material.GetFloat("_ClothesEmissionPower");
	}

	/**
	 * 点灯させる
	 */
	private void Lighting(float time){
		// For example, time 0.05 of a 0.1 lighting time gives param 0.5, so half of
		// _emission_power.
		float param	=	time / _lighting_time;
		IdolShaderSetter.SetEmissionPower(_flash_material, _emission_power * param);
	}

	/**
	 * 消灯させる
	 */
	private void Extinction(float time){
		// param runs from 0 to 1 over the fall, so the power drops linearly from _emission_power
		// toward zero.
		float param	=	(time - _lighting_time) / _extinction_time;
		IdolShaderSetter.SetEmissionPower(_flash_material, _emission_power * (1.0f-param));
	}
}
