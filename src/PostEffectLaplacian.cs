/*
 * Camera effect that runs each frame through a Laplacian shader found by name. Start sends a 3x3
 * kernel, as a matrix, and the texture size to the material once.
 */
using UnityEngine;

public class PostEffectLaplacian : MonoBehaviour {

	private Shader	laplacian;

	/// <summary>
	/// Sent to the shader only in Start.
	/// </summary>
	public	int	TextureSize	=	512;
	public	float[]	Kernel;

	Matrix4x4	KernelMatrix;
	
	Material	laplacianMaterial;
	// Use this for initialization
	void Start () {
		this.laplacian	=	Shader.Find("Custom/Laplacian");

		this.Kernel			=	new float[9];
		this.KernelMatrix	=	new Matrix4x4();
		this.laplacianMaterial	=	new Material(this.laplacian);
		// ラプラシアンフィルタ
		this.KernelMatrix.m00	=	this.Kernel[0]		=	 1.0f;
		this.KernelMatrix.m01	=	this.Kernel[1]		=	 1.0f;
		this.KernelMatrix.m02	=	this.Kernel[2]		=	 1.0f;
		this.KernelMatrix.m10	=	this.Kernel[3]		=	 1.0f;
		// A centre of -10 with eight 1s makes the kernel sum to -2, so a flat region of value v
		// maps to -2v instead of 0.
		this.KernelMatrix.m11	=	this.Kernel[4]		=	-10.0f;
		this.KernelMatrix.m12	=	this.Kernel[5]		=	 1.0f;
		this.KernelMatrix.m20	=	this.Kernel[6]		=	 1.0f;
		this.KernelMatrix.m21	=	this.Kernel[7]		=	 1.0f;
		this.KernelMatrix.m22	=	this.Kernel[8]		=	 1.0f;

		this.laplacianMaterial.shader	=	this.laplacian;
		this.laplacianMaterial.SetFloat("_TextureSize",this.TextureSize);
		this.laplacianMaterial.SetMatrix("Kernel",this.KernelMatrix);
	}
	
	// レンダリング直後に呼ばれるコールバック関数.
	public void OnRenderImage(RenderTexture source, RenderTexture destination){			
		Graphics.Blit(source,destination,this.laplacianMaterial);
	}
}
