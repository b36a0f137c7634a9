/*
 * In Awake, writes a fixed world matrix and this camera's current view and projection matrices
 * into every material of each listed renderer, then deactivates its own GameObject. Because the
 * matrices are written only once, the materials keep these values even if the camera later moves.
 */
using UnityEngine;

namespace ShaderUtility{
/**
 * ゲーム画面を描画するオブジェクトにカメラの逆投影ワールド情報を送るクラス
 * カメラにつけて、master material listに入れてあるレンダラーを登録して使う
 */
public class SendCameraMatrix : MonoBehaviour {

	public Renderer[]	_renderer;

	private Matrix4x4	_world_matrix;

	/**
	 * 初期化
	 */
	void Awake() {
		Camera camera	= GetComponent<Camera>();

		_world_matrix	= new Matrix4x4();
		// Translation (0,1,0), rotation of 0 degrees and unit scale.
		_world_matrix.SetTRS(new Vector3(0, 1, 0), Quaternion.AngleAxis(0.0f, new Vector3(0, 1, 0)), new Vector3(1, 1, 1));

		for(int i=0; i<_renderer.Length; i++){
			for(int j=0; j<_renderer[i].materials.Length; j++){

				_renderer[i].materials[j].SetMatrix("_ScreenWorld", _world_matrix); 
				_renderer[i].materials[j].SetMatrix("_ScreenCameraView", camera.worldToCameraMatrix);
				_renderer[i].materials[j].SetMatrix("_ScreenCameraProj", camera.projectionMatrix);
			}
		}

		// Deactivating here means this runs only once, in Awake.
		transform.gameObject.SetActive(false);
	}
}
}
