/*
 * Measures how early or late a player touches against a fixed beat and reports two delay values.
 * MesureStart resets the state and runs MesureUpdate, a coroutine of two-second rounds: tempo
 * sounds at 0.5, 1.0 and 1.5 seconds, then a judge sound at 2.0. Each OnDown from the touch
 * collider reaches DelayCheck, which adds that touch's offset to a running sum from round 1
 * onward. A first average is taken in round 4 and a second after the seventh round. The callback
 * then receives the second average and the difference between the two. Pause, resume and stop all
 * act on the same stored coroutine.
 */
using System.Collections;
using UnityEngine;

// タッチまでの時間を計測するクラス
public class TimeSettingMesure : MonoBehaviour
{
	/// <summary>
	/// Receives m_touchDelay and m_audioDelay, in seconds, when a measurement ends.
	/// </summary>
	public delegate void MesureCallback( float touchDelay, float soundDelay );

	/// <summary>
	/// Touches are summed from round 1, PlaySound changes how it plays at round 4, and the
	/// measurement ends once 7 rounds have run.
	/// </summary>
	private enum STATE_COUNT : int
	{
		NON_CHECK_COUNT				= 1,
		TOUCH_DELAY_CHECK_COUNT		= 4,
		AUDIO_DELAY_CHECK_COUNT		= 7,
	}

	private const string	PERFECT_SE				= "SE_111";
	private const string	TEMPO_SE				= "SE_161";
	private const float		STANDARD_TOUCH_TIMING	= 2.0f;
	private const float		PHYSICS_DELAY			= 0.0f;

	/// <summary>
	/// Called on every touch while a measurement runs, including round 0, whose touches are not
	/// summed.
	/// </summary>
	private Callback			m_touchCallback;
	// サウンドマネージャー
	private SoundManager2		m_soundManager2 = null;
	private BGMEffectManager	m_soundManager = null;

	// タッチの判定
	[Header( "[タッチの判定]" )]
	[SerializeField] private tk2dUIItem m_touchCollider = null;

	// タッチタイミングを伝える音
	[Header( "[タッチのタイミングを伝える音]" )]
	[SerializeField] private AudioClip m_touchTimingSound = null;
	// リズムをとらせる音
	[SerializeField, Header( "[タッチのタイミングを計らせる音]" )]
	private AudioClip m_rhythmSound = null;

	// デバッグ用
	[Header( "[デバッグ用]" ), SerializeField]
	private TextMesh m_debugText = null;

	// 状態
	// 光と音が開始した
	public bool StartFlg { get; private set; }

	// 光と音が終了した
	public bool FinishFlg { get; private set; }

	public bool PauseFlg { get; private set; }				// ポーズフラグ

	public AudioClip TouchTimingSound { get{ return m_touchTimingSound; } private set{ m_touchTimingSound = value; } }

	public AudioClip RhythmSound { get{ return m_rhythmSound; } private set{ m_rhythmSound = value; } }

	private IEnumerator		m_mesureUpdate;						// フレームごとのアップデート
	private float			m_allDelay		= 0.0f;				// 光と音のディレイにメッシャーが加えた値
	private float			m_audioDelay	= 0.0f;				// 音割れを起こさない為に設定する時の、リズム音(クラスの)に加算する時間
	private float 			m_touchDelay	= 0.0f;				// メッシャー(クラス)のディレイ
	private float			m_delaySum		= 0.0f;				// ディレイすべての合計(メッシャー)
	private float			m_timer			= 0.0f;				// 経過時間計測
	private float			m_pauseTime		= 0.0f;				// ポーズした時刻
	private int				m_checkCount	= 0;				// 計測したカウント
	private int				m_touchCount	= 0;				// タッチした回数

	private void Start()
	{
		m_soundManager = GameObject.Find( "SoundManager" ).GetComponent<BGMEffectManager>();
		m_soundManager2 = GameObject.Find( "SoundManager2" ).GetComponent<SoundManager2>();
	}

	// timeの時間待つ
	private IEnumerator WaitSecond( float time )
	{
		// This counts frame deltaTime instead of reading Time.time. A zero time ends at once, and
		// any positive time spans at least one frame.
		float timer = 0.0f;
		while( true )
		{
			if( time <= timer )
			{
				yield break;
			}

			yield return null;

			timer += Time.deltaTime;
		}
	}

	private IEnumerator RhythmSoundTimeWait()
	{
		while( true )
		{
			// Waits until one second has passed since m_timer, the start of the current round;
			// TouchSoundTimeWait does the same for two seconds.
			if( 1.0f <= DeltaTime() )
			{
				yield break;
			}

			yield return null;
		}
	}

	private IEnumerator TouchSoundTimeWait()
	{
		while( true )
		{
			if( 2.0f <= DeltaTime() )
			{
				yield break;
			}

			yield return null;
		}
	}

