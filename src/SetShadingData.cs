/*
 * Feeds a simple shadow mapping setup: Start builds a fixed bias matrix and collects the materials
 * under this object, and Update then pushes the depth texture and the light camera's matrices to
 * each collected material every frame. The material list is filled once, so renderers added later
 * are not updated. Nothing is sent while LightCamera is unassigned.
 */
using System.Collections.Generic;
using UnityEngine;

/*
//----------------------------------------------------------------------------
//・UIRWを実現するために、簡易的なシャドーマッピングシステムを組み込んだもの
//
//シーン内に「Directional Light」と言うオブジェクトをシーン内に追加して、
//影になるオブジェクトを設定しスクリプトに反映させてください。
//
//----------------------------------------------------------------------------
*/

public class SetShadingData : MonoBehaviour {

	// 影のDepthTextureを確認するテクスチャ
	public Texture DepthTexture;

	// ShadowCasterを照射しているカメラ
	public GameObject LightCamera;

	// テクスチャ用の変換行列
	private Matrix4x4 tMatrix = new Matrix4x4 ();
	/// <summary>
	/// Filled only in Start by searchMaterial; Update iterates it every frame.
	/// </summary>
	private List<Material> materialList = new List<Material> ();

	/*====================================================================
	・void Start()
	--------------------------------------------
	　機能説明	マテリアル情報を取得	
	　Parameter	なし
	　Return		なし
	====================================================================*/
	void Start() {

		//テクスチャ変換用行列作成
		tMatrix.m00 = 0.5f;
		tMatrix.m01 = 0.0f;
		tMatrix.m02 = 0.0f;
		// Together with the 0.5 scale this maps clip space x and y from -1..1 to 0..1, e.g. x = -1
		// gives 0.5 * -1 + 0.5 = 0 and x = 1 gives 1; z and w pass through unchanged.
		tMatrix.m03 = 0.5f;
		tMatrix.m10 = 0.0f;
		tMatrix.m11 = 0.5f;
		tMatrix.m12 = 0.0f;
		tMatrix.m13 = 0.5f;
		tMatrix.m20 = 0.0f;
		tMatrix.m21 = 0.0f;
		tMatrix.m22 = 1.0f;
		tMatrix.m23 = 0.0f;
		tMatrix.m30 = 0.0f;
		tMatrix.m31 = 0.0f;
		tMatrix.m32 = 0.0f;
		tMatrix.m33 = 1.0f;

		// A depth of 2 lets the search visit this object and then one more recursive pass before
		// depth reaches 0.
		this.searchMaterial(this.transform, 2);

	}

	void Update () {
		if(LightCamera != null) {

			// 視点行列取得
			var data = LightCamera.GetComponent<Camera>();
			// Light view-projection: world space first goes into the light camera's space, then
			// into its clip space.
			Matrix4x4 lightMatrix = data.projectionMatrix * data.worldToCameraMatrix;

			// テクスチャ変換
			Matrix4x4 texMatrix = tMatrix * data.projectionMatrix;
			// Same product as lightMatrix with the bias applied last, i.e. tMatrix * projection *
			// worldToCamera, giving texture coordinates into the depth texture.
			texMatrix *= data.worldToCameraMatrix;

			foreach(Material mate in materialList) {
				mate.SetTexture("_DepthTexture", DepthTexture);
				mate.SetMatrix("_LightMatrix", lightMatrix);
				mate.SetMatrix("_LightTexMatrix", texMatrix);
			}
		}
	}

	/*====================================================================
	・void searchMaterial(Transform)
	--------------------------------------------
	　機能説明	指定オブジェクトからMaterialを割り当てて定義
	　Parameter	In:対象オブジェクト、階層の深さ
	　Return	なし
	====================================================================*/
	private void searchMaterial(Transform obj, int depth) {

		// Recursion stops when the remaining depth runs out; depth is decremented before the
		// children are visited.
		if(depth <= 0) return;
		depth--;

		Renderer renderList = obj.GetComponent<Renderer>();
		if(renderList != null) {
			// Reading Renderer.materials gives this renderer its own material instances, so the
			// matrices set later affect only these renderers.
			for(int i = 0; i < renderList.materials.Length; i++) {
				materialList.Add(renderList.materials[i]);
			}
		}

		// GetComponentsInChildren returns obj itself and every descendant at any level, not only
		// direct children, so depth limits recursion passes rather than hierarchy levels.
		Transform[] childs = obj.GetComponentsInChildren<Transform>();
		if(childs != null) {
			for(int i = 0; i < childs.Length; i++ ) {
				searchMaterial(childs[i], depth);
			}
		}

	}

}
