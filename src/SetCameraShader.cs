/*
 * In Start, makes this object's Camera draw every object with renderShader, passing a null
 * replacement tag so no tag filtering applies.
 */
using UnityEngine;

/**
 * カメラにセットすると、そのシェーダをどのオブジェクトにも使用するようにするクラス
 */
public class SetCameraShader : MonoBehaviour {

	public Shader	renderShader;
	
	// Use this for initialization
	void Start () {
		if(renderShader != null){
			GetComponent<Camera>().SetReplacementShader(renderShader, null);
		}
	}
}
