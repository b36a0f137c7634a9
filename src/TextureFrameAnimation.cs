/*
 * Plays a flipbook by swapping a material's main texture over time. Initialize looks up the named
 * textures and material in the stores and puts the material on the renderer. Play resets the
 * clock, and Update picks the frame from elapsed time and frame rate. Remove stops playback and
 * drops the references.
 */
using UnityEngine;

/// <summary>
/// テクスチャを差し替えてコマ送りする動画(スクリーンなど).
/// Initialize でストアからテクスチャとマテリアルを受け取り、Play から Update ごとにコマを進める.
/// </summary>
public class TextureFrameAnimation : MonoBehaviour
{
	public Renderer _renderer;
	public string[] _texture_names = new string[0];		// コマのテクスチャ名(順番)
	public string _material_name = string.Empty;		// 使うマテリアル名
	public float _frame_rate = 30.0f;					// 1秒あたりのコマ数

	private Texture2D[] _textures;
	private Material _material;
	private float _time;
	private bool _play;
	private bool _loop;
	private int _frame = -1;

	public void Initialize(TextureStore texture_store, MaterialStore material_store)
	{
		_textures = new Texture2D[_texture_names.Length];
		for(int i = 0; i < _texture_names.Length; i++){
			_textures[i] = texture_store.GetTexture(_texture_names[i]);
		}
		_material = material_store.GetMaterial(_material_name);
		if(_renderer != null && _material != null){
			_renderer.material = _material;
		}
	}

	// 最初のコマから再生
	public void Play(bool loop)
	{
		_play = true;
		_loop = loop;
		_time = 0.0f;
		// -1 matches no frame, so the first Update always sets a texture, even one equal to the
		// last one shown.
		_frame = -1;
	}

	public void Update()
	{
		if(!_play || _textures == null || _textures.Length == 0){
			return;
		}

		_time += Time.deltaTime;
		// At 30 frames per second, 0.5 s gives frame 15. With 10 textures, a looping clip shows 15
		// % 10 = 5, and a one-shot clip holds on frame 9 and stops.
		int frame = (int)(_time * _frame_rate);
		if(frame >= _textures.Length){
			if(_loop){
				frame %= _textures.Length;
			}else{
				frame = _textures.Length - 1;
				_play = false;
			}
		}

		// Sets the texture only when the frame changes.
		if(frame != _frame && _material != null){
			_material.SetTexture("_MainTex", _textures[frame]);
		}
		_frame = frame;
	}

	public void Remove()
	{
		_play = false;
		_textures = null;
		_material = null;
	}

	public string[] GetTextureNameList()
	{
		return _texture_names;
	}

	public string GetMaterialName()
	{
		return _material_name;
	}
}
