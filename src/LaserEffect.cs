/*
 * Holds the width, length, colour and billboard setting of one laser. SetLaserParam replaces all
 * five, and LaserEffectManager passes back the fields it does not change.
 */
using UnityEngine;

/// <summary>
/// レーザー１本の描画パラメータ.
/// </summary>
public class LaserEffect : MonoBehaviour
{
	public float _start_width = 1.0f;	// 始点側幅
	public float _end_width = 1.0f;		// 終点側幅
	public float _length = 1.0f;		// 長さ
	public Color _color = Color.white;	// 色
	public bool _bill_board = false;	// カメラに向けるか

	public void SetLaserParam(float start_width, float end_width, float length, Color color, bool bill_board)
	{
		_start_width = start_width;
		_end_width = end_width;
		_length = length;
		_color = color;
		_bill_board = bill_board;
	}
}