	// リズム音の状態：４回目でディレイの平均を出す(ミスしているとしていないタイミングでは計算に矛盾を生じることがあるため)
	// 前提：４回目の音はリズム音のテンポ
	private void RhythmSoundState()
	{	
		// Called at the 1.5 s mark of each round and once after the last round. In round 4,
		// touches of +0.1, -0.05 and +0.04 give m_allDelay 0.03. Fewer than two touches give 0.
		// The sum and count are then cleared, so later touches form a second average.
		if( m_checkCount == 4 )
		{// 光と音の平均を出す
			m_allDelay = m_delaySum / ( ( m_touchCount == 0 ) ? 1 : m_touchCount );

			if( m_touchCount < 2 )
			{ m_allDelay = 0.0f; }

			m_touchCount = 0;
			m_delaySum = 0.0f;
		}

		// Reached only by the final call, with m_checkCount at 7. An m_allDelay of 0.03 and a
		// second average of 0.01 give m_touchDelay 0.01 and m_audioDelay 0.02. Both become 0 if
		// the first average was 0 or fewer than two touches came in.
		if( m_checkCount >= ( int )STATE_COUNT.AUDIO_DELAY_CHECK_COUNT )
		{
			m_touchDelay = m_delaySum / ( ( m_touchCount == 0 ) ? 1 : m_touchCount ); 
			m_audioDelay = m_allDelay - m_touchDelay;	// 音割れを起こさない為に設定する時の、リズム音(クラスの)に加算する時間

			if( m_allDelay == 0.0f )
			{ m_touchDelay = m_audioDelay = 0.0f; }

			if( m_touchCount < 2 )
			{ m_touchDelay = m_audioDelay = 0.0f; }

			// 終了
			FinishFlg = true;
		}
	}

	private void TouchSoundState()
	{

	}
	
	// 4回リズム音に合わせてタッチしてもらう
	private IEnumerator MesureUpdate( MesureCallback callback = null )
	{
		// 計測開始
		StartFlg = true;
		while( true )
		{
			// Each round restarts the clock here, in the same frame that played the previous judge
			// sound, so from round 1 on DelayTime measures from that sound.
			m_timer = Time.time;

			// After seven rounds it waits one more second for late touches, then takes the second
			// average and leaves the loop.
			if( m_checkCount >= ( int )STATE_COUNT.AUDIO_DELAY_CHECK_COUNT )
			{
				while( DeltaTime() < 1.0f )
				{
					yield return null;
				}

				RhythmSoundState();
		
				break;
			}

			while( DeltaTime() < 0.5f )
			{
				yield return null;
			}

			PlaySound2( TEMPO_SE );

			while( DeltaTime() < 1.0f )
			{
				yield return null;
			}

			PlaySound2( TEMPO_SE );

			while( DeltaTime() < 1.5f )
			{
				yield return null;
			}

			PlaySound2( TEMPO_SE );

			RhythmSoundState();

			while( DeltaTime() < 2.0f )
			{
				yield return null;
			}

			TouchSoundState();

			PlaySound2( PERFECT_SE );

			++m_checkCount;
		}

		// 判定後、０．５秒待つ
		yield return StartCoroutine( WaitSecond( 0.5f ) );

		if( null != callback ) 
		{ 
			callback( m_touchDelay , m_audioDelay ); 
		}

		// 終了
		StartFlg = false;
	}

	// 計測メソッド
	public IEnumerator MesureUpdateEx( Callback rhythmCallback = null, Callback touchCallback = null )
	{
		// Uses the same round timing as MesureUpdate, but calls the caller's callbacks instead of
		// playing sounds. It keeps its own count and does not set StartFlg. It still writes
		// m_timer, which DeltaTime and DelayCheck read.
		int checkCount = 0;
		
		while( true )
		{
			m_timer = Time.time;

			if( checkCount >= ( int )STATE_COUNT.AUDIO_DELAY_CHECK_COUNT )
			{
				while( DeltaTime() < 1.0f )
				{
					yield return null;
				}
				break;
			}
			
			while( DeltaTime() < 0.5f )
			{
				yield return null;
			}
			
			if( null != rhythmCallback ) { rhythmCallback(); }
			
			while( DeltaTime() < 1.0f )
			{
				yield return null;
			}
			
			if( null != rhythmCallback ) { rhythmCallback(); }
			
			while( DeltaTime() < 1.5f )
			{
				yield return null;
			}

			if( null != rhythmCallback ) { rhythmCallback(); }
			
			while( DeltaTime() < 2.0f )
			{
				yield return null;
			}
			
			if( null != touchCallback ) { touchCallback(); }
			
			++checkCount;
		}
	}
	
	private float DeltaTime()
	{
		return Time.time - m_timer;
	}

	private float DelayTime()
	{
		// A touch at 0.1 s into a round gives +0.1, late against the previous judge sound. A touch
		// at 1.9 s gives -0.1, early against the coming one.
		if( DeltaTime() <= 1.0f )
		{	// 最初の１秒は音のディレイ秒に足す
			return DeltaTime();
		}
		
		return DeltaTime() - 2.0f;	// １秒以上たっているので２を引いた値を返す
	}
	
