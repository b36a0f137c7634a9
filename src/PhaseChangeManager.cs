/*
 * Runs registered callbacks at set times after playback starts. AddFunction keeps the entries
 * sorted by time, Play records the start time, and Update, called every frame, runs each entry
 * whose time has passed. Initialize must be called before AddFunction or playback, because it
 * creates the list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// フェーズ変更時のデータクラス.
/// </summary>
public class PhaseChangeData
{
	public float					_time;			// 実行待機時間.
	public Callback					_function;		// 実行する関数.
	
	
	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public PhaseChangeData() {}
}


/// <summary>
/// 楽曲ムービーのフェーズ管理.
/// </summary>
public class PhaseChangeManager
{
	// フェーズ変更リスト.
	private List<PhaseChangeData>			_phase_data_list;		// フェーズ変更リスト.
	private bool							_play_flag;				// 再生フラグ.
	private float							_play_start_time;		// 再生が始まった時間.
	private int								_data_index;			// 現在見てるデータのインデックス.


	/// <summary>
	/// 初期化.
	/// </summary>
	public void Initialize()
	{
		_phase_data_list	= new List<PhaseChangeData>();
		_play_flag			= false;
	}
	

	/// <summary>
	/// 削除.
	/// </summary>
	public void Remove()
	{
		if ( _phase_data_list != null )
		{
			for ( int i=0; i<_phase_data_list.Count; ++i )
			{
				_phase_data_list[i]._function = null;
			}
			_phase_data_list.Clear();
			_phase_data_list = null;
		}
		_play_flag = false;
	}
	

	/// <summary>
	/// 関数の登録.
	/// </summary>
	public void AddFunction( float time, Callback function )
	{
		PhaseChangeData tmp = new PhaseChangeData();
		tmp._time = time;
		tmp._function = function;

		// A new entry is inserted before the first strictly later entry, so entries with equal
		// times run in registration order. For example, adding 2.0 to [1.0, 2.0, 3.0] places it
		// before 3.0.
		for ( int i=0; i<_phase_data_list.Count; ++i )
		{
			if ( _phase_data_list[i]._time > tmp._time )
			{
				_phase_data_list.Insert( i, tmp );
				return;
			}
		}

		// 登録されたものの中で最大かつ同じものがなかったのでAddする.
		_phase_data_list.Add( tmp );
	}
	

	/// <summary>
	/// 再生開始.
	/// </summary>
	public void Play()
	{
		_play_flag 		 = true;
		_play_start_time = Time.time;
		_data_index		 = 0;
	}
	

	/// <summary>
	/// 更新処理.
	/// </summary>
	public void Update()
	{
		if ( _play_flag == true )
		{
			float wait_time        = Time.time - _play_start_time;		// 待機時間.
			// The start time is captured before the loop. If a callback calls Play again and
			// changes the start time, the loop stops without advancing the index that Play has
			// just reset.
			float time             = _play_start_time;
			
			while ( _data_index < _phase_data_list.Count
				 && _phase_data_list[_data_index]._time <= wait_time )
			{
				_phase_data_list[_data_index]._function();

				// _phase_data_listの数が変わった場合（演出内で楽曲が再度再生された場合）対策.
				if ( time != _play_start_time )
				{
					break;
				}

				_data_index++;
			}
		}
	}
}
