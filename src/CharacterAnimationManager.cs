/*
 * Builds a lookup from animation id to body motion id and face morph id out of a comma-separated
 * text asset, and answers queries with 0 for any id not in the table. Init must run before the
 * lookups; after remove, every lookup returns 0.
 */
using UnityEngine;
using System.Collections.Generic;

// --------------------------------------------------
// キャラクターのアニメーションID管理
// テキストは1行に「アニメーションID,身体のモーションID,表情のモーフID」(数字で始まらない行は読み飛ばす)
// --------------------------------------------------
public class CharacterAnimationManager
{
	private Dictionary<int, int[]> _animation_table;

	public CharacterAnimationManager()
	{
	}

	// --------------------------------------------------
	// 初期化
	// --------------------------------------------------
	public void Init(TextAsset animation_text)
	{
		_animation_table = new Dictionary<int, int[]>();

		string[] lines = animation_text.text.Split('\n');
		for(int i = 0; i < lines.Length; i++){
			// Trim removes the trailing carriage return of CRLF lines; lines with fewer than three
			// fields, or whose first three fields are not integers, are skipped, and any extra
			// fields are ignored.
			string[] values = lines[i].Trim().Split(',');
			int animation_id;
			int motion_id;
			int morph_id;
			if(values.Length < 3 || !int.TryParse(values[0], out animation_id) || !int.TryParse(values[1], out motion_id) || !int.TryParse(values[2], out morph_id)){
				continue;
			}
			_animation_table[animation_id] = new int[]{ motion_id, morph_id };
		}
	}

	// --------------------------------------------------
	// 削除
	// --------------------------------------------------
	public void remove()
	{
		if(_animation_table != null){
			_animation_table.Clear();
			_animation_table = null;
		}
	}

	// --------------------------------------------------
	// 身体のモーションID(未登録は0:ニュートラル)
	// --------------------------------------------------
	public int GetMotionID(int animation_id)
	{
		int[] ids;
		// Returns 0 both before Init and after remove, because the table is null then.
		if(_animation_table != null && _animation_table.TryGetValue(animation_id, out ids)){
			return ids[0];
		}
		return 0;
	}

	// --------------------------------------------------
	// 表情のモーフID(未登録は0:ニュートラル)
	// --------------------------------------------------
	public int GetMorphID(int animation_id)
	{
		int[] ids;
		if(_animation_table != null && _animation_table.TryGetValue(animation_id, out ids)){
			return ids[1];
		}
		return 0;
	}
}
