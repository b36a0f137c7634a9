/*
 * ITEM_TEXT rows follow TEXT_INDEX, and row 0's {0:D} needs an integer argument.
 */
using UnityEngine;

public class ItemTextData : MonoBehaviour {

	public enum TEXT_INDEX
	{
		ITEM_MAX=0,
		ITEM_MAX_INFINITY,
	};

	public static string[] ITEM_TEXT = new string[]
	{ 
		"最大所持数{0:D}個",
		"所持制限なし",
	};
}
