/*
 * Wraps one renderer's material and mirrors the cyalume parameters into it. Each setter stores the
 * value and writes it to the shader property of matching name; each getter returns the stored
 * value without reading the material. Initialize must run before any setter.
 */
using UnityEngine;

/// <summary>
/// サイリウム(観客のペンライト)シェーダーのパラメータをマテリアルに設定する.
/// </summary>
public class CyalumeShaderParamSetter
{
	private Material _material;

	private Color _base_color;
	private float _wave_x;
	private float _wave_y;
	private float _wave_z;
	private float _wave_correction;
	private float _wave_pitch;
	private float _delay_by_distance;
	private float _bend;
	private int _swing_type;

	public void Initialize(Renderer renderer)
	{
		// renderer.material gives this renderer its own material instance, so these writes do not
		// affect other renderers that share the material.
		_material = renderer.material;
	}

	public void Remove()
	{
		_material = null;
	}

	public Color baseColor{
		get{ return _base_color; }
		set{ _base_color = value; _material.SetColor("_BaseColor", value); }
	}
	public float waveX{
		get{ return _wave_x; }
		set{ _wave_x = value; _material.SetFloat("_WaveX", value); }
	}
	public float waveY{
		get{ return _wave_y; }
		set{ _wave_y = value; _material.SetFloat("_WaveY", value); }
	}
	public float waveZ{
		get{ return _wave_z; }
		set{ _wave_z = value; _material.SetFloat("_WaveZ", value); }
	}
	public float waveCorrection{
		get{ return _wave_correction; }
		set{ _wave_correction = value; _material.SetFloat("_WaveCorrection", value); }
	}
	public float wavePitch{
		get{ return _wave_pitch; }
		set{ _wave_pitch = value; _material.SetFloat("_WavePitch", value); }
	}
	public float delayByDistance{
		get{ return _delay_by_distance; }
		set{ _delay_by_distance = value; _material.SetFloat("_DelayByDistance", value); }
	}
	public float bend{
		get{ return _bend; }
		set{ _bend = value; _material.SetFloat("_Bend", value); }
	}
	public int swingType{
		get{ return _swing_type; }
		// The int is written as a float property.
		set{ _swing_type = value; _material.SetFloat("_SwingType", value); }
	}
}
