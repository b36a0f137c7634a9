/*
 * Picks a {body motion ID, face morph ID} pair from CSV tables in Resources and applies it to a 3D
 * character adapter. Each table is parsed on its first lookup into a dictionary keyed by its
 * leading columns joined with commas, then cached. Lookups return a new two-element array, so
 * callers cannot alter the cache.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 3Dキャラクターのモーション選択。場面と性格(とアイドル)から {身体のモーションID, 表情のモーフID} を選ぶ.
/// 表は Resources の TextAsset/MotionSelect/ にあるCSV(数字で始まらない行は読み飛ばす).
///   MotionData:            場面,性格,アイドルID(0は全員共通),身体,表情
///   MotionPersonalityData: 組み合わせID,性格,身体,表情
/// 該当が無ければ {0,0}(ニュートラル).
/// </summary>
public static class MotionSelectScript
{
	private const string MOTION_DATA_PATH = "TextAsset/MotionSelect/MotionData";
	private const string MOTION_PERSONALITY_DATA_PATH = "TextAsset/MotionSelect/MotionPersonalityData";

	private static Dictionary<string, int[]> _motion_table;
	private static Dictionary<string, int[]> _personality_table;

	// 場面のモーション(アイドル専用の行が無ければ共通の行)
	public static int[] getMotionData(int scene, int personality, int idol)
	{
		if(_motion_table == null){
			_motion_table = LoadTable(MOTION_DATA_PATH, 3);
		}
		int[] ids;
		// The idol-specific key is tried first; e.g. scene 5, personality 2, idol 7 looks up
		// "5,2,7" and then "5,2,0".
		if(_motion_table.TryGetValue(scene + "," + personality + "," + idol, out ids) || _motion_table.TryGetValue(scene + "," + personality + ",0", out ids)){
			return new int[]{ ids[0], ids[1] };
		}
		return new int[]{ 0, 0 };
	}

	// 性格ごとのモーション
	public static int[] getMotionPersonalityData(int id, int personality)
	{
		if(_personality_table == null){
			_personality_table = LoadTable(MOTION_PERSONALITY_DATA_PATH, 2);
		}
		int[] ids;
		if(_personality_table.TryGetValue(id + "," + personality, out ids)){
			return new int[]{ ids[0], ids[1] };
		}
		return new int[]{ 0, 0 };
	}

	public static void Set3DCharMotion(Load3dCharAdapter adapter, int motion, int personality, int idol)
	{
		int[] ids = getMotionData(motion, personality, idol);
		adapter.SetAnimationAndFace(ids[0], ids[1]);
	}

	public static void Set3DCharPersonalityMotion(Load3dCharAdapter adapter, int id, int personality)
	{
		int[] ids = getMotionPersonalityData(id, personality);
		adapter.SetAnimationAndFace(ids[0], ids[1]);
	}

	// 先頭 key_count 列をキー、続く2列を値にした表
	private static Dictionary<string, int[]> LoadTable(string path, int key_count)
	{
		Dictionary<string, int[]> table = new Dictionary<string, int[]>();
		TextAsset text = Resources.Load(path) as TextAsset;
		// A missing asset yields an empty table, so every lookup returns {0,0}; that empty table
		// is cached, so the asset is not loaded again.
		if(text == null || text.text == null){
			return table;
		}
		string[] lines = text.text.Split('\n');
		for(int i = 0; i < lines.Length; i++){
			string[] values = lines[i].Trim().Split(',');
			// Rows with too few columns or any non-integer among the first key_count+2 columns are
			// skipped, which drops header lines; extra columns are ignored.
			if(values.Length < key_count + 2){
				continue;
			}
			int[] numbers = new int[key_count + 2];
			bool valid = true;
			for(int j = 0; j < numbers.Length; j++){
				valid &= int.TryParse(values[j].Trim(), out numbers[j]);
			}
			if(!valid){
				continue;
			}
			string key = numbers[0].ToString();
			for(int j = 1; j < key_count; j++){
				key += "," + numbers[j];
			}
			// A later row with the same key overwrites the earlier one.
			table[key] = new int[]{ numbers[key_count], numbers[key_count + 1] };
		}
		return table;
	}
}
