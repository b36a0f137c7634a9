/*
 * Switches the sky dome's main texture by type index.
 */
using UnityEngine;

/// <summary>
/// スカイドーム。種類ごとのテクスチャを切り替える.
/// </summary>
public class SkyDome : MonoBehaviour
{
	public Renderer _renderer;
	public Texture[] _textures;		// 種類ごとのテクスチャ

	public void SetTexture(int type)
	{
		// A missing renderer or texture list, or an out-of-range type, leaves the current texture
		// unchanged.
		if(_renderer != null && _textures != null && type >= 0 && type < _textures.Length){
			_renderer.material.SetTexture("_MainTex", _textures[type]);
		}
	}
}
