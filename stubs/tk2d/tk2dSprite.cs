// Stand-in for 2D Toolkit's sprites (tk2dBaseSprite, tk2dSprite, tk2dSlicedSprite, tk2dClippedSprite) and sprite collections.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A sprite collection. No atlas is here: a name asked for is added to the collection and given the next id.</summary>
public class tk2dSpriteCollectionData : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();

	public int GetSpriteIdByName(string spriteName)
	{
		int id = spriteNames.IndexOf(spriteName);
		if (id < 0) { spriteNames.Add(spriteName); id = spriteNames.Count - 1; }
		return id;
	}
}

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dBaseSprite : MonoBehaviour
{
	private tk2dSpriteCollectionData m_collection;
	private int m_spriteId = -1;
	public Color color = Color.white;

	/// <summary>The collection in use; a sprite placed without one (its asset isn't here) gets a blank one with no name.</summary>
	public tk2dSpriteCollectionData Collection
	{
		get
		{
			if (m_collection == null) m_collection = new tk2dSpriteCollectionData();
			return m_collection;
		}
	}

	public int spriteId
	{
		get { return m_spriteId; }
		set { m_spriteId = value; }
	}

	/// <summary>The sprite shown (name null before any is set).</summary>
	public tk2dSpriteDefinition CurrentSprite
	{
		get
		{
			List<string> names = Collection.spriteNames;
			return new tk2dSpriteDefinition { name = m_spriteId >= 0 && m_spriteId < names.Count ? names[m_spriteId] : null };
		}
	}

	public int GetSpriteIdByName(string name) { return Collection.GetSpriteIdByName(name); }
	public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }
	public bool SetSprite(string spriteName) { spriteId = GetSpriteIdByName(spriteName); return true; }
	public void UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection) { m_collection = spriteCollection; }
}

public class tk2dSprite : tk2dBaseSprite { }
public class tk2dSlicedSprite : tk2dBaseSprite { }
public class tk2dClippedSprite : tk2dBaseSprite { }
