using UnityEngine;

/// <summary>
/// ダンスモーションのコントロールデータの基底(種別と開始時間).
/// 種別: 1 移動 2 簡易移動 3 カーブ移動 4 アニメーション 5 マテリアル変更 6 個別ライト 7 スフィアマップ 8 パーツ点滅
///       9 向き指定の簡易移動 10 簡易カーブ移動 11 座標変更
/// </summary>
public class DanceMotionControlDataBase{

	public int _type;			// 種別
	public float _begin_time;	// 開始時間(再生開始からの秒)

	public DanceMotionControlDataBase(){}

};
