/*
 * Loads one editable 3D character through the scene's ObjectManager3D. Init must run first to find
 * that manager. Load then releases any earlier character, builds a wardrobe and profile from
 * ModelData (or fixed defaults when it is null), and asks the manager to create the character.
 * Creation finishes in LoadEnd, which sets the load flag, applies the stored position and parent,
 * and calls the caller's callback.
 */
using UnityEngine;

public class Load3dCharAdapter {
	public delegate void onComplete ();

	private onComplete m_callback;

	private ObjectManager3D m_objectManager3D = null;
	private GameCharacterManager m_gameCharacterManager = null;

	private bool m_loadCheck = false;
	private Vector3 m_pos;
	private GameObject m_parent;
	
	private FashionCoordinate m_fashion = null;
	private CharacterProfile m_charProf = null;

	public Load3dCharAdapter () {

	}
	
	public void Init () {
		// Looks the manager up by its hierarchy path; if no object is there, Find returns null and
		// this line throws.
		m_objectManager3D = GameObject.Find ("3DObject/ObjectManager3D").GetComponent<ObjectManager3D> ();
	}

	public void LoadInit (ModelData modelData) {
		m_fashion = new FashionCoordinate ();
		m_charProf = new CharacterProfile ();

		if (modelData == null) {
			CharacterPartsData partsData_0 = new CharacterPartsData ();
			CharacterPartsData partsData_1 = new CharacterPartsData ();
			CharacterPartsData partsData_2 = new CharacterPartsData ();
			CharacterPartsData partsData_3 = new CharacterPartsData ();
			// The variable numbers differ from the wardrobe slots: partsData_2 goes to bottoms and
			// partsData_1 goes to socks.
			partsData_0.Initialize (0, 1, 6);
			partsData_1.Initialize (2, 1, 3);
			partsData_2.Initialize (1, 1, 2);
			partsData_3.Initialize (3, 1, 4);

			//设置衣橱
			//						  top    bottoms   socks    shose
			m_fashion.Initialize (partsData_0, partsData_2, partsData_1, partsData_3, 0);
			m_charProf.init (40, "char", 1, 1.0f, new Vector3 (1, 1, 1), new Vector3 (1, 1, 1), new Vector3 (1, 1, 1), new int[]{ 6, 2, 3, 4 });
		} else {
			CharacterPartsData[] partsData = new CharacterPartsData[4];
			int[] id = new int[]{ 0, 1, 2, 3 };
			// A slot whose mdDi entry is 0 stays null and reaches the wardrobe as an empty part.
			// mdDi and mdDst need at least four entries.
			for (int i = 0; i < partsData.Length; i++) {
				partsData [i] = null;
				if (modelData.mdDi [i] != 0) {
					partsData [i] = new CharacterPartsData ();
					partsData [i].Initialize (id [i], modelData.mdDi [i], modelData.mdDst [i]);
					Debug.Log("i = " + i);
				}
			}

			for (int i = 0; i < modelData.mdDi.Length; i++) {
				Debug.Log ("a = " + modelData.mdDi [i] + " b = " + modelData.mdDst [i]);
			}
			for (int i = 0; i < modelData.mdIst.Length; i++) {
				Debug.Log ("c = " + modelData.mdIst [i]);
			}

			//设置衣橱
			//top    bottoms   socks    shose
			m_fashion.Initialize (partsData [0], partsData [1], partsData [2], partsData [3], 0);
			m_charProf.init (modelData.mdIi, "char", modelData.mdPi, 1.0f, new Vector3 (1, 1, 1), new Vector3 (1, 1, 1), new Vector3 (1, 1, 1), modelData.mdIst);
		}
	}

	public void Load (ModelData modelData, Vector3 pos, GameObject parent, Load3dCharAdapter.onComplete callback) {
		// The earlier character is released first, and the flag is cleared so LoadCheck reports
		// false until LoadEnd runs.
		Remove ();
		m_loadCheck = false;
		LoadInit (modelData);
		m_callback = callback;
		m_pos = pos;
		m_parent = parent;
		// The character is created at the origin; the real position and parent are applied in
		// LoadEnd.
		m_gameCharacterManager = m_objectManager3D.InitEditCharacter (m_charProf, m_fashion, new Vector3 (0, 0, 0), LoadEnd);
	}

	public FashionCoordinate getFashionCoordinate () {
		return m_fashion;
	}
	public CharacterProfile getCharacterProfile () {
		return m_charProf;
	}
	public GameCharacterManager getGameCharacterManager () {
		return m_gameCharacterManager;
	}
	public ObjectManager3D getObjectManager3D () {
		return m_objectManager3D;
	}

	/// <summary>
	/// A null parent keeps the current parent. A loaded character is required.
	/// </summary>
	public void setPosition (Vector3 pos, GameObject parentObj = null) {
		if (parentObj != null) {
			m_gameCharacterManager.SetCharacterParent (parentObj.transform);
		}
		m_gameCharacterManager.SetCharacterPosition (pos);
	}
	
	/// <summary>
	/// Does nothing when no character is held, so repeated calls are harmless.
	/// </summary>
	public void Remove () {
		if (m_gameCharacterManager != null) {
			m_objectManager3D.RemoveGameCharacterManager (m_gameCharacterManager);
			m_gameCharacterManager = null;
		}
	}

	public void SetAnimationAndFace (int animation_id, int face_id) {
		m_gameCharacterManager.GetActionManager ().SetAnimationOfBodyInterpolation (animation_id);
		m_gameCharacterManager.GetActionManager ().SetAnimationOfFacialInterpolation (face_id);
	}
	
	public bool LoadCheck () {
		return m_loadCheck;
	}
	
	/// <summary>
	/// Runs when the manager finishes creating the character.
	/// </summary>
	private void LoadEnd () {
		m_loadCheck = true;
		setPosition (m_pos, m_parent);
		if (m_callback != null) {
			m_callback ();
		}
	}
}
