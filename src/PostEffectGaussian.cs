using UnityEngine;

/// <summary>
/// Camera effect that blurs each frame with a shader found by name. Start builds up to eight
/// Gaussian weights from samplingNum and dispersion, scales them by a total that counts each weight
/// twice, and sends them packed into two Vector4s together with the texture size. If the shader is
/// not found, both Start and OnRenderImage do nothing.
/// </summary>
public class PostEffectGaussian : MonoBehaviour {
	
	private Shader	gaussianShader;

	private Material	gaussianMaterial;
	
	// 重み用配列.
	public	float[]			gausWeight;
	
	/// <summary>
	/// Only the first eight samples are used, because the weight array has eight slots.
	/// </summary>
	public	int	samplingNum		=	8;
	public	float	dispersion	=	5;
	public	int	textureSize		=	512;
	
	// Use this for initialization
	void Start () {
		// シェーダーを読み込み.
		this.gaussianShader	=	Shader.Find("Custom/Gaussian");
		
		if(this.gaussianShader != null){
			// シェーダーからマテリアルを作る.
			this.gaussianMaterial	=	new Material(this.gaussianShader);
			
			// 重み用の配列を作る.
			this.gausWeight			=	new float[8];
			float totalWeight = 0;
			float weight;
			for(int i=0;i<this.gausWeight.Length;i++){
				this.gausWeight[i]	=	0.0f;
			}
			
			// gausWeight配列に値を入れる.ガウス分布演算.
			for(int i=0;i<this.samplingNum && i<this.gausWeight.Length;i++){
				weight	=	Mathf.Exp( -0.5f * (float)( i * i ) / (this.dispersion * this.dispersion ) );
				// Each weight is counted twice in the total, once for each side of the centre tap.
				totalWeight	+=	2.0f	*	weight;
				this.gausWeight[i]	=	weight;
			}
			// 最後に、最初の値を調整する.
			this.gausWeight[0]	*=	2.0f;
			// 配列の値を0~1に正規化する.
			float total	=	0;
			for(int i	= 0;	i <	this.samplingNum && i < this.gausWeight.Length;	i++){
				// Slots beyond samplingNum stay 0 and are not divided.
				this.gausWeight[i]	/=	totalWeight;
				total	+=	this.gausWeight[i];
			}
			
			this.gaussianMaterial.SetFloat("_TextureSize",this.textureSize);
			
			// Weightの変数(4つgausWeight配列から値を抜き出す).
			Vector4 Weights	=	new Vector4();
			// Reads indices 0 to 7, so the array must keep at least eight entries.
			Weights.Set(this.gausWeight[0],this.gausWeight[1],this.gausWeight[2],this.gausWeight[3]);
			this.gaussianMaterial.SetVector("_Weight1",Weights);
			Weights.Set(this.gausWeight[4],this.gausWeight[5],this.gausWeight[6],this.gausWeight[7]);
			this.gaussianMaterial.SetVector("_Weight2",Weights);
		}
	}
	
	// OnRenderImageはレンダリング直後に呼ばれるコールバック関数.
	public void OnRenderImage(RenderTexture source, RenderTexture destination){
		if(this.gaussianShader != null){
			// ガウシアン処理用のシェーダを使ってポストエフェクトをかける.
			Graphics.Blit(source,destination,this.gaussianMaterial);
		}
	}
}
