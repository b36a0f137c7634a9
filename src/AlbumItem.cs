/*
 * Drives one card of a six-card album carousel. Each card reads its slot number from its name,
 * links to a left and right neighbour in a fixed ring, and every LateUpdate derives its depth,
 * tint and fade from its horizontal distance to the centre. Press, release and click handling
 * share flags on the parent AlbumMove, so a release counts as a click only when the press was
 * short and the parent list did not move. With looping on, a card that drifts too far out jumps to
 * the other side and takes the image index next to its new neighbour, wrapping around the album
 * data list.
 */
using UnityEngine;

/********************

Albumã^Aôü©çÝÄÅô½çAIÆINVæÎIé³ðó¯Æéæ¤È^Ì 
ªô£²lÜÅÈÌÅSÌçïÌß12îÇf¨ºú¦»±ÅBîÇf¨¦ðXÉIÉíç¹Ä¢±ÅæZk
ÅŒ`Ö·¦ï¹Ä¢é
********************/

public class AlbumItem : MonoBehaviour {
	/// <summary>
	/// Slot number parsed from the object name in Start, e.g. "Album3" gives 3; it picks the
	/// neighbours and is compared with the parent's selected number.
	/// </summary>
	private	int					m_ObjectNumber;
	private	SpriteRenderer		m_sprite;
	/// <summary>
	/// Place of the shown image in the current album data list, not the sprite number; neighbours
	/// step from it by plus or minus 1 when a card wraps.
	/// </summary>
	public	int					m_albumIndex;
	
	private AlbumItem			m_albumMoveLeft;
	private AlbumItem			m_albumMoveRight;
	
	private string				m_albumBaseName = "Album";
	
	private bool				m_albumLoopFlag;
	
	/// <summary>
	/// Seconds since the press; grows in LateUpdate while the parent's press flag is set and must
	/// stay below m_clickBaseTime for a click.
	/// </summary>
	private float	m_clickTime;			// º½èüÔªü¿
	public float	m_clickBaseTime = 0.1f;	// ÌêlóüÔªü¿
	
	/// <summary>
	/// Parent x at the press, compared in OnMouseUp to tell a click from a drag.
	/// </summary>
	private float	m_backX;				// xÉÝèX²ÌÊu¦RIÉípEFð¢é
	
	public GameObject	m_targetLeft;
	public GameObject	m_targetRight;
	
	public AlbumMove	m_parents;
	// Use this for initialization
	void Awake () {
		
	}
	
	// Use this for initialization
	void Start () {
		m_parents			= GameObject.Find ("AlbumList").GetComponent<AlbumMove>();
		// Removes every "Album" from the name and converts the rest, so "Album2" yields 2; any
		// other leftover text makes Convert throw.
		m_ObjectNumber		= System.Convert.ToInt32(transform.name.Replace(m_albumBaseName, string.Empty));
		// Needs m_ObjectNumber set first, since the neighbour lookup switches on it.
		GameObjectTargetSetting();
		
		m_sprite			= transform.GetComponent<SpriteRenderer>();
	}
	
	void OnMouseDown () { 
		Debug.Log ("[OnMouseDown]" + m_parents.m_startFlag + " " + m_parents.m_LRFlag + " " + m_parents.m_mouseDownOKFlag  + " " + m_parents.m_mouseAlbumImageDownFlag);
		// A press is taken only once the parent has started, no left/right move or entry is
		// running, and no card already holds the press.
		if(m_parents.m_startFlag == true && 
			m_parents.m_LRFlag == 0 &&
			m_parents.m_mouseDownOKFlag == false &&
			m_parents.m_mouseAlbumImageDownFlag == false &&
			m_parents.m_entryFlag == false)	// ó¯tOOFF­Âã½É¼§ïêÎ
		{
			m_parents.m_mouseDownOKFlag = true;
			m_parents.m_mouseAlbumImageDownFlag = true;
			m_clickTime = 0.0f;
			m_backX = m_parents.transform.position.x;
		}
	}
	
