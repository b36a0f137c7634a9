/*
 * Two-pass camera effect. A Laplacian shader turns each frame into an edge image in a temporary
 * render texture, then a second shader combines that edge image with ColorEdgeTexture and writes
 * the result to the destination. Start looks up both shaders by name, builds their materials and
 * sends the 3x3 kernel, as a matrix, plus the texture size to the Laplacian material.
 */
using UnityEngine;

public class PostEffectCompositeEdge : MonoBehaviour {

	// ラプラシアンフィルタ用シェーダ.
	private Shader	laplacian;
	// エッジとカラー映像合成用シェーダ.
	private Shader	synthesize;

	public	RenderTexture ColorEdgeTexture;
	/// <summary>
	/// Sent to the shader only in Start, so changes made later have no effect.
	/// </summary>
	public	int TextureSize	=	512;
	public	float[]	Kernel;
	// ラプラシアンフィルタの行列値.
	Matrix4x4	KernelMatrix;
	// ラプラシアンフィルタ用シェーダから生成されるマテリアル.
	Material	laplacianMaterial;
	// エッジとカラー映像合成用シェーダから生成されるマテリアル.
	Material	synthesizeMaterial;

	// Use this for initialization
	void Start () {
		// シェーダを格納.
		this.laplacian		=	Shader.Find("Custom/Laplacian");
		this.synthesize	=	Shader.Find("Custom/Synthesize");

		// シェーダ処理に必要な変数を初期化.
		this.Kernel						=	new float[9];
		// The same nine weights are kept both as the public array and as the matrix that is sent
		// to the shader.
		this.KernelMatrix				=	new Matrix4x4();
		// ラプラシアンフィルタ用マテリアルを生成.
		this.laplacianMaterial			=	new Material(this.laplacian);
		// エッジとカラー映像合成用マテリアルを生成.
		this.synthesizeMaterial			=	new Material(this.synthesize);
		// ラプラシアンフィルタの畳み込みカーネルを指定.
		this.KernelMatrix.m00	=	this.Kernel[0]		=	 1.0f;
		this.KernelMatrix.m01	=	this.Kernel[1]		=	 1.0f;
		this.KernelMatrix.m02	=	this.Kernel[2]		=	 1.0f;
		this.KernelMatrix.m10	=	this.Kernel[3]		=	 1.0f;
		// The centre weight of -8 balances the eight 1s so the kernel sums to zero. A flat area
		// therefore gives 0, and only changes in intensity produce edge values.
		this.KernelMatrix.m11	=	this.Kernel[4]		=	-8.0f;
		this.KernelMatrix.m12	=	this.Kernel[5]		=	 1.0f;
		this.KernelMatrix.m20	=	this.Kernel[6]		=	 1.0f;
		this.KernelMatrix.m21	=	this.Kernel[7]		=	 1.0f;
		this.KernelMatrix.m22	=	this.Kernel[8]		=	 1.0f;
		// ラプラシアンフィルタ用マテリアルにシェーダ処理に必要な変数を送る.
		this.laplacianMaterial.SetFloat("_TextureSize",this.TextureSize);
		this.laplacianMaterial.SetMatrix("Kernel",this.KernelMatrix);
	}
	
	// レンダリング直後に呼ばれるコールバック関数.
	public void OnRenderImage(RenderTexture source, RenderTexture destination){
		// ラプラシアン処理用のシェーダを使ってポストエフェクトをかける.
		// 畳み込みされた画像を格納するため、入力先(destination)を指定したRT(エッジ画像)に変更.
		RenderTexture edge = RenderTexture.GetTemporary(source.width, source.height, 0);
		Graphics.Blit(source, edge, this.laplacianMaterial);
		// エッジとカラー映像合成用マテリアルにエッジとカラー映像のテクスチャへの参照を格納する.
		this.synthesizeMaterial.SetTexture("_TextureA", edge);
		// _TextureA is the edge image just written to a temporary texture; _TextureB is the assigned
		// colour texture.
		this.synthesizeMaterial.SetTexture("_TextureB", this.ColorEdgeTexture);
		// エッジとカラー映像を合成し、カラー画像のRTに格納される.
		Graphics.Blit(this.ColorEdgeTexture, destination, this.synthesizeMaterial);
		// Released only after the second blit has read it through _TextureA.
		RenderTexture.ReleaseTemporary(edge);
	}
}
