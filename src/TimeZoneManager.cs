/*
 * Classifies a clock time into one of four day periods. initialize turns each period's start and
 * end "HH:mm" strings into minutes since midnight. CheckTimeZone then tests the time part of a
 * timestamp against dawn, morning, evening and night in that order, returning the first match or
 * TIME_ZONE_TYPE_NONE.
 */
using System;

/// <summary>
/// 時間帯管理.
/// </summary>
public class TimeZoneManager
{
	public const int TIME_ZONE_TYPE_NONE		= -1;
	public const int TIME_ZONE_TYPE_DAWN		= 0;
	public const int TIME_ZONE_TYPE_MORNING		= 1;
	public const int TIME_ZONE_TYPE_EVENING		= 2;
	public const int TIME_ZONE_TYPE_NIGHT		= 3;
	public const int TIME_ZONE_TYPE_NUM			= 4;
	
	private int[]	_time_zone_dawn;				// 時間帯(夜明け).
	private int[]	_time_zone_morning;				// 時間帯(朝).
	private int[]	_time_zone_evening;				// 時間帯(夕方).
	private int[]	_time_zone_night;				// 時間帯(夜).


	/// <summary>
	/// 初期化.
	/// </summary>
	public void initialize( string[] time_zone_dawn, 
							string[] time_zone_morning,
							string[] time_zone_evening,
							string[] time_zone_night )
	{
		// Only the first two entries of each array are read, as the start and the end.
		_time_zone_dawn		= new int[]{ ReadTime( time_zone_dawn[0] ),		ReadTime( time_zone_dawn[1] ) };
		_time_zone_morning	= new int[]{ ReadTime( time_zone_morning[0] ),	ReadTime( time_zone_morning[1] ) };
		_time_zone_evening	= new int[]{ ReadTime( time_zone_evening[0] ),	ReadTime( time_zone_evening[1] ) };
		_time_zone_night	= new int[]{ ReadTime( time_zone_night[0] ),	ReadTime( time_zone_night[1] ) };
	}

	public int[] GetTimeZone( int time_zone_type )
	{
		switch( time_zone_type )
		{
		case TIME_ZONE_TYPE_DAWN:
			return _time_zone_dawn;
		case TIME_ZONE_TYPE_MORNING:
			return _time_zone_morning;
		case TIME_ZONE_TYPE_EVENING:
			return _time_zone_evening;
		case TIME_ZONE_TYPE_NIGHT:
			return _time_zone_night;
		}
		
		return null;
	}


	public int CheckTimeZone( string time_stamp )
	{
		// Takes the text after the first space, so the timestamp must contain a space-separated
		// time part.
		string career_time 	= time_stamp.Split( ' ' )[ 1 ];
		
		int current_time	= ReadTime( career_time );
	
		for( int i=0; i<(int)TIME_ZONE_TYPE_NUM; ++i )
		{				
			if( TimeComparison( i, current_time ) == true )
			{
				return i;
			}
		}

		return TIME_ZONE_TYPE_NONE;
	}


	/// <summary>
	/// HH:mmをmmの時間で返す.
	/// </summary>
	private int ReadTime( string time_string ){
		string[] time_array = time_string.Split( ':' );
		// Returns minutes since midnight, so "07:30" gives 450. Any seconds field is ignored.
		return int.Parse( time_array[0] ) * 60 + int.Parse( time_array[1] );
	}


	/// <summary>
	/// 指定時間帯中に入っているか判定.
	/// </summary>
	private bool TimeComparison( int time_zone_type, int current_time )
	{
		int[] time_zone = GetTimeZone( time_zone_type );		
		
		// 通常の時間
		if( time_zone[0] < time_zone[1] )
		{
			if( current_time >= time_zone[0] && current_time <= time_zone[1] )
			{
				return true;
			}
			return false;
		}
		
		// 夜をまたぐタイムゾーン（開始・終了の分は通常の時間と同じく含む）
		if( current_time < time_zone[0] && current_time > time_zone[1] )
		{
			return false;
		}
		return true;
	}
}
