/*
 * Holds special-live condition text, with an empty first entry.
 */
using UnityEngine;

public class SpecialLiveData : MonoBehaviour
{
	public static string[] TextData = new string[] {
		string.Empty,
		"一定ランク以上を取得",
	};
}
