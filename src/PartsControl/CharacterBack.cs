/*
 * Runs the shared part setup from CharacterPartsBase when Unity wakes this back part component.
 */
using UnityEngine;

namespace PartsControl
{
	public class CharacterBack : CharacterPartsBase
	{
		//---------------------------------------------------------------------
		// 初期化用関数
		//---------------------------------------------------------------------
		//スタートアップ
		private void Awake()
		{
			init();
		}
	}
}
