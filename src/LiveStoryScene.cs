using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ライブストーリー画面（"Scripts" に付く）。ゲスト選択の人数を管理する。
/// </summary>
public class LiveStoryScene : MonoBehaviour {

	// リストのドラッグ中フラグ（ドラッグ終わりのクリックで選択しない）
	public bool			m_DragFlag = false;
	// 選択したゲストのインデックス（選んだ順）
	public List<int>	m_friendSelectNumberIndex = new List<int>();

	// 選択できるゲストの最大数
	private int			m_friendSelectMaxNumber = 1;
	// 選択中のゲストの数
	private int			m_friendSelectNowNumber = 0;
	// 残り選択可能数の表示
	private int			m_friendNumber = 1;
	// アイコンの読み込みが終わったゲスト
	private List<int>	m_iconLoadIndex = new List<int>();

	public int GetFriendSelectMaxNumber()
	{
		return m_friendSelectMaxNumber;
	}

	public int GetFriendSelectNowNumber()
	{
		return m_friendSelectNowNumber;
	}

	public void SetFriendSelectNowNumber(int number)
	{
		m_friendSelectNowNumber = number;
	}

	/// <summary>
	/// 残り選択可能数を表示する
	/// </summary>
	public void SetFriendNumber(int number)
	{
		m_friendNumber = number;
		GameObject numberObj = GameObject.Find("UICamera/Anchor/FriendSelect/F_FriendNumber");
		if(numberObj != null && numberObj.GetComponent<tk2dTextMesh>() != null)
		{
			numberObj.GetComponent<tk2dTextMesh>().text = string.Empty + m_friendNumber;
		}
	}

	/// <summary>
	/// ゲストのアイコン読み込み完了
	/// </summary>
	public void IconLoadEvent(int index)
	{
		if(!m_iconLoadIndex.Contains(index))
		{
			m_iconLoadIndex.Add(index);
		}
	}
}
