/*
 * Keeps named copies of effect objects under an effect object. AddChild instantiates a copy,
 * places it at zero local position with the given rotation, hides it, and records it with its
 * name. ShowChildObject turns on every copy with that name, so duplicate names show together.
 * HideChildObject hides all copies, GetActiveChild collects the shown ones, and Remove destroys
 * every copy and empties both lists.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 演出オブジェクトに追加する子オブジェクト(名前付き)の管理。追加した子は非表示で置き、ShowChildObject で表示する.
/// </summary>
public class EffectChildManager : MonoBehaviour
{
	/// <summary>
	/// Index i of this list and of _child_name_list describe the same child, so every add and clear
	/// changes both lists together.
	/// </summary>
	private List<GameObject> _child_list = new List<GameObject>();
	private List<string> _child_name_list = new List<string>();

	// 子を追加(元オブジェクトの複製を parent の下、無ければ自分の下に置く)
	public void AddChild(GameObject child_object, string child_name, Transform parent, Quaternion offset_rotation)
	{
		GameObject child = Instantiate(child_object);
		child.name = child_name;
		child.transform.SetParent(parent != null ? parent : transform);
		child.transform.localPosition = Vector3.zero;
		child.transform.localRotation = offset_rotation;
		child.SetActive(false);
		_child_list.Add(child);
		_child_name_list.Add(child_name);
	}

	public bool HasChild(string child_name)
	{
		return _child_name_list.Contains(child_name);
	}

	// 名前の子を表示
	public void ShowChildObject(string child_name)
	{
		for(int i = 0; i < _child_list.Count; i++){
			if(_child_name_list[i] == child_name){
				_child_list[i].SetActive(true);
			}
		}
	}

	// 全ての子を非表示
	public void HideChildObject()
	{
		for(int i = 0; i < _child_list.Count; i++){
			_child_list[i].SetActive(false);
		}
	}

	public List<GameObject> GetActiveChild()
	{
		List<GameObject> active_list = new List<GameObject>();
		for(int i = 0; i < _child_list.Count; i++){
			if(_child_list[i].activeSelf){
				active_list.Add(_child_list[i]);
			}
		}
		return active_list;
	}

	public void Remove()
	{
		for(int i = 0; i < _child_list.Count; i++){
			Destroy(_child_list[i]);
		}
		_child_list.Clear();
		_child_name_list.Clear();
	}
}
