/*
 * A motion command that switches to the material named in _material_name.
 */
using UnityEngine;

/// <summary>
/// マテリアル変更(種別5)。"ORIGINAL_MATERIAL" で元のマテリアルに戻す.
/// </summary>
public class DanceMotionControlDataChangeMaterial : DanceMotionControlDataBase{

	public string _material_name;

	public DanceMotionControlDataChangeMaterial(){}

};
