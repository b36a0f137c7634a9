using UnityEngine;

/// <summary>
/// コントロールテキストの１ブロック.
/// </summary>
public class ControlBlock
{
	public string _block_name;		// ブロック名
	public string _control_text;	// ブロックの中身
}
