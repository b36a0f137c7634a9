/*
 * Turns CRC list text into a map from full asset URL to CRC, and gives the local file path for
 * that list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// アセット更新のCRCリスト
/// </summary>
public class LoadingScene
{
	// ローカルに保存するCRCリストのパス
	public static string CRC_LIST_TEXT_PATH = Application.persistentDataPath + "/crclist.txt";

	/// <summary>
	/// CRCリストの文字列（"パス,CRC;" の並び、"[Ver.XX]" の行は飛ばす）を
	/// アセットURL＋パスをキーとする辞書にする
	/// </summary>
	public static void SetUpdateList( string text, out Dictionary<string, uint> list )
	{
		list = new Dictionary<string, uint>();
		string assetUrl = SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl;
		string[] lines = text.Split( ';' );
		for( int i = 0; i < lines.Length; i++ )
		{
			string line = lines[i].Trim();
			if( line.Length == 0 || line.StartsWith( "[" ) )
			{
				continue;
			}
			string[] values = line.Split( ',' );
			uint crc;
			if( values.Length < 2 || ! uint.TryParse( values[1].Trim(), out crc ) )
			{
				continue;
			}
			// For "a/b.unity3d,123" the key is assetUrl + "a/b.unity3d" and the value is 123. A
			// repeated path keeps its last CRC, and a line with no comma or a non-numeric CRC is
			// skipped.
			list[assetUrl + values[0].Trim()] = crc;
		}
	}
}
