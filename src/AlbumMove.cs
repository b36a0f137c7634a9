using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Parent of the album ring ("AlbumList"). The AlbumItem children read its flags and report
/// presses, releases, clicks and the item that reached the front; a click slides the list so the
/// clicked item comes to the centre.
/// </summary>
public class AlbumMove : MonoBehaviour
{
	/// <summary>
	/// Album list per mode; each entry's mdMi indexes m_albumSprite.
	/// </summary>
	public class AlbumData
	{
		public List<GameMusicData>[] m_albumModeData;
	}

	public AlbumData	m_albumData = new AlbumData();
	public Sprite[]		m_albumSprite;

	public bool		m_startFlag;
	public int		m_LRFlag;						// 0:停止 1:左へ移動 2:右へ移動
	public bool		m_mouseDownOKFlag;
	public bool		m_mouseAlbumImageDownFlag;
	public bool		m_entryFlag;
	public bool		m_lrButtonClickFlag;
	public bool		m_moveFlag;
	public bool		m_dialogFlag;
	public float	m_lrButtonClickBackPositionX;	// ボタン移動の残り距離
	public int		m_selectObjectNumber = -1;
	public int		m_albumFlagNumber;

	public string	m_selectSpriteName;
	public int		m_selectAlbumIndex;

	private float	m_moveSpeed = 6.0f;

	public AlbumMove GetMainScripts()
	{
		return this;
	}

	/// <summary>
	/// A click on the item at x starts a slide of -x, so that item ends at the centre.
	/// </summary>
	public void OnAlbumClickEvent(float x)
	{
		if (m_moveFlag || x == 0.0f)
		{
			return;
		}
		m_lrButtonClickBackPositionX = -x;
		m_LRFlag = (x > 0.0f) ? 1 : 2;
		m_moveFlag = true;
	}

	public void ItemMouseUpEvent()
	{
		m_mouseAlbumImageDownFlag = false;
	}

	/// <summary>
	/// The item now at the front: remembered as the selection.
	/// </summary>
	public void SelectAlbumInfo(string sprite, int obj, int index)
	{
		m_selectSpriteName = sprite;
		m_selectObjectNumber = obj;
		m_selectAlbumIndex = index;
	}

	void Update()
	{
		if (!m_moveFlag)
		{
			return;
		}
		float step = m_moveSpeed * Time.deltaTime;
		if (Mathf.Abs(m_lrButtonClickBackPositionX) <= step)
		{
			step = Mathf.Abs(m_lrButtonClickBackPositionX);
		}
		float move = (m_lrButtonClickBackPositionX > 0.0f) ? step : -step;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			child.position = new Vector3(child.position.x + move, child.position.y, child.position.z);
		}
		m_lrButtonClickBackPositionX -= move;
		if (m_lrButtonClickBackPositionX == 0.0f)
		{
			m_LRFlag = 0;
			m_moveFlag = false;
		}
	}
}
