/*
 * Merges the success and failure stage readers into the main one. Both are shifted by
 * animation_change_time and tagged with categories 1 and 2, then every entry of each is inserted
 * into the main reader, which this class keeps and releases in Remove.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharmControlTextManager
{
	private StageAnimationScriptReader _charm_stage_animation;
	public void Initialize( StageAnimationScriptReader main_animation, StageAnimationScriptReader success_animation, StageAnimationScriptReader failure_animation, float animation_change_time )
	{
		_charm_stage_animation = main_animation;
		success_animation.SetOffsetTime( animation_change_time );
		failure_animation.SetOffsetTime( animation_change_time );
		success_animation.SetAnimationCategory( 1 );	//	成功時の演出.
		failure_animation.SetAnimationCategory( 2 );	//	失敗時の演出.
		
		// The success and failure readers are neither kept nor removed here; only their entries
		// are inserted into the main reader.
		for( int i = 0 ; i < success_animation.GetDataLength() ; i ++ )
		{
			_charm_stage_animation.InsertData( success_animation.GetData( i ) );
		}
		for( int i = 0 ; i < failure_animation.GetDataLength() ; i ++ )
		{
			_charm_stage_animation.InsertData( failure_animation.GetData( i ) );
		}
	}
	
	public void Remove()
	{
		if( _charm_stage_animation != null )
		{
			_charm_stage_animation.Remove();
			_charm_stage_animation = null;
		}
	}
	
	public StageAnimationScriptReader GetAnimationData()
	{
		return _charm_stage_animation;
	}
}
