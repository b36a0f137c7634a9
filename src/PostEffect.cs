/*
 * Camera image effect that passes each rendered frame through a material built from the assigned
 * shader the first time a frame is rendered. With no shader set it does nothing.
 */
using UnityEngine;

public class PostEffect : MonoBehaviour {
	public Shader shader;
	private Material material;

	// Use this for initialization
	void Start () {
	
	}
	

	public void OnRenderImage(RenderTexture source, RenderTexture destination){
		if(shader != null){
			if(material == null){
				material	=	new Material(shader);
			}
			Graphics.Blit(source, destination, material);
		}
	}
}
