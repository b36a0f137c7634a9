/*
 * Builds the set of characters shown in a music movie by passing three profiles, their outfits and
 * their stage positions to a MultiCharacterManager as eight parallel slots. Initialize must run
 * first, because every accessor other than Remove forwards to the inner manager, which is null
 * until Initialize and again after Remove. The caller's callback is relayed by OnAllLoadComplete
 * when the inner manager reports that all loads are done. It is then dropped, so it fires at most
 * once.
 */
using UnityEngine;

/// <summary>
/// 楽曲ムービーで一緒に動くキャラクター群のマネージャー.
/// </summary>
public class MovieCharacterManager
{
	/// <summary>
	/// Slot indexes are taken from CreateCharacterListData.INDEX, so callers use the same numbering
	/// as that list data.
	/// </summary>
	public const int MAIN_CHARACTER_INDEX			= (int)CreateCharacterListData.INDEX.MAIN;
	public const int SUB_CHARACTER_1_INDEX			= (int)CreateCharacterListData.INDEX.SUB1;
	public const int SUB_CHARACTER_2_INDEX			= (int)CreateCharacterListData.INDEX.SUB2;
	public const int MAIN_SUCCESS_CHARACTER_INDEX	= (int)CreateCharacterListData.INDEX.MAIN_SUCCESS;
	public const int MAIN_FAILURE_CHARACTER_INDEX	= (int)CreateCharacterListData.INDEX.MAIN_FAILED;
	public const int SUB_SUCCESS_CHARACTER1_INDEX	= (int)CreateCharacterListData.INDEX.SUB1_SUCCESS;
	public const int SUB_SUCCESS_CHARACTER2_INDEX	= (int)CreateCharacterListData.INDEX.SUB2_SUCCESS;
	public const int MAIN_CHARM_EFFECT_CHARACTER_INDEX = (int)CreateCharacterListData.INDEX.MAIN_CHARM_EFFECT;

	// GameMovieManager から見たキャラクター(並びは CreateCharacterListData.INDEX と同じ).
	public enum CHARACTER_ID { MAIN_CHARACTER, SUB1, SUB2, MOB1, MOB2, MOB3, MOB4, MAIN_CHARACTER_FOR_CHARM }

	private ResourceManager			_resource_manager;
	private MultiPartsLoader		_replace_parts_loader;
	private Callback				_on_load_complete;
	private MultiCharacterManager	_character_manager;		

	/// <summary>
	/// The main character stands centered, one unit along z. The two subs stand 1.5 units to each
	/// side and half a unit further along z.
	/// </summary>
	public static readonly Vector3 MAIN_CHARACTER_POSITION		= new Vector3( 0.0f, 0.0f, 1.0f );		// メインキャラクターの位置.
	public static readonly Vector3 SUB_CHARACTER_LEFT_POSITION	= new Vector3( -1.5f, 0.0f, 1.5f );		// サブキャラクター_左側の位置.
	public static readonly Vector3 SUB_CHARACTER_RIGHT_POSITION	= new Vector3( 1.5f, 0.0f, 1.5f );		// サブキャラクター_右側の位置.
	

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public MovieCharacterManager()
	{
	}