	void OnMouseUp () {			
		if(m_parents.m_startFlag == true && m_parents.m_mouseDownOKFlag == true &&
			m_parents.m_lrButtonClickFlag == false && m_parents.m_moveFlag == false)	// ó¯tOON­Âã½é
		{
			m_parents.m_mouseDownOKFlag = false;
			
			m_parents.ItemMouseUpEvent();
			
			// A click needs m_clickTime above zero, so at least one LateUpdate must run between
			// press and release, and below m_clickBaseTime (0.1 s by default).
			if(m_clickTime != 0.0f && m_clickTime < m_clickBaseTime)
			{
				// The parent must have moved less than 0.0001 since the press; dragging the list
				// cancels the click.
				float subX = Mathf.Abs(m_parents.transform.position.x - m_backX);
				if(subX < 0.0001f && 
					m_parents.m_LRFlag == 0 &&
					m_parents.m_lrButtonClickBackPositionX == 0.0f)		// éìêÚ®·é©Atn_É¢éB
				{
					OnMouseClick();
				}
			}
			else {
				m_clickTime = 0.0f;
			}
		}
		else {
			// A refused release still clears the shared press state so the next press can start.
			m_parents.m_mouseDownOKFlag = false;
			m_parents.ItemMouseUpEvent();
			m_clickTime = 0.0f;
		}
	}
	
	void OnMouseClick()
	{
		// xZfrÅÍÈ¢
		Debug.Log("[OnMouseClick]");
		if(m_parents.m_startFlag == true && m_parents.m_dialogFlag == false)
		{
			Debug.Log("[OnMouseClick] : " + Mathf.Abs(this.transform.position.x));
			m_parents.OnAlbumClickEvent(this.transform.position.x);
		}
		// Reset whether or not the click was passed on, so an old time cannot count toward the
		// next release.
		m_clickTime = 0.0f;
	}
	
	void LateUpdate () {
		if(m_parents.m_startFlag == true)
		{
			if(m_parents.m_mouseDownOKFlag == true)
			{
				// The flag lives on the parent, so every card's timer runs during any press; only
				// the pressed card zeroed its own timer in OnMouseDown.
				m_clickTime += Time.deltaTime;
			}
			
			float set_x = transform.position.x;
			float distance = Vector3.Distance(new Vector3(0.0f, transform.position.y, transform.position.z), new Vector3(transform.position.x, transform.position.y, transform.position.z));
			// Depth is the horizontal distance over 3: x = 3 gives z = 1, x = -4.5 gives z = 1.5,
			// and past |x| = 6 the card is beyond the wrap limit of 2.
			float set_z = distance / (6.0f / 2.0f);
			// With looping on, a card past z = 2 on the right is placed 2 units left of the card
			// it links as its right neighbour, and a card on the left 2 units right of its left
			// neighbour.
			if(m_albumLoopFlag == true && set_z > 2.0f)
			{
				if(set_x > 0.0f)
				{
					Debug.Log("Move Left : " + transform.name + " -> " + set_x + ", " + set_z);
					
					set_x = m_targetRight.transform.position.x - 2.0f;
					distance = Vector3.Distance(new Vector3(0.0f, transform.position.y, transform.position.z), new Vector3(transform.position.x, transform.position.y, transform.position.z));
					set_z = distance / (6.0f / 2.0f);
					
					AlbumImageChange(false);	// æÊÏX
				}
				else if(set_x < 0.0f)
				{
					Debug.Log("Move Right" + transform.name + " -> " + set_x + ", " + set_z);
					
					set_x = m_targetLeft.transform.position.x + 2.0f;
					distance = Vector3.Distance(new Vector3(0.0f, transform.position.y, transform.position.z), new Vector3(transform.position.x, transform.position.y, transform.position.z));
					set_z = distance / (6.0f / 2.0f);
					
					AlbumImageChange(true);	// æÊÏX
				}
			}
			
			transform.position = new Vector3(set_x, transform.position.y, set_z);
			
			// Reports this card when it sits within local depth 0.333333 and shows a sprite;
			// skipped while the parent's selected number already equals this card's.
			if(m_parents.m_selectObjectNumber != m_ObjectNumber)
			{
				if(transform.localPosition.z < 0.333333f && m_sprite.sprite != null)
				{
					// GubZsi
					// ÈÉ©ÍÉßÄ¢é©
					// ÊÉ â§± ô ¤ð¦Ç· éÓÉÚü·
					m_parents.SelectAlbumInfo(m_sprite.sprite.name, m_ObjectNumber, m_albumIndex);
					
				}
			}
			
	
			
			// Tint and fade use the same depth value written into the position.
			ChangeColor(set_z);
			
	
			
			
	
			// LateUpdateÉæNgÌð©Á¹éARXg­ôÉ¨¢Äâ·­È¶ÄÝ·
			this.transform.LookAt(transform.position + Camera.main.transform.rotation * Vector3.forward, 
				Camera.main.transform.rotation * Vector3.up);
			// ª¼ * * abc abcÌÓÉþ·éÌÍú° ªÊu
		}
	}
	
