/*
 * Runs a timing calibration. MesureStart shows and starts the measurer, MesureEnd converts the
 * result and opens the confirm dialog, and the dialog's OK or cancel decides what comes next. Two
 * entry points share this flow: TimeSettingStart reports back through a callback, while
 * TimeSettingStartEx saves the values and leaves the scene itself. Callers can poll the public
 * flags to follow progress.
 */
using UnityEngine;

/// <summary>
/// タイミング合わせ：TimeSettingMesure で計測し、TimeSettingDialog で決定かやり直しを選ぶ
/// </summary>
public class TimeSettingScene : MonoBehaviour {

	public delegate void onComplete();

	// 計測（タイミング合わせの画面に付く）
	[SerializeField] private TimeSettingMesure m_timeSettingMesure = null;
	// 計測結果の確認ダイアログ
	[SerializeField] private TimeSettingDialog m_timeSettingDialog = null;

	private onComplete m_callback;
	// 決定後に設定を保存して元の画面に戻る
	private bool m_exFlg;

	// 計測中
	public bool StartFlg { get; private set; }
	// 計測と確認が終わった
	public bool CompliteFlg { get; private set; }
	// やり直しを選んだ
	public bool AgainFlg { get; private set; }
	// タッチのずれ（フレーム数、GlobalManager.g_timingNum と同じ単位）
	public int TimingNum { get; private set; }
	// 音のずれ（秒）
	public float AudioDelay { get; private set; }

	/// <summary>
	/// タイミング合わせの開始（チュートリアルの通しプレイ用）
	/// </summary>
	public void TimeSettingStart(onComplete callback) {
		m_exFlg = false;
		m_callback = callback;
		MesureStart();
	}

	/// <summary>
	/// タイミング合わせのみの開始：決定すると設定を保存して元の画面に戻る
	/// </summary>
	public void TimeSettingStartEx() {
		m_exFlg = true;
		m_callback = null;
		MesureStart();
	}

	/// <summary>
	/// 計測を止める
	/// </summary>
	public void TimeSettingStop() {
		m_timeSettingMesure.MesureStop();
		m_timeSettingMesure.gameObject.SetActive(false);
		StartFlg = false;
	}

	private void MesureStart() {
		StartFlg = true;
		CompliteFlg = false;
		AgainFlg = false;
		m_timeSettingMesure.gameObject.SetActive(true);
		m_timeSettingMesure.MesureStart(MesureEnd);
	}

	private void MesureEnd(float touchDelay, float soundDelay) {
		StartFlg = false;
		m_timeSettingMesure.gameObject.SetActive(false);
		// Divides the touch delay by 0.01667 and rounds, so 0.05 gives 2.9994, stored as 3.
		TimingNum = Mathf.RoundToInt(touchDelay / 0.01667f);
		AudioDelay = soundDelay;
		Debug.Log("[TimeSetting] touchDelay=" + touchDelay + " soundDelay=" + soundDelay + " timingNum=" + TimingNum);
		m_timeSettingDialog.DrawDialog(DialogOk, DialogCancel);
	}

	private void DialogOk(TimeSettingDialog.DialogType dialog) {
		AgainFlg = false;
		CompliteFlg = true;
		if (m_exFlg) {
			GlobalManager.Instance.g_timingNum = TimingNum;
			PlayerPrefs.SetInt("timingNum", GlobalManager.Instance.g_timingNum);
			// A zero sound delay leaves the saved audio delay as it was.
			if (AudioDelay != 0) {
				GlobalManager.Instance.g_audioDelay = AudioDelay;
				PlayerPrefs.SetFloat("audioDelay", GlobalManager.Instance.g_audioDelay);
			}
			PlayerPrefs.Save();
			FadeInOut.SceneChangeWaitFlagSetting(true);
			FadeInOut.LoadSceneFade(SceneDataList.GetSceneName(TutorialGameScene.g_backScene), 0.5f, Color.white);
		}
		// The callback is null on the TimeSettingStartEx path, so only TimeSettingStart callers
		// are notified.
		if (m_callback != null) {
			m_callback();
		}
	}

	private void DialogCancel(TimeSettingDialog.DialogType dialog) {
		AgainFlg = true;
		CompliteFlg = true;
		// タイミング合わせのみの時はここで計測し直す（通しプレイは TutorialGameScene がやり直す）
		if (m_exFlg) {
			MesureStart();
		}
	}
}