	/// <summary>
	/// 初期化.
	/// </summary>
	public void Initialize( ObjectManager3D object_manager, ResourceManager resource_manager, 
							CharacterProfile main_profile, CharacterProfile sub_profile1, CharacterProfile sub_profile2, 
							FashionCoordinate main_coordinate, FashionCoordinate sub_coordinate1, FashionCoordinate sub_coordinate2,
							Callback callback )
	{
		_resource_manager  = resource_manager;
		_on_load_complete  = callback;

		// Each coordinate is cloned twice so that the normal slots and the charm slots get
		// separate objects whose _load_state can differ. Only the clones have their state set
		// here.
		FashionCoordinate main   = main_coordinate.Clone();
		FashionCoordinate sub1   = sub_coordinate1.Clone();
		FashionCoordinate sub2   = sub_coordinate2.Clone();
		FashionCoordinate main_charm   = main_coordinate.Clone();
		FashionCoordinate sub1_charm   = sub_coordinate1.Clone();
		FashionCoordinate sub2_charm   = sub_coordinate2.Clone();

		main._load_state         = FashionCoordinate.LOAD_STATE_NORMAL;
		sub1._load_state         = FashionCoordinate.LOAD_STATE_NORMAL;
		sub2._load_state         = FashionCoordinate.LOAD_STATE_NORMAL;
		main_charm._load_state   = FashionCoordinate.LOAD_STATE_ANOTHER;
		sub1_charm._load_state   = FashionCoordinate.LOAD_STATE_ANOTHER;
		sub2_charm._load_state   = FashionCoordinate.LOAD_STATE_ANOTHER;

		// The three arrays are parallel, with one entry per slot. Slots 0 to 2 are main, sub1 and
		// sub2 in the normal state. Slots 3 and 7 pair the main profile with the ANOTHER-state
		// main outfit, slot 4 pairs it with the normal outfit, and slots 5 and 6 are the subs in
		// ANOTHER-state outfits.
		CharacterProfile[] profile_list = { main_profile, sub_profile1, sub_profile2,
											main_profile, main_profile, sub_profile1, sub_profile2, main_profile};	// キャラクターのプロフィールリスト.
		FashionCoordinate[] fashion_list = { main, sub1, sub2, main_charm, main, sub1_charm, sub2_charm, main_charm };	// ファッションリスト.
		Vector3[] position_list = { MAIN_CHARACTER_POSITION, SUB_CHARACTER_LEFT_POSITION, SUB_CHARACTER_RIGHT_POSITION,
									MAIN_CHARACTER_POSITION, MAIN_CHARACTER_POSITION, SUB_CHARACTER_LEFT_POSITION, SUB_CHARACTER_RIGHT_POSITION, MAIN_CHARACTER_POSITION};	// キャラクターの位置リスト.

		_character_manager = new MultiCharacterManager();
		// Completion is routed through OnAllLoadComplete rather than straight to the caller's
		// callback, so the callback can be cleared after one call.
		_character_manager.Initialize( object_manager, profile_list, fashion_list, position_list, new Callback( OnAllLoadComplete ) );
	}
	

	/// <summary>
	/// 削除.
	/// </summary>
	public void Remove()
	{
		if ( _character_manager != null )
		{
			_character_manager.Remove();
			_character_manager = null;
		}
	
		_resource_manager = null;
	}
	

	/// <summary>
	/// 描画設定.
	/// </summary>
	public void SetParent( Transform parent )
	{
		_character_manager.SetParent( parent );
	}
	
	
    /// <summary>
    /// キャラクターの数を返す.
    /// </summary>
    public int GetCharacterNum()
    {
		return _character_manager.GetCharacterNum();
    }
    

    /// <summary>
    /// 指定キャラクターを取得.
    /// </summary>
    public GameCharacterManager GetCharacter( int index )
    {
    	return _character_manager.GetCharacter( index );
    }


	/// <summary>
	/// メインキャラクターとチャームエフェクト用のメインキャラクターを取得.
	/// </summary>
	public GameCharacterManager[] GetMainCharacterWithEffectCharacter()
	{	
		// Returns the main character followed by its success, failure and charm-effect variants,
		// always in that order.
		return new GameCharacterManager[] { 
			GetCharacter( MAIN_CHARACTER_INDEX ), GetCharacter( MAIN_SUCCESS_CHARACTER_INDEX ), GetCharacter( MAIN_FAILURE_CHARACTER_INDEX ), GetCharacter( MAIN_CHARM_EFFECT_CHARACTER_INDEX ) 
		};
	}


	/// <summary>
	/// 全コンポーネントのロード完了処理.
	/// </summary>
	private void OnAllLoadComplete()
	{
		// This check covers a null callback passed to Initialize and any completion call after the
		// first.
		if ( _on_load_complete != null )
		{
			_on_load_complete();
			_on_load_complete = null;
		}
	}
}