	/// <summary>
	/// Brightness falls in steps: below 0.333333 full, below 0.999999 0.6, otherwise 0.44. Alpha
	/// stays 1 up to 1.333333 and then falls linearly, e.g. z = 1.833333 gives 0.5; past 2.333333
	/// the offset is set to 0 and alpha is 1 again.
	/// </summary>
	private void ChangeColor(float _argZ)
	{
		float col = 1.0f;
		float targetCol = 1.0f;
		if(_argZ < 0.333333f)
		{
			col = 1.0f;
		}
		else if(_argZ < 0.999999f)
		{
			col = 0.6f;
		}
		else if(_argZ < 1.666666f)
		{
			col = 0.44f;
		}
		else{
			col = 0.44f;
		}
		
		if(_argZ > 1.333333f)
		{
			targetCol = _argZ - 1.333333f;
			if(targetCol > 1.0f)
			{
				targetCol = 0.0f;
			}
			targetCol = 1.0f - targetCol;
		}
		
		m_sprite.color = new Color(col, col, col, targetCol);
	}
	
	/// <summary>
	/// Returns null when the card shows no sprite.
	/// </summary>
	public string GetAlbumSpriteName()
	{
		string albumSpriteName = null;
	
		if(m_sprite.sprite != null)
		{
			albumSpriteName = m_sprite.sprite.name;
		}
		return albumSpriteName;
	}
		
	// ÊLøoµ®ê
	public void SetAlbumLoop(bool _argLoopFlag)
	{
		// Turns on the edge wrap done in LateUpdate.
		m_albumLoopFlag = _argLoopFlag;
	}
	
	/// <summary>
	/// Fills only a card lying exactly at -_argPosX or +_argPosX, by float equality. The left end
	/// takes its right neighbour's index minus 1, below 0 wrapping to the last entry; the right end
	/// takes its left neighbour's index plus 1, past the end wrapping to 0. With 10 entries a right
	/// neighbour at 0 gives 9, so neighbours must already hold their index.
	/// </summary>
	public void InitAlbumImageChange(float _argPosX)
	{
		int targetNum;
		if(transform.position.x == -_argPosX)	// ^[Q bNII
		{
			targetNum = m_albumMoveRight.GetAlbumSpriteIndex() - 1;
			
				if(targetNum < 0)
				{
					targetNum = m_parents.GetMainScripts().m_albumData.m_albumModeData[m_parents.m_albumFlagNumber].Count - 1;
				}
				Debug.Log("[InitAlbumImageChange] - : " + targetNum);
				SetSprite(m_parents.GetMainScripts().m_albumData.m_albumModeData[m_parents.m_albumFlagNumber][targetNum].mdMi, targetNum);// \¦
		}
		else if(transform.position.x == _argPosX)	// ^[QEbNII
		{
			targetNum = m_albumMoveLeft.GetAlbumSpriteIndex() + 1;
			
			
				if(targetNum > m_parents.GetMainScripts().m_albumData.m_albumModeData[m_parents.m_albumFlagNumber].Count - 1)
				{
					targetNum = 0;
				}
				Debug.Log("[InitAlbumImageChange] + : " + targetNum);
				SetSprite(m_parents.GetMainScripts().m_albumData.m_albumModeData[m_parents.m_albumFlagNumber][targetNum].mdMi, targetNum);// \¦



		}
		else
		{
			Debug.Log("[InitAlbumImageChange] else : ");
		}
	}
	
