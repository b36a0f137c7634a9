/*
 * Plain step classes, one for each kind of dance step. They hold public fields that
 * DanceMotionController reads in its matching Action method and passes on to
 * CharacterActionManager unchanged. The dispatch code and begin time come from
 * DanceMotionControlDataBase, and the dispatch code must match the class for the controller's cast
 * to succeed.
 */
using UnityEngine;

/// <summary>
/// 個別ライト設定のアニメーションコントロール
/// </summary>
public class DanceMotionControlDataSetIndividualLight : DanceMotionControlDataBase{
		
	public bool _enable;
	public Color _light_color;
		
	public DanceMotionControlDataSetIndividualLight(){}
		
};

public class DanceMotionControlDataSetSphereMapParam : DanceMotionControlDataBase{
		
	public bool _use_original_param;
	public float _power;
	public Color _color;
		
	public DanceMotionControlDataSetSphereMapParam (){}
		
};

public class DanceMotionControlDataFlashParts : DanceMotionControlDataBase{
		
	/// <summary>
	/// Passed as is to FlashParts together with the colour, power and duration.
	/// </summary>
	public int _parts_type;
	public Color _emission_color;
	public float _emission_power;
	public float _flash_time;
		
	public DanceMotionControlDataFlashParts (){}
		
};

/// <summary>
/// シンプルな移動モーション
/// </summary>
public class DanceMotionControlDataMoveDirectSimple : DanceMotionControlDataBase{
	public float _move_time;
	/// <summary>
	/// Passed to Move after _move_time.
	/// </summary>
	public float _interpolation_time;
	public Vector3 _move;
	public Vector3 _direct;
	
	public DanceMotionControlDataMoveDirectSimple (){}
};

/// <summary>
/// シンプルなカーブ移動モーション
/// </summary>
public class DanceMotionControlDataMoveCurveSimple : DanceMotionControlDataBase{
	public float _move_time;
	public Vector3 _end;
	public Vector3 _point1;
	public float _interpolation_time;
	
	public DanceMotionControlDataMoveCurveSimple (){}
};

/// <summary>
/// 座標だけ変更する
/// </summary>
public class DanceMotionControlDataSetPosition : DanceMotionControlDataBase{
	
	public Vector3 _position;
	
	public DanceMotionControlDataSetPosition(){}
	
};
