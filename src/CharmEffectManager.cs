/*
 * Builds a stage's background pieces from a list of object groups. CharmEffectManagerBase only
 * declares empty Initialize and Remove hooks. CharmEffectManagerBasic caches the IdolStage in
 * Awake, then in Initialize picks at most one StageAnimationManager per group by rarity, brand or
 * attribute. Each pick is instantiated under the stage at the group's local position and appended
 * to the stage's object list.
 */
using UnityEngine;
using System.Collections.Generic;

//	マカロンライブステージ背景演出管理者.
[RequireComponent( typeof( IdolStage ) ) ]
public class CharmEffectManagerBase : MonoBehaviour
{	//	マカロンライブ演出初期化.
	public virtual void Initialize( int rarity, int brand, int attribute )
	{
	}
	
	//	片付け.
	public virtual void Remove()
	{
	}
}

//	マカロンライブステージ背景演出管理者.
public class CharmEffectManagerBasic : CharmEffectManagerBase
{
	public List<CharmObjectGroupBase> _charm_object_list;	//	キャラクター絵のグループ.
	
	private IdolStage			_stage;					//	ステージ.
	private int					_brand;					//	曲のブランドID.
	private int					_rarity;				//	スキルカードの稀少度.
	private int					_attribute;				//	楽曲の属性.
	
	//	ステージを取得する.
	private void Awake()
	{
		//	直近のステージを取得しておく.
		_stage		= this.gameObject.GetComponent< IdolStage >();
	}
	
	//	先行して配置したStageAnimationManagerを獲得してくる.
	public override void Initialize( int rarity, int brand, int attribute )
	{
		//	使われる可能性があるものだけ組み立てていく.
		_brand			= brand;
		// The values are stored first because the brand and attribute helpers below compare
		// against these fields; _stage must already have been set by Awake.
		_rarity			= rarity;
		_attribute		= attribute;
		
		//	ブランドと属性で組み立てたいパーツを絞る.
		for( int i = 0 ; i < _charm_object_list.Count ; i ++ )
		{
			// Group type 0 always picks by rarity. Types 1 and 2 pick by rarity only when the
			// group's brand or attribute equals the stored one, and give null otherwise. Any other
			// type leaves the manager null, so nothing is built for that group.
			StageAnimationManager animation_manager = null;
			//	グループごとに、使われるものを取得したりしたい.
			switch( _charm_object_list[i].GetGroupType() )
			{
			case 0:	//	レアリティのグループ.
				animation_manager = _charm_object_list[i].GetObjectByQuality( rarity );
				break;
			case 1:	//	ブランドのグループ.
				// The cast requires a type-1 group to be a CharmObjectGroupBrand, just as a type-2
				// group must be a CharmObjectGroupAttribute.
				animation_manager = GetObjectFromBrandGroup( (CharmObjectGroupBrand)_charm_object_list[i]);
				break;
			case 2:	//	属性のグループ.
				animation_manager = GetObjectFromAttributeGroup( (CharmObjectGroupAttribute)_charm_object_list[i]);
				break;
			}
			
			//	パーツがないなら何もしない.
			if( animation_manager != null )
			{
				animation_manager = Object.Instantiate( animation_manager ) as StageAnimationManager;
				animation_manager.transform.SetParent( _stage.transform );
				// The group's local position is applied after parenting, so the clone takes that
				// offset relative to the stage.
				animation_manager.transform.localPosition = _charm_object_list[i].transform.localPosition;
				
				//	組み立てが終わったパーツをオブジェクトリストに登録する.
				_stage._object_list.Add( animation_manager );
			}
		}
	}

	//	後片付け.
	public override void Remove()
	{
		// Calls Remove on each group and drops the list; a second call finds the list null and
		// does nothing.
		if( _charm_object_list != null )
		{
			for( int i = 0 ; i < _charm_object_list.Count ; i ++ )
			{
				_charm_object_list[ i ].Remove();
			}
			_charm_object_list.Clear();
			_charm_object_list = null;
		}
	}
	
	private StageAnimationManager GetObjectFromBrandGroup( CharmObjectGroupBrand group )
	{
		//	該当ブランドと一緒なら、レアリティだけ探して返す.
		if( group._brand == _brand )
		{
			return group.GetObjectByQuality( _rarity );
		}
		return null;
	}
	
	private StageAnimationManager GetObjectFromAttributeGroup( CharmObjectGroupAttribute group )
	{
		if( group._attribute == _attribute )
		{
			return group.GetObjectByQuality( _rarity );
		}
		return null;
	}
}
