/*
 * Polls the CRI Atom latency estimator once per frame and exposes whether a measurement has
 * finished and what it measured. InitializeEstimator and FinalizeEstimator start and stop the
 * module behind one flag, so repeated calls in either direction do nothing. Update overwrites the
 * cached info struct every frame, and CheckEstimatorStatus and GetEstimatedLatency only read that
 * copy, so their answers date from the most recent Update rather than from the moment of the call.
 */
using UnityEngine;

/*
//----------------------------------------------------------------------------
// サウンド遅延時間計測クラス
//
//----------------------------------------------------------------------------
*/

public class EstimateSoundLatency : MonoBehaviour {

  // 遅延情報が格納された構造体
  CriAtomExLatencyEstimator.EstimatorInfo info;

  // 初期化フラグ
  private bool is_initialized = false;

  /*====================================================================
  ・void Update()
  --------------------------------------------
  　機能説明  毎フレーム情報取得
  　Parameter 第一引数：なし
  　Return：なし
  ====================================================================*/
  void Update () {

    // 遅延情報の取得
    info = CriAtomExLatencyEstimator.GetCurrentInfo();
  }


  /*====================================================================
  ・public void InitializeEstimator()
  --------------------------------------------
  　機能説明  遅延時間測定計測モジュール初期化
  　Parameter 第一引数：なし
  　Return：なし
  ====================================================================*/
  public void InitializeEstimator() {
    // A second call while already initialized is skipped, so the module is started once until
    // FinalizeEstimator clears the flag.
    if(!is_initialized) {
        CriAtomExLatencyEstimator.InitializeModule();
        is_initialized = true;
    }
  }

  /*====================================================================
  ・public void FinalizeEstimator()
  --------------------------------------------
  　機能説明  遅延時間測定計測モジュール終了
  　Parameter 第一引数：なし
  　Return：なし
  ====================================================================*/
  public void FinalizeEstimator() {
    // Finalizing only happens after a successful InitializeEstimator, so calling this twice or
    // without initializing does nothing.
    if(is_initialized) {
      CriAtomExLatencyEstimator.FinalizeModule();
      is_initialized = false;
    }
  }

  /*====================================================================
  ・public bool CheckEstimatorStatus()
  --------------------------------------------
  　機能説明  遅延時間測定計測モジュールが測定に成功したかの確認
  　Parameter 第一引数：なし
  　Return：測定完了ならtrue
  ====================================================================*/
  public bool CheckEstimatorStatus() {

    // Reads the struct cached by Update, so the result reflects the last frame's poll.
    if(info.status == CriAtomExLatencyEstimator.Status.Done) {
        return true;
    }

    return false;
  }

  /*====================================================================
  ・public uint GetEstimatedLatency()
  --------------------------------------------
  　機能説明  遅延時間測定計測モジュールで測定した時間を取得
  　Parameter 第一引数：なし
  　Return：測定した遅延時間
  ====================================================================*/
  public uint GetEstimatedLatency() {
    // Returns the cached value whatever the status is, so callers should check
    // CheckEstimatorStatus first.
    return info.estimated_latency;
  }
}