	// 音が鳴っている間のタッチをディレイ値に変更する:タッチのライフサイクルの開始
	private void DelayCheck()
	{
		// Only StartFlg is checked, so a touch during a pause still counts.
		if( !StartFlg )
		{
			return;
		}

		// Round 0 touches are ignored.
		if( m_checkCount >= 1 )
		{
			m_delaySum += DelayTime();
			++m_touchCount;
		}

		if( null != m_touchCallback ) { m_touchCallback(); }
	}
	
	// 音再生メソッド
	private void PlaySound( AudioClip clip )
	{
		if( null == clip ){ return; }

		// Before round 4, sounds play through UnityEffectAudioPlayName, and from round 4 through
		// EffectAudioPlayName.
		if( m_checkCount < ( int )STATE_COUNT.TOUCH_DELAY_CHECK_COUNT )
		{
			m_soundManager.UnityEffectAudioPlayName( clip.name, false, 100 );
		}
		else
		{
			m_soundManager.EffectAudioPlayName( clip.name, false, 100 );
		}
		
		if( clip.name == TouchTimingSound.name )
		{
			m_delaySum -= DelayTime();	// 再生できていない時も、ディレイ値がひかれるのでここで調整
		}
	}

	// 音再生メソッド
	private void PlaySound2( string seName )
	{
		m_soundManager2.SeAudioPlayName( seName );
	}

	///<summary>
	///計測開始
	///</summary>
	///<param name = "mesureCallback">計測終了時に呼び出されるコールバック</param>
	public void MesureStart( MesureCallback mesureCallback = null, Callback touchCallback = null )
	{
		// A running measurement is left alone here; MesureReStart stops and replaces it. The
		// stored enumerator is what pause and resume later stop and start.
		if( StartFlg )
		{// 計測中は抜ける
			return;
		}
		
		Reset();

		m_touchCallback = touchCallback;

		m_mesureUpdate = MesureUpdate( mesureCallback );
		StartCoroutine( m_mesureUpdate );
	}

	///<summary>
	///再計測
	///</summary>
	///<param name = "mesureCallback">計測終了時に呼びだされるコールバック</param>
	public void MesureReStart( MesureCallback callback = null, Callback touchCallback = null )
	{
		if( StartFlg )
		{// 計測中なら停止してリセットする
			// Reset also stops the stored coroutine, so only the new measurement runs afterwards.
			StopCoroutine( m_mesureUpdate );
		}

		Reset();

		m_touchCallback = touchCallback;

		m_mesureUpdate = MesureUpdate( callback );
		StartCoroutine( m_mesureUpdate );
	}

	///<summary>
	///ポーズ
	///</summary>
	public void MesurePause()
	{
		if( PauseFlg )
		{
			return;
		}

		if( StartFlg )
		{// 計測中なら音とタイマーを停止する
			PauseFlg = true;
			// Stopping keeps the enumerator's position, so MesureResume restarts the same one and
			// continues from its last yield. Only effect audio on BGMEffectManager is paused here.
			StopCoroutine( m_mesureUpdate );
			m_pauseTime = Time.time;
			m_soundManager.EffectAudioAllPause();
		}
	}

	///<summary>
	///再開
	///</summary>
	public void MesureResume()
	{
		// Does nothing unless paused. A stop or restart in between clears PauseFlg.
		if( !PauseFlg )
		{
			return;
		}

		if( StartFlg )
		{
			PauseFlg = false;
			// Time.time keeps moving during a pause, so the round start is shifted by the paused
			// time before the pending waits continue.
			m_timer += Time.time - m_pauseTime;
			StartCoroutine( m_mesureUpdate );
			m_soundManager.EffectAudioAllResume();
		}
	}
	
	///<summary>
	///計測を終了する
	///</summary>
	public void MesureStop()
	{
		// Clears only the flags and the coroutine, and the callback is not called. Counts and sums
		// stay until the next start calls Reset.
		if( StartFlg )
		{// 計測中なら音とタイマーを停止する
			PauseFlg = false;
			StartFlg = false;
			StopCoroutine( m_mesureUpdate );
			m_mesureUpdate = null;
		}
	}
	
	///<summary>
	///リセット
	///</summary>
	private void Reset()
	{
		// Stops any stored coroutine and clears every count, sum and flag, so a new measurement
		// begins at round 0.
		m_timer			= 0.0f;
		
		// 計算に使用するもの
		m_delaySum		= 0.0f;;
		m_allDelay		= 0.0f;;
		m_audioDelay	= 0.0f;

		// 計測結果
		m_touchDelay	= 0.0f;

		m_touchCount	= 0;
		m_checkCount	= 0;

		StartFlg		= false;
		FinishFlg		= false;
		PauseFlg		= false;

		if( null != m_mesureUpdate )
		{
			StopCoroutine( m_mesureUpdate );
		}

		m_mesureUpdate = null;
	}

	// テスト用
	// ボタンSE
	private void ButtonClick( string name )
	{
	}
	
	public void OnDisable()
	{
		// DelayCheck receives the touch collider's OnDown only while this component is enabled.
		m_touchCollider.OnDown -= DelayCheck;
	}
	
	public void OnEnable()
	{
		m_touchCollider.OnDown += DelayCheck;
	}
}
