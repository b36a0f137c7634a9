/*
 * Parses dance control text into motion commands, lip-sync keys and a list of material names to
 * load. ParseText strips comments, line breaks and tabs and splits on ';'. For each command it
 * takes the keyword before '(' and the comma-separated arguments inside, with inner parentheses
 * dropped. ParseCommand reads these arguments in order through a shared cursor and stores either a
 * typed motion record, with its numeric kind and start time, or a lip-sync entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// キャラクターのダンス用アニメーションデータ(ダンスモーションとリップシンク).
/// 書式: コマンド(開始時間,引数...); を並べたもの。ベクトルは (x,y,z)、色は (r,g,b,a) を0～255で書く。コメントは /* */ と //.
///   PlayAnimation(t,status)                     Move(t,move_time,(move),(direct),move_animation)
///   MoveSimple(t,move_time,(move))              MoveCurve(t,move_time,interpolation_time,(end),(point1),move_animation)
///   ChangeMaterial(t,material_name)             SetIndividualLight(t,enable,(color))
///   SetSphereMapParam(t,use_original,power,(color))  FlashParts(t,parts_type,(color),power,flash_time)
///   MoveDirectSimple(t,move_time,interpolation_time,(move),(direct))
///   MoveCurveSimple(t,move_time,interpolation_time,(end),(point1))
///   SetPosition(t,(position))                   LipSync(t,type,weight)
/// </summary>
public class DanceAnimationData
{
	/// <summary>
	/// This name restores the original material, so it is not added to the load list.
	/// </summary>
	private const string ORIGINAL_MATERIAL = "ORIGINAL_MATERIAL";

	public List<DanceMotionControlDataBase> _motion_data_list = new List<DanceMotionControlDataBase>();	// ダンスモーション
	public List<LipSyncAnimationData> _lipsync_data_list = new List<LipSyncAnimationData>();			// リップシンク
	/// <summary>
	/// Each name appears once, in order of first use.
	/// </summary>
	public List<string> _material_name_list = new List<string>();										// 使用するマテリアル名(ロード用)

	/// <summary>
	/// Argument array of the command being parsed. Each Read method consumes one element and
	/// advances _arg_index.
	/// </summary>
	private string[] _args;
	private int _arg_index;

	public DanceAnimationData()
	{
	}

	//! テキストを解析する
	public void ParseText(string text)
	{
		ControlParsing control_parsing = new ControlParsing();
		string[] commands = control_parsing.RemoveIndent(control_parsing.RemoveComment(text)).Split(';');

		for(int i = 0; i < commands.Length; i++){
			string command = commands[i].Trim();
			int open = command.IndexOf('(');
			int close = command.LastIndexOf(')');
			// open <= 0 also rejects a '(' with no keyword before it. Blank pieces, such as the
			// one after the last ';', are skipped without logging.
			if(open <= 0 || close < open){
				if(command.Length > 0){
					Debug.Log("Dance animation parse error : " + command);
				}
				continue;
			}
			string keyword = command.Substring(0, open).Trim();
			// Dropping the inner parentheses flattens vectors into the list. For example
			// "Move(1.5,2,(1,0,0),(0,0,1),3)" yields nine values: the time, move_time, six vector
			// components and the animation.
			_args = command.Substring(open + 1, close - open - 1).Replace("(", string.Empty).Replace(")", string.Empty).Split(',');
			_arg_index = 0;
			ParseCommand(keyword);
		}
		_args = null;
	}

	//! 削除
	public void Remove()
	{
		if(_motion_data_list != null){
			_motion_data_list.Clear();
			_motion_data_list = null;
		}
		if(_lipsync_data_list != null){
			_lipsync_data_list.Clear();
			_lipsync_data_list = null;
		}
		if(_material_name_list != null){
			_material_name_list.Clear();
			_material_name_list = null;
		}
	}