	/// <summary>
	/// false gives the neighbour-minus-1 image used when wrapping left, true the plus-1 image, with
	/// the same wrap-around as InitAlbumImageChange.
	/// </summary>
	private void AlbumImageChange(bool _argLRFlag)
	{
		Debug.Log("[AlbumImageChange] ===========================");
		int targetNum;
		if(_argLRFlag == false)	// ^[AD
		{
			targetNum = m_albumMoveRight.GetAlbumSpriteIndex() - 1;
			
				if(targetNum < 0)
				{
					targetNum = m_parents.GetMainScripts().m_albumData.m_albumModeData[m_parents.m_albumFlagNumber].Count - 1;
				}
				
				SetSprite(m_parents.GetMainScripts().m_albumData.m_albumModeData[m_parents.m_albumFlagNumber][targetNum].mdMi, targetNum);// \¦
			
			
		}
		else{
			
			targetNum = m_albumMoveLeft.GetAlbumSpriteIndex() + 1;
			
			
				if(targetNum > m_parents.GetMainScripts().m_albumData.m_albumModeData[m_parents.m_albumFlagNumber].Count - 1)
				{
					targetNum = 0;
				}

				SetSprite(m_parents.GetMainScripts().m_albumData.m_albumModeData[m_parents.m_albumFlagNumber][targetNum].mdMi, targetNum);// \¦
			
		}
	}
	
	public void SetSprite(int _argSpriteNumber, int _argIndexNumber)
	{

		
		Debug.Log("[SetSprite] : " + _argSpriteNumber);
		// The first argument picks the sprite from the parent's array; the second is the entry's
		// place in the data list, which neighbours step from.
		m_sprite.sprite = m_parents.m_albumSprite[_argSpriteNumber];
		m_albumIndex = _argIndexNumber;
	}
	
	public Sprite GetSprite()
	{
		// eæð©ç¹ãÍÈ¢ÆSprite@­Xß  
		return m_sprite.sprite;
	}
	
	public void SetSpriteNull()
	{
		// eæð©ç¹ãÍÈ¢ÆSprite@­Xß  
		m_sprite.sprite = null;
	}
	
	public int GetAlbumSpriteIndex()
	{
		return m_albumIndex;
	}
	
	/// <summary>
	/// The links form one ring, going right 0, 1, 2, 3, 5, 4 and back to 0, with left links running
	/// the other way; any other number keeps the Inspector values.
	/// </summary>
	private void GameObjectTargetSetting()
	{
		switch(m_ObjectNumber)
		{
			case 0:
				m_targetLeft = GameObject.Find ("3DObject/AlbumData/AlbumList/Album4");
				m_targetRight = GameObject.Find ("3DObject/AlbumData/AlbumList/Album1");
				break;
				
			case 1:
				m_targetLeft = GameObject.Find ("3DObject/AlbumData/AlbumList/Album0");
				m_targetRight = GameObject.Find ("3DObject/AlbumData/AlbumList/Album2");
				break;
				
			case 2:
				m_targetLeft = GameObject.Find ("3DObject/AlbumData/AlbumList/Album1");
				m_targetRight = GameObject.Find ("3DObject/AlbumData/AlbumList/Album3");
				break;
				
			case 3:
				m_targetLeft = GameObject.Find ("3DObject/AlbumData/AlbumList/Album2");
				m_targetRight = GameObject.Find ("3DObject/AlbumData/AlbumList/Album5");
				break;
				
			case 4:
				m_targetLeft = GameObject.Find ("3DObject/AlbumData/AlbumList/Album5");
				m_targetRight = GameObject.Find ("3DObject/AlbumData/AlbumList/Album0");
				break;
				
			case 5:
				m_targetLeft = GameObject.Find ("3DObject/AlbumData/AlbumList/Album3");
				m_targetRight = GameObject.Find ("3DObject/AlbumData/AlbumList/Album4");
				break;
				
		}
		m_albumMoveLeft = m_targetLeft.GetComponent<AlbumItem>();
		m_albumMoveRight = m_targetRight.GetComponent<AlbumItem>();
	}
	




}
