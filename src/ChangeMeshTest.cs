/*
 * Builds a character from five part models placed as children of this object, and swaps single
 * parts between two variants at run time. Start creates each part from the prefab assigned in
 * initializeModel, or from a Resources path when that slot is empty, then shifts it by this
 * object's position and parents it here. Each public Change*Mesh method finds the current part by
 * its clone name and passes it to changeModel. changeModel replaces the part and then restarts the
 * "start" animation on every child through animationPlay.
 */
using UnityEngine;

//メッシュデータテスト用
public class ChangeMeshTest : MonoBehaviour {
	

	//モデル（メッシュデータ）
	private Transform modelTransform;

	//デモ用モデルその他
	public GameObject[] initializeModel = new GameObject[5];

	// Use this for initialization
	void Start () {
		//モデルの親
		modelTransform = this.GetComponent<Transform>();

		//新しいプレハブモデル
		string[] modelName = {"Prefab/Oni_Body","Prefab/Oni_Face","Prefab/Oni_Hair","Prefab/Oni_LBody","Prefab/Oni_Ribbon"};
		// initializeModel is indexed alongside modelName, so it needs at least five slots; a
		// prefab assigned in the inspector for a slot takes priority over the Resources path.
		for(int i=0 ; i<modelName.Length ; ++i)
		{
			GameObject model = null;
			//初期化時にモデルをアタッチしていない場合
			if(initializeModel[i]==null)
			{
				//モデルの生成
				model = createModel(modelName[i]);
			}
			//初期化時にモデルをアタッチしている場合
			else
			{
				//モデルの生成
				model = Instantiate(initializeModel[i]) as GameObject;
				model.transform.position += this.transform.position;
			}
			model.transform.SetParent(this.transform);
		
		}

	}

	//モデルの生成
	private GameObject createModel( string modelName )
	{
		//Resourcesフォルダの中のモデルをパスで指定する
		GameObject model = Instantiate(Resources.Load(modelName)) as GameObject;
		//オフセット調整
		if(model != null)
		{
			model.transform.position += this.transform.position;
		}

		return model;
	}

	//モデルの切り替え
	private void changeModel( string source, string destination)
	{
		// Instantiate appends "(Clone)" to the prefab name, which is why callers look parts up by
		// names such as "Oni_Hair(Clone)".
		Transform obj = modelTransform.FindChild(source);

		//切り替え元が見つからない場合は何もしない
		if(obj == null){
			return;
		}

		// If the destination prefab can't be loaded from Resources, the old part is kept unchanged
		// and no animation is restarted.
		if(obj != null && Resources.Load(destination) != null)
		{
			GameObject model = createModel(destination);
			model.transform.SetParent(obj.transform.parent);

			// Destroy takes effect only at the end of the frame, so the old part is detached
			// first; otherwise the loop in animationPlay would still count it as a child.
			obj.parent = null;
			Destroy(obj.gameObject);

			//アニメーション再生
			animationPlay("start",0,0.0f);

		}
	}

	/// <summary>
	/// アニメーションの再生
	/// </summary>
	/// <param name="stateName">Animator上でのアニメーション名</param>
	private void animationPlay( string stateName=null,int layer=-1,float normalizedTime=0)
	{
		//モデルパーツすべてにアニメーションを付ける処理
		for(int i=0 ; i<this.transform.childCount ; ++i){
			Transform child = this.transform.GetChild(i);
			// Every direct child is expected to carry an Animator, and all parts, including the
			// newly created one, are set to the same state and time together.
			child.GetComponent<Animator>().Play(stateName,layer,normalizedTime);
		}

	}

	//メッシュ変更 Start -------------------------------------------

	public void ChangeHairMesh()
	{
		//オニの頭
		if(modelTransform.FindChild("Oni_Hair(Clone)") != null)
		{
			// Toggles between the two variants; if neither clone name is present, changeModel
			// finds nothing and no swap happens.
			changeModel("Oni_Hair(Clone)","Prefab/Oni_Hair_2");

		}
		//少年の頭
		else
		{
			changeModel("Oni_Hair_2(Clone)","Prefab/Oni_Hair");

		}
	}

	public void ChangeFaceMesh()
	{
		//オニの顔
		if(modelTransform.FindChild("Oni_Face(Clone)") != null)
		{
			changeModel("Oni_Face(Clone)","Prefab/Oni_Face_2");

		}
		//少年の顔
		else
		{
			changeModel("Oni_Face_2(Clone)","Prefab/Oni_Face");

		}
	}

	public void ChangeRibbonMesh()
	{
		//オニのリボン
		if(modelTransform.FindChild("Oni_Ribbon(Clone)") != null)
		{
			changeModel("Oni_Ribbon(Clone)","Prefab/Oni_Ribbon_2");

		}
		//少年のリボン
		else
		{
			changeModel("Oni_Ribbon_2(Clone)","Prefab/Oni_Ribbon");

		}
	}

	public void ChangeBodyMesh()
	{
		//オニの体
		if(modelTransform.FindChild("Oni_Body(Clone)") != null)
		{
			// Unlike the other parts, the body's alternate variant is Oni_Body_3.
			changeModel("Oni_Body(Clone)","Prefab/Oni_Body_3");

		}
		//少年の体
		else
		{
			changeModel("Oni_Body_3(Clone)","Prefab/Oni_Body");

		}
	}

	public void ChangeFootMesh()
	{
		//オニの義足
		if(modelTransform.FindChild("Oni_LBody(Clone)") != null)
		{
			changeModel("Oni_LBody(Clone)","Prefab/Oni_LBody_2");

		}
		//少年の普通の足
		else
		{
			changeModel("Oni_LBody_2(Clone)","Prefab/Oni_LBody");

		}
	}
}
