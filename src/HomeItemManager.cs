/*
 * Loads and places the items of a home room: one background model and four furniture slots, each
 * addressed by a type index from 1 to 5. That index selects the item's folder, asset name prefix,
 * local position and rotation. Initialize starts an asset load for every nonzero id and counts the
 * loads down in OnLoadCount. When the count reaches zero, OnLoadComplete parents and positions the
 * loaded objects, creates hidden placement guides and runs the initialize callback once. Later,
 * ChangeFurniture loads one replacement through a FurnitureLoader and SetFurniture swaps it in,
 * while the background also gets an ipic sprite or a default child shown in its place.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeItemManager : MonoBehaviour {

	public const int FURNITURES_TYPE_NONE				= 0;	/** 家具タイプ * 無し */
	public const int FURNITURES_TYPE_BACKGROUND			= 1;	/** 家具タイプ * 部屋着 */
	public const int FURNITURES_TYPE_LARGE				= 2;	/** 家具タイプ * 部屋置き大 */
	public const int FURNITURES_TYPE_MEDIUM				= 3;	/** 家具タイプ * 部屋置き中 */
	public const int FURNITURES_TYPE_SMALL_1			= 4;	/** 家具タイプ 部屋置き小左 */
	public const int FURNITURES_TYPE_SMALL_2			= 5;		/** 家具タイプ * 部屋置き小右 */
	public const int FURNITURES_TYPE_NUM				= 5;	/** 家具タイプ * 数 */

	/// <summary>
	/// Slots 0 to 4 of the id array passed to Initialize hold types 1 to 5, and slot 5 holds the
	/// ipic sprite id, so the array needs at least six entries.
	/// </summary>
	private const int IPIC_INDEX_NUM = 5; // 家具タイプのIPIC数

	public const string FURNITURES_GUIDE_FILEPASS_LARGE =				"Prefabs/HomeItems/Furni_Collider/Furni_Collider_big_001";
	public const string FURNITURES_GUIDE_FILEPASS_MEDIUM =				"Prefabs/HomeItems/Furni_Collider/Furni_Collider_medium_001";
	public const string FURNITURES_GUIDE_FILEPASS_SMALL_1 =				"Prefabs/HomeItems/Furni_Collider/Furni_Collider_Small_001";
	public const string FURNITURES_GUIDE_FILEPASS_SMALL_2 =				"Prefabs/HomeItems/Furni_Collider/Furni_Collider_Small_001";

	/// <summary>
	/// Furniture numbers are zero-padded to this width, so 42 becomes "0042"; background numbers
	/// use the three-digit width below, so 5 becomes "005".
	/// </summary>
	public const int DIGIT_OF_ID_NUMBER = 4;	/** ID桁数×4 */
	public const int DIGIT_OF_HOME_NUMBER = 3;	/** HOME桁数×3 */

	private ResourceManager _resource_manager;

	/// <summary>
	/// Indexed by furniture type; entry 0 is empty because type 0 means no item.
	/// </summary>
	public readonly string[] HOME_ITEM_LOCAL_FILEPASS = {
		string.Empty,
		"Prefabs/HomeItems/Home/",
		"Prefabs/HomeItems/Furniture/Large/",
		"Prefabs/HomeItems/Furniture/Middle/",
		"Prefabs/HomeItems/Furniture/SmallL/",
		"Prefabs/HomeItems/Furniture/SmallR/"
	};

	public readonly string[] HOME_ITEM_ASSET_NAME = {
		string.Empty,
		"ModelHome_",
		"ModelFurnitureLarge_",
		"ModelFurnitureMiddle_",
		"ModelFurnitureSmallL_",
		"ModelFurnitureSmallR_"
	};

	/// <summary>
	/// Local positions under this object, indexed by furniture type; the background sits at the
	/// origin.
	/// </summary>
	public readonly Vector3[] FURNITURES_POSITIONS = {
		new Vector3(0.0f, 0.0f, 0.0f),
		new Vector3(0.0f, 0.0f, 0.0f),
		new Vector3(0.0f, 0.0f, 3.8f),
		new Vector3(-2.3f, 0.0f, 4.8f),
		new Vector3(-1.28f, 0.0f, 4.3f),
		new Vector3(1.15f, 0.0f, 3.19f)
	};

	/// <summary>
	/// Euler angles passed to Transform.Rotate, which adds them to the object's current rotation;
	/// each furniture type turns 205 degrees about Y.
	/// </summary>
	public readonly Vector3[] FURNITURES_ROTATIONS = {
		new Vector3(0.0f, 0.0f, 0.0f),
		new Vector3(0.0f, 0.0f, 0.0f),
		new Vector3(0.0f, 205.0f, 0.0f),
		new Vector3(0.0f, 205.0f, 0.0f),
		new Vector3(0.0f, 205.0f, 0.0f),
		new Vector3(0.0f, 205.0f, 0.0f)
	};

	/// <summary>
	/// Both lists are indexed by furniture type, with null at unused indices, so index i refers to
	/// type i.
	/// </summary>
	private List<GameObject> _guide_objects;
	private List<GameObject> _furnitures;

	private Callback _on_initialize_complete;

	/// <summary>
	/// Asset loader ids for types 1 to 5 in order, with 0 where the slot was empty; InitFurnitures
	/// reads them back.
	/// </summary>
	private List<int> _initialize_load_asset_id;
	/// <summary>
	/// Number of asset loads still pending; each load's callback decrements it.
	/// </summary>
	private int _load_count;

	public void Initialize(ResourceManager resource_manager, int[] current_furnitures_id, Callback callback)
	{
		_resource_manager = resource_manager;
		_on_initialize_complete = callback;

		// アイピク画像関連
		m_ipicSprite = new LoadAssetSprite ();
		m_ipicSprite.Load (SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(23, current_furnitures_id[IPIC_INDEX_NUM]),
			SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(23, current_furnitures_id[IPIC_INDEX_NUM]), 0);

		_loader = new FurnitureLoader();

		// Completion continues asynchronously through OnLoadCount once every started load reports
		// back.
		LoadFirstFurnitures(current_furnitures_id);
	}

	public void Remove()
	{
		if(_guide_objects != null) 
		{
			for(int i = 0; i < _guide_objects.Count; i++) 
			{
				if(_guide_objects[i] == null) 
				{
					continue;
				}
				Destroy(_guide_objects[i]);
			}
			_guide_objects.Clear();
		}
		
		_loader = null;
	}

	public void Focus(int furnitures_type)
	{
		// Shows only the guide whose index equals furnitures_type; types 0 and 1 have no guide, so
		// passing them hides every guide. The list exists only after OnLoadComplete has run.
		for(int i = 0; i < _guide_objects.Count; i++) 
		{
			if(_guide_objects[i] == null) 
			{
				continue;
			}
			if(i == furnitures_type) 
			{
				_guide_objects[i].SetActive(true);
			}
			else 
			{
				_guide_objects[i].SetActive(false);
			}
		}
	}

	private FurnitureLoader _loader;

	private Callback _on_set_furnitures_complete;

	public void ChangeFurniture(int furnitures_type, int furnitures_number, Callback callback)
	{
		// Only one completion callback is kept; a second call before the first load finishes
		// replaces it.
		_on_set_furnitures_complete = callback;

		string[] data = GetFileUrlAndAssetName(furnitures_type, furnitures_number);
		_loader.Load(_resource_manager, furnitures_type, data[0], data[1], OnSetFurnitureLoadComplete);
	}

	public void SetFurniture(int furniture_type, GameObject new_furniture)
	{
		// The old object for this type is destroyed before the new one takes its slot, so each
		// type holds at most one placed object.
		if(_furnitures[furniture_type] != null) 
		{
			Object.Destroy(_furnitures[furniture_type].gameObject);
			_furnitures[furniture_type] = null;
		}

		_furnitures[furniture_type] = new_furniture;
		
		InitFurniture(new_furniture, furniture_type);
		// Has an effect only for the background type.
		setIpicSprite (furniture_type);
	}

	private void LoadFirstFurnitures (int[] furnitures_id)
	{
		// Example: ids {12, 0, 3, 0, 0, x} start two loads for types 1 and 3, set _load_count to 2
		// and record [id, 0, id, 0, 0].
		_load_count = 0;
		_initialize_load_asset_id = new List<int>();
		for(int i = 0; i < IPIC_INDEX_NUM; i++) 
		{
			if(furnitures_id[i] != 0) 
			{
				_initialize_load_asset_id.Add(LoadInitializeFurniture(FURNITURES_TYPE_BACKGROUND + i, furnitures_id[i], OnLoadCount));
				_load_count++;
			}
			else 
			{
				_initialize_load_asset_id.Add(0);
			}
		}
		// With nothing to load, OnLoadCount is called directly; it drops the count to -1, which
		// still passes its <= 0 test and finishes initialization.
		if(_load_count == 0) 
		{
			OnLoadCount();
		}
	}
	
	private int LoadInitializeFurniture(int furniture_type, int furniture_number, Callback callback)
	{
		int initialize_load_asset_id;

		string[] data = GetFileUrlAndAssetName(furniture_type, furniture_number);

		// Returns the loader's id for this request, which InitFurnitures later passes to GetAsset.
		initialize_load_asset_id = _resource_manager.GetMultiAssetLoader().LoadAsset(data[0], data[1], callback);
		
		return initialize_load_asset_id;
	}

	private void OnLoadCount()
	{
		_load_count--;
		if(_load_count <= 0) 
		{
			OnLoadComplete();
		}
	}
	
	private void OnLoadComplete()
	{
		// The guide list is created here, so guides exist only after loading finishes.
		_guide_objects = new List<GameObject>();
		_furnitures = new List<GameObject>();
		
		InitFurnitures();
		
		LoadFurnituresGuide();

		// The callback is cleared after running, so it fires only once.
		if(_on_initialize_complete != null) {
			_on_initialize_complete();
			_on_initialize_complete = null;
		}
	}

	// 読み込んだ家具を配置クラスに挿入
	private void InitFurnitures()
	{
		_furnitures = new List<GameObject>();
		// Index 0 is filled with null so that loader slot i lands at index 1 + i, matching its
		// type.
		_furnitures.Add(null);
		
		for(int i = 0; i < _initialize_load_asset_id.Count; i++) 
		{
			_furnitures.Add(_resource_manager.GetMultiAssetLoader().GetAsset(_initialize_load_asset_id[i], true) as GameObject);
			InitFurniture(_furnitures[FURNITURES_TYPE_BACKGROUND + i], FURNITURES_TYPE_BACKGROUND + i);

			//背景のみ変更
			setIpicSprite( FURNITURES_TYPE_BACKGROUND + i);

		}
	}

	// 家具ガイドを読み込んで配置クラスに挿入
	private void LoadFurnituresGuide()
	{
		// Two null entries stand for types 0 and 1, which have no guide, keeping guide indices
		// equal to types.
		_guide_objects.Add(null);
		_guide_objects.Add(null);
		_guide_objects.Add(_resource_manager.GetInternalResourceManager().GetResource(FURNITURES_GUIDE_FILEPASS_LARGE) as GameObject);
		_guide_objects.Add(_resource_manager.GetInternalResourceManager().GetResource(FURNITURES_GUIDE_FILEPASS_MEDIUM) as GameObject);
		_guide_objects.Add(_resource_manager.GetInternalResourceManager().GetResource(FURNITURES_GUIDE_FILEPASS_SMALL_1) as GameObject);
		_guide_objects.Add(_resource_manager.GetInternalResourceManager().GetResource(FURNITURES_GUIDE_FILEPASS_SMALL_2) as GameObject);
		// InitFurniture skips the null entries; each guide is positioned like its furniture and
		// then hidden until Focus shows it.
		for(int i = 0; i < _guide_objects.Count; i++) 
		{
			InitFurniture(_guide_objects[i], i);
			if(_guide_objects[i] != null) 
			{
				_guide_objects[i].SetActive(false);
			}
		}
	}

	// ガイドと家具に座標と角度を代入
	private void InitFurniture(GameObject furniture, int furniture_type)
	{
		if(furniture == null) 
		{
			return;
		}
		
		furniture.transform.parent = transform;
		furniture.transform.localPosition = FURNITURES_POSITIONS[furniture_type];

		furniture.transform.Rotate(FURNITURES_ROTATIONS[furniture_type]);
		
	}
	
	// 家具のファイルパスを返す
	private string GetLocalFilePass(int furniture_type, int number)
	{
		// Joins folder and prefix with the padded number; type 2 and number 7 give
		// "Prefabs/HomeItems/Furniture/Large/ModelFurnitureLarge_0007".
		string file_pass = HOME_ITEM_LOCAL_FILEPASS[furniture_type] + HOME_ITEM_ASSET_NAME[furniture_type];
		
		
		string number_id;
		if(furniture_type == FURNITURES_TYPE_BACKGROUND ) {
			number_id = (string.Empty + number).PadLeft(DIGIT_OF_HOME_NUMBER, '0');
		}
		else{
			number_id = (string.Empty + number).PadLeft(DIGIT_OF_ID_NUMBER, '0');
		}
	
		return file_pass + number_id;
	}

	// サーバから読み込むのに必要な情報をまとめたもの
	private string[] GetFileUrlAndAssetName(int furniture_type, int number)
	{
		string number_id;
		string url;
		
		// Backgrounds and furniture use different server folders and pad widths; the bundle name
		// part comes from URL_3D.ASSETBUNDLE_NAMES_HOME_ITEM indexed by type.
		if(furniture_type == FURNITURES_TYPE_BACKGROUND ) 
		{
			number_id = (string.Empty + number).PadLeft(DIGIT_OF_HOME_NUMBER, '0');
			url = GlobalManager.ServerUrl("https://cdn.assets.example/IdolIncident/AssetBundles/Android/3DCharacter/homes/" + URL_3D.ASSETBUNDLE_NAMES_HOME_ITEM[furniture_type] + number_id);
		}
		else{
			number_id = (string.Empty + number).PadLeft(DIGIT_OF_ID_NUMBER, '0');
			url = GlobalManager.ServerUrl("https://cdn.assets.example/IdolIncident/AssetBundles/Android/3DCharacter/furnitures/" + URL_3D.ASSETBUNDLE_NAMES_HOME_ITEM[furniture_type] + number_id);
		}

		// Element 0 is the bundle URL and element 1 the asset name inside it, such as
		// "ModelFurnitureMiddle_0042" for type 3, number 42.
		string[] file_name = new string[2] { url,  HOME_ITEM_ASSET_NAME[furniture_type] + number_id};
		return file_name;
	}
	
	private void OnSetFurnitureLoadComplete()
	{
		// Reads the type back from the loader's _furniture_type field rather than storing it here.
		SetFurniture(_loader._furniture_type, _loader.GetAsset(_resource_manager));

		if(_on_set_furnitures_complete != null) {
			_on_set_furnitures_complete();
			_on_set_furnitures_complete = null;
		}
	}




	/////////////////////////////////////////////////////////////////
	// アイピク画像
	private LoadAssetSprite m_ipicSprite;
	/////////////////////////////////////////////////////////////////

	private void setIpicSprite( int furniture_type )
	{
		GameObject ipic_sprite = null;
		GameObject ipic_sprite_def = null;

		// Only the background model is searched for ipic children; other types and a missing
		// background return without change.
		if (furniture_type == FURNITURES_TYPE_BACKGROUND && _furnitures[furniture_type] != null) 
		{
			Debug.Log("アイピク画像設定 setIpicSprite");

			// Children are found by path under the background; either may be absent, and each is
			// used only if found.
			if(_furnitures[furniture_type].transform.FindChild("RoomIpic_001/Sprite") != null)
			{
				ipic_sprite = _furnitures[furniture_type].transform.FindChild ("RoomIpic_001/Sprite").gameObject;
				// The sprite is assigned even when GetSprite returns null; the visibility steps
				// below decide what shows.
				ipic_sprite.transform.GetComponent<SpriteRenderer> ().sprite = m_ipicSprite.GetSprite ();
			}

			if(_furnitures[furniture_type].transform.FindChild("RoomIpic_001/Sprite_def") != null )
			{
				ipic_sprite_def = _furnitures[furniture_type].transform.FindChild ("RoomIpic_001/Sprite_def").gameObject;
			}

			// アイピクが指定されている場合はデフォルトの網を非表示
			if (m_ipicSprite.GetSprite () != null) 
			{
				if(ipic_sprite != null)
				{
					ipic_sprite.SetActive(true);
				}
				if(ipic_sprite_def != null)
				{
					ipic_sprite_def.SetActive(false);
				}
			} 
			else 
			{
				// Without a loaded sprite the roles swap: the sprite child is hidden and the
				// default child shown, so when both children exist exactly one is visible.
				if(ipic_sprite != null)
				{
					ipic_sprite.SetActive(false);
				}
				if(ipic_sprite_def != null)
				{
					ipic_sprite_def.SetActive(true);
				}
			}
		}
	}
}
