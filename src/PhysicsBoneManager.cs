/*
 * Records the local rotation of this object and its active child transforms each time
 * InitializeBones runs, replacing any earlier snapshot.
 */
using UnityEngine;

/// <summary>
/// 揺れ物ボーンの管理。InitializeBones でこのオブジェクト以下のボーンの現在の回転を揺れの基準として取り直す.
/// (この実行環境では物理演算をしないので、ボーンは基準姿勢のまま)
/// </summary>
public class PhysicsBoneManager : MonoBehaviour
{
	private Transform[] _bones;
	private Quaternion[] _base_rotations;

	// ボーンの基準姿勢を同期する
	public void InitializeBones()
	{
		_bones = GetComponentsInChildren<Transform>();
		_base_rotations = new Quaternion[_bones.Length];
		for(int i = 0; i < _bones.Length; i++){
			_base_rotations[i] = _bones[i].localRotation;
		}
	}
}
