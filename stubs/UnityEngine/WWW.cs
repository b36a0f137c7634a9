// Stands in for the engine's WWW (real HTTP with HttpClient), WWWForm, AssetBundle (placeholder assets), Caching and async operations.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public partial class AsyncOperation : YieldInstruction
	{
		internal bool m_done;
		internal float m_progress;
		public bool isDone { get { return m_done; } }
		public float progress { get { return m_done ? 1f : m_progress; } }
		public bool allowSceneActivation { get; set; } = true;
		internal void Complete() { m_done = true; }
	}

	public partial class ResourceRequest : AsyncOperation
	{
		internal Object m_asset;
		public Object asset { get { return m_asset; } }
	}

	public partial class AssetBundleRequest : AsyncOperation
	{
		internal Object m_asset;
		public Object asset { get { return m_asset; } }
	}

	// A plain stand-in: its assets are placeholders named after the asked name.
	public partial class AssetBundle : Object
	{
		readonly Dictionary<string, Object> m_assets = new Dictionary<string, Object>();
		public AssetBundle() { }
		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
		public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
		public Object LoadAsset(string name, Type type)
		{
			if (m_destroyed || name == null) return null;
			if (type == null || type == typeof(Object)) type = GuessType(name);
			string key = name + "|" + type.FullName;
			Object o;
			if (!m_assets.TryGetValue(key, out o) || Object.IsNull(o))
			{
				string shortName = name.Substring(name.LastIndexOf('/') + 1);
				int dot = shortName.LastIndexOf('.');
				if (dot > 0) shortName = shortName.Substring(0, dot);
				if (type == typeof(TextAsset) && m_bytes != null && m_bytes.Length > 0) { o = new TextAsset(Section(shortName)); o.name = shortName; }
				else o = Placeholders.MakeAsset(type, shortName);
				m_assets[key] = o;
			}
			return o;
		}
		// Bundle URL path and downloaded bytes (a text asset of a bundle whose file the server stand-in serves holds those bytes).
		internal string m_path = "";
		internal byte[] m_bytes;
		// A bundle file with `## <assetName>` lines holds one text per asset: the lines below its own such line (none: empty); a file without them is every asset's text.
		byte[] Section(string name)
		{
			string[] lines = Encoding.UTF8.GetString(m_bytes).Split('\n');
			if (!Array.Exists(lines, l => l.StartsWith("## "))) return m_bytes;
			StringBuilder b = new StringBuilder();
			bool on = false;
			foreach (string l in lines)
			{
				if (l.StartsWith("## ")) on = l.Substring(3).Trim() == name;
				else if (on) b.Append(l).Append('\n');
			}
			return Encoding.UTF8.GetBytes(b.ToString());
		}
		// An untyped load: the kind this game keeps there (the 2D art under the asset URL is textures; the *_ac/ bundles hold controllers, the charm stage and battle effect prefabs (_PR) and timeline texts).
		Type GuessType(string name)
		{
			if (name.EndsWith("_AC")) return typeof(RuntimeAnimatorController);
			if (m_path.Contains("_ac/") && (name.Contains("Stage_") || name.StartsWith("BattleEffectData_") || name.EndsWith("_PR"))) return typeof(GameObject);
			if (name.EndsWith(".txt") || m_path.Contains("/CRC/") || m_path.Contains("/Sound/") || m_path.Contains("_ac/")) return typeof(TextAsset);
			if (m_path.Contains("/sprites/")) return typeof(Texture2D);
			if (m_path.Contains("/3DCharacter/") || m_path.Contains("/Story/Char/")) return typeof(GameObject);
			return typeof(Texture2D);
		}
		public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }
		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return LoadAssetAsync(name, typeof(T)); }
		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			AssetBundleRequest r = new AssetBundleRequest();
			r.m_asset = LoadAsset(name, type);
			// The request is already done when it is returned, while Unity finishes an async asset
			// load on a later frame.
			r.Complete();
			return r;
		}
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (Object o in m_assets.Values) if (!Object.IsNull(o)) o.m_destroyed = true;
			m_assets.Clear();
			m_destroyed = true;
		}
	}

	public static partial class Caching
	{
		public static bool ready { get { return true; } }
		/// <summary>
		/// Always false in this stub, so every bundle counts as uncached, unlike Unity, which
		/// reports whether that version of the URL is in its cache.
		/// </summary>
		public static bool IsVersionCached(string url, int version) { return false; }
		/// <summary>
		/// Clears nothing and always returns true here, whereas Unity's CleanCache deletes the
		/// cached bundles.
		/// </summary>
		public static bool CleanCache() { return true; }
	}

	// Fields sent url-encoded.
	public partial class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { m_fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
		public byte[] data
		{
			get
			{
				StringBuilder b = new StringBuilder();
				foreach (var f in m_fields)
				{
					if (b.Length > 0) b.Append('&');
					b.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
				}
				return Encoding.UTF8.GetBytes(b.ToString());
			}
		}
	}

	// Real HTTP on the thread pool; the result is applied on the frame loop (EngineHost.Post).
	public partial class WWW : IDisposable
	{
		static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly string m_url;
		volatile bool m_done;
		string m_error;
		byte[] m_bytes;
		Texture2D m_texture;
		AssetBundle m_bundle;
		bool m_disposed;

		public WWW(string url) : this(url, (byte[])null, (Dictionary<string, string>)null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, (Dictionary<string, string>)null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_url = url;
			Send(postData, headers);
		}

		/// <summary>
		/// The version is ignored and the URL is always fetched anew in this stub, while Unity
		/// first serves a cached copy of that version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		/// <summary>
		/// The version and crc are both ignored here, so no CRC check is made, unlike Unity, which
		/// fails a download whose CRC does not match.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }

		void Send(byte[] postData, Dictionary<string, string> headers)
		{
			HttpRequestMessage req;
			try
			{
				req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, m_url);
				if (postData != null)
				{
					req.Content = new ByteArrayContent(postData);
					req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null)
					foreach (var h in headers)
					{
						if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) && req.Content != null)
						{
							req.Content.Headers.Remove("Content-Type");
							req.Content.Headers.TryAddWithoutValidation("Content-Type", h.Value);
						}
						else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
			}
			catch (Exception e)
			{
				m_error = e.Message;
				m_done = true;
				return;
			}
			int gen = EngineHost.s_generation;
			EngineHost.BeginWork();
			Task.Run(async () =>
			{
				string error = null; byte[] bytes = null;
				try
				{
					using (HttpResponseMessage resp = await s_http.SendAsync(req))
					{
						bytes = await resp.Content.ReadAsByteArrayAsync();
						if ((int)resp.StatusCode >= 400) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
					}
				}
				catch (TaskCanceledException) { error = "Request timeout"; }
				// A refused/unreachable connection reads as the phone's "connect failed: ..." (the game tests for that text).
				catch (HttpRequestException e) { error = e.InnerException is System.Net.Sockets.SocketException ? "connect failed: " + e.InnerException.Message : e.InnerException != null ? e.InnerException.Message : e.Message; }
				catch (Exception e) { error = e.Message; }
				if (gen == EngineHost.s_generation)
					EngineHost.Post(() => { m_error = error; m_bytes = bytes; m_done = true; });
				EngineHost.EndWork();
			});
		}

		public bool isDone { get { return m_done; } }
		public string error { get { return m_done ? m_error : null; } }
		public byte[] bytes { get { return m_done && m_bytes != null ? m_bytes : new byte[0]; } }
		public string text
		{
			get
			{
				if (!m_done || m_bytes == null) return "";
				int o = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_bytes, o, m_bytes.Length - o);
			}
		}
		public Texture2D texture
		{
			get
			{
				if (m_texture == null) { m_texture = new Texture2D(2, 2); m_texture.m_placeholder = true; m_texture.name = System.IO.Path.GetFileNameWithoutExtension(m_url); if (m_done && m_bytes != null) m_texture.LoadImage(m_bytes); }
				return m_texture;
			}
		}
		public AssetBundle assetBundle
		{
			get
			{
				if (!m_done || m_error != null || m_disposed) return null;
				if (m_bundle == null)
				{
					m_bundle = new AssetBundle();
					m_bundle.m_placeholder = true;
					string p = m_url; int q = p.IndexOf('?'); if (q >= 0) p = p.Substring(0, q);
					m_bundle.name = p.Substring(p.LastIndexOf('/') + 1);
					m_bundle.m_path = p; m_bundle.m_bytes = m_bytes;
				}
				return m_bundle;
			}
		}
		/// <summary>
		/// Only marks the object disposed, so later assetBundle reads give null, but the download
		/// keeps running, unlike Unity, whose Dispose aborts it.
		/// </summary>
		public void Dispose() { m_disposed = true; }
	}
}