	private void ParseCommand(string keyword)
	{
		// Every command starts with its start time.
		float time = ReadFloat();

		switch(keyword){
		case "Move":{
			DanceMotionControlDataMove data = new DanceMotionControlDataMove();
			data._move_time = ReadFloat();
			data._move = ReadVector3();
			data._direct = ReadVector3();
			data._move_animation = ReadInt();
			// The number passed here becomes _type, following the kind list in
			// DanceMotionControlDataBase.
			AddMotion(data, 1, time);
			break;
		}
		case "MoveSimple":{
			DanceMotionControlDataMoveSimple data = new DanceMotionControlDataMoveSimple();
			data._move_time = ReadFloat();
			data._move = ReadVector3();
			AddMotion(data, 2, time);
			break;
		}
		case "MoveCurve":{
			DanceMotionControlDataMoveCurve data = new DanceMotionControlDataMoveCurve();
			data._move_time = ReadFloat();
			data._interpolation_time = ReadFloat();
			data._end = ReadVector3();
			data._point1 = ReadVector3();
			data._move_animation = ReadInt();
			AddMotion(data, 3, time);
			break;
		}
		case "PlayAnimation":{
			DanceMotionControlDataPlayAnim data = new DanceMotionControlDataPlayAnim();
			data._animation_status = ReadInt();
			AddMotion(data, 4, time);
			break;
		}
		case "ChangeMaterial":{
			DanceMotionControlDataChangeMaterial data = new DanceMotionControlDataChangeMaterial();
			// The material name is read as raw text, not parsed as a number.
			data._material_name = _args[_arg_index++].Trim();
			if(data._material_name != ORIGINAL_MATERIAL && !_material_name_list.Contains(data._material_name)){
				_material_name_list.Add(data._material_name);
			}
			AddMotion(data, 5, time);
			break;
		}
		case "SetIndividualLight":{
			DanceMotionControlDataSetIndividualLight data = new DanceMotionControlDataSetIndividualLight();
			data._enable = ReadBool();
			data._light_color = ReadColor();
			AddMotion(data, 6, time);
			break;
		}
		case "SetSphereMapParam":{
			DanceMotionControlDataSetSphereMapParam data = new DanceMotionControlDataSetSphereMapParam();
			data._use_original_param = ReadBool();
			data._power = ReadFloat();
			data._color = ReadColor();
			AddMotion(data, 7, time);
			break;
		}
		case "FlashParts":{
			DanceMotionControlDataFlashParts data = new DanceMotionControlDataFlashParts();
			data._parts_type = ReadInt();
			data._emission_color = ReadColor();
			data._emission_power = ReadFloat();
			data._flash_time = ReadFloat();
			AddMotion(data, 8, time);
			break;
		}
		case "MoveDirectSimple":{
			DanceMotionControlDataMoveDirectSimple data = new DanceMotionControlDataMoveDirectSimple();
			data._move_time = ReadFloat();
			data._interpolation_time = ReadFloat();
			data._move = ReadVector3();
			data._direct = ReadVector3();
			AddMotion(data, 9, time);
			break;
		}
		case "MoveCurveSimple":{
			DanceMotionControlDataMoveCurveSimple data = new DanceMotionControlDataMoveCurveSimple();
			data._move_time = ReadFloat();
			data._interpolation_time = ReadFloat();
			data._end = ReadVector3();
			data._point1 = ReadVector3();
			AddMotion(data, 10, time);
			break;
		}
		case "SetPosition":{
			DanceMotionControlDataSetPosition data = new DanceMotionControlDataSetPosition();
			data._position = ReadVector3();
			AddMotion(data, 11, time);
			break;
		}
		case "LipSync":{
			LipSyncAnimationData data = new LipSyncAnimationData();
			data._time = time;
			data._type = ReadInt();
			data._weight = ReadFloat();
			_lipsync_data_list.Add(data);
			break;
		}
		default:
			// An unknown keyword is logged and ignored, and the time already read is discarded.
			Debug.Log("Dance animation unknown command : " + keyword);
			break;
		}
	}

	private void AddMotion(DanceMotionControlDataBase data, int type, float time)
	{
		data._type = type;
		data._begin_time = time;
		_motion_data_list.Add(data);
	}

	private float ReadFloat()
	{
		// InvariantCulture keeps '.' as the decimal point on any device locale. A malformed number
		// throws FormatException.
		return float.Parse(_args[_arg_index++].Trim(), CultureInfo.InvariantCulture);
	}

	private int ReadInt()
	{
		return int.Parse(_args[_arg_index++].Trim(), CultureInfo.InvariantCulture);
	}

	// 1/0 または true/false
	private bool ReadBool()
	{
		string value = _args[_arg_index++].Trim();
		// Any value other than "1" or "true" (in any case) reads as false.
		return value == "1" || value.ToLower() == "true";
	}

	private Vector3 ReadVector3()
	{
		// C# evaluates arguments left to right, so x, y and z are read in that order.
		return new Vector3(ReadFloat(), ReadFloat(), ReadFloat());
	}

	// 0～255 を 0～1 に
	private Color ReadColor()
	{
		// For example (255,128,0,255) gives (1, about 0.502, 0, 1).
		return new Color(ReadFloat() / 255.0f, ReadFloat() / 255.0f, ReadFloat() / 255.0f, ReadFloat() / 255.0f);
	}
}
