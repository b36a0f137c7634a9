/*
 * Holds a single notification string, reached as Text[(int)TEXT_INDEX.PUSH], that is Text[0].
 */
using UnityEngine;

public class PushText 
{
	public enum TEXT_INDEX
	{
		PUSH,
	}


	public static string[] Text = new string[]
	{
		//PUSH
		"体力が全回復しました"
		
	};
}
