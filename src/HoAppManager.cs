/*
 * Forwards Unity application lifecycle callbacks to configurable receivers through SendMessage:
 * focus and pause go to their target object and method name, and quit goes to its target, with
 * Application.Quit called when no quit receiver is set. Pause events also record the local time of
 * the last pause and resume.
 */
using UnityEngine;

/// <summary>
/// 概要説明   : HoAppManager
/// 説明       : アプリ管理クラス
/// </summary>
public class HoAppManager : MonoBehaviour
{
    public GameObject m_focusTargetObj = null; //フォーカス通知送信先オブジェクト
    public GameObject m_pauseTargetObj = null; //一時停止通知送信先オブジェクト
    public GameObject m_quitTargetObj = null;  //終了通知送信先オブジェクト

    public string m_focusFncName = string.Empty;  //フォーカス通知関数名
    public string m_pauseFncName = string.Empty;  //一時停止通知関数名
    public string m_quitFncName = string.Empty;   //終了通知関数名

    private System.DateTime m_stopTime;		//アプリの停止時刻
    private System.DateTime m_restartTime;	//アプリの再起動時刻

    /// <summary>
    /// フォーカス
    /// </summary>
    private void OnApplicationFocus( bool argFocusStatus )
    {
        // Both an object and a non-empty method name are needed before anything is sent.
        if( m_focusTargetObj != null && m_focusFncName.Length > 0 )
        {
            m_focusTargetObj.SendMessage( m_focusFncName, argFocusStatus );
        }
    }

    /// <summary>
    /// 一時停止通知
    /// </summary>
    private void OnApplicationPause( bool argPauseStatus )
    {
        // true means the app is going to the background, false that it is coming back; each call
        // overwrites only its own timestamp.
        if( argPauseStatus == true )
        {
            //アプリ停止時刻を取得する
            m_stopTime = System.DateTime.Now.ToLocalTime();
        }
        else
        {
            //アプリ再起動時刻を取得する
            m_restartTime = System.DateTime.Now.ToLocalTime();
        }
        
        if (m_pauseTargetObj != null && m_pauseFncName.Length > 0 )
        {
            m_pauseTargetObj.SendMessage(m_pauseFncName, argPauseStatus);		//フォーカスを失った場合に一時停止を実施する
        }
    }

    /// <summary>
    /// 終了通知
    /// </summary>
    private void OnApplicationQuit()
    {
        if( m_quitTargetObj != null && m_quitFncName.Length > 0 )
        {
            m_quitTargetObj.SendMessage( m_quitFncName );
        }
        else
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// アプリ停止時刻を取得
    /// </summary>
    public System.DateTime GetAppStopTime()
    {
        // Returns the default DateTime until a pause has been seen.
        return ( m_stopTime );
    }

    /// <summary>
    /// アプリ再起動時刻を取得
    /// </summary>
    public System.DateTime GetAppRestartTime()
    {
        // Returns the default DateTime until a resume has been seen.
        return ( m_restartTime );
    }

}
