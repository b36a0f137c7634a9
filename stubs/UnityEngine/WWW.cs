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
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; } = true;
		public event Action<AsyncOperation> completed;
		internal void Complete()
		{
			m_done = true;
			Action<AsyncOperation> h = completed;
			if (h != null) h(this);
		}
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
		public Object[] allAssets { get { return m_asset == null ? new Object[0] : new[] { m_asset }; } }
	}

	public partial class AssetBundleCreateRequest : AsyncOperation
	{
		internal AssetBundle m_bundle;
		public AssetBundle assetBundle { get { return m_bundle; } }
	}

	// A plain stand-in: its assets are placeholders named after the asked name.
	public partial class AssetBundle : Object
	{
		readonly Dictionary<string, Object> m_assets = new Dictionary<string, Object>();
		public AssetBundle() { }
		public Object mainAsset { get { return LoadAsset(name); } }
		public bool isStreamedSceneAssetBundle { get { return false; } }
		public bool Contains(string name) { return true; }
		public string[] GetAllAssetNames() { return new string[0]; }
		public string[] GetAllScenePaths() { return new string[0]; }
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
				if (type == typeof(TextAsset) && m_bytes != null && m_bytes.Length > 0) { o = new TextAsset(m_bytes); o.name = shortName; }
				else o = Placeholders.MakeAsset(type, shortName);
				m_assets[key] = o;
			}
			return o;
		}
		// Bundle URL path and downloaded bytes (a text asset of a bundle whose file the server stand-in serves holds those bytes).
		internal string m_path = "";
		internal byte[] m_bytes;
		// An untyped load: the kind this game keeps there (the 2D art under the asset URL is textures).
		Type GuessType(string name)
		{
			if (name.EndsWith("_AC")) return typeof(RuntimeAnimatorController);
			if (name.EndsWith(".txt") || m_path.Contains("/CRC/") || m_path.Contains("/Sound/")) return typeof(TextAsset);
			if (m_path.Contains("/3DCharacter/") || m_path.Contains("/Story/Char/")) return typeof(GameObject);
			return typeof(Texture2D);
		}
		public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }
		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return LoadAssetAsync(name, typeof(T)); }
		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			AssetBundleRequest r = new AssetBundleRequest();
			r.m_asset = LoadAsset(name, type);
			r.Complete();
			return r;
		}
		public Object[] LoadAllAssets() { return new Object[0]; }
		public T[] LoadAllAssets<T>() where T : Object { return new T[0]; }
		public Object[] LoadAllAssets(Type type) { return new Object[0]; }
		public AssetBundleRequest LoadAllAssetsAsync() { AssetBundleRequest r = new AssetBundleRequest(); r.Complete(); return r; }
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (Object o in m_assets.Values) if (!Object.IsNull(o)) o.m_destroyed = true;
			m_assets.Clear();
			m_destroyed = true;
		}
		public static AssetBundle LoadFromFile(string path) { AssetBundle b = new AssetBundle(); b.name = System.IO.Path.GetFileName(path); b.m_placeholder = true; return b; }
		public static AssetBundle LoadFromFile(string path, uint crc) { return LoadFromFile(path); }
		public static AssetBundleCreateRequest LoadFromFileAsync(string path) { AssetBundleCreateRequest r = new AssetBundleCreateRequest(); r.m_bundle = LoadFromFile(path); r.Complete(); return r; }
		public static AssetBundle LoadFromMemory(byte[] binary) { AssetBundle b = new AssetBundle(); b.name = "memory"; b.m_placeholder = true; return b; }
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { AssetBundleCreateRequest r = new AssetBundleCreateRequest(); r.m_bundle = LoadFromMemory(binary); r.Complete(); return r; }
		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { return LoadFromMemoryAsync(binary); }
		public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return LoadFromMemory(binary); }
	}

	public partial struct Hash128
	{
		string m_s;
		public static Hash128 Parse(string s) { return new Hash128 { m_s = s }; }
		public bool isValid { get { return !string.IsNullOrEmpty(m_s); } }
		public override string ToString() { return m_s ?? "00000000000000000000000000000000"; }
	}

	public static partial class Caching
	{
		public static bool ready { get { return true; } }
		public static bool enabled { get; set; } = true;
		public static bool compressionEnabled { get; set; } = true;
		public static int expirationDelay { get; set; } = 150 * 24 * 3600;
		public static long maximumAvailableDiskSpace { get; set; } = long.MaxValue;
		public static long spaceFree { get { return long.MaxValue; } }
		public static long spaceOccupied { get { return 0; } }
		public static bool IsVersionCached(string url, int version) { return false; }
		public static bool IsVersionCached(string url, Hash128 hash) { return false; }
		public static bool CleanCache() { return true; }
		public static bool CleanCache(int expiration) { return true; }
	}

	public partial class WWWForm
	{
		readonly List<KeyValuePair<string, byte[]>> m_fields = new List<KeyValuePair<string, byte[]>>();
		readonly List<string[]> m_files = new List<string[]>();
		readonly List<byte[]> m_fileData = new List<byte[]>();
		readonly string m_boundary = "StandInBoundary" + Guid.NewGuid().ToString("N");
		public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
		public void AddField(string fieldName, string value, Encoding e) { m_fields.Add(new KeyValuePair<string, byte[]>(fieldName, e.GetBytes(value ?? ""))); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, "file.dat", "application/octet-stream"); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, "application/octet-stream"); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { m_files.Add(new[] { fieldName, fileName, mimeType }); m_fileData.Add(contents); }
		bool Multipart { get { return m_files.Count > 0; } }
		public Dictionary<string, string> headers
		{
			get
			{
				Dictionary<string, string> h = new Dictionary<string, string>();
				h["Content-Type"] = Multipart ? "multipart/form-data; boundary=\"" + m_boundary + "\"" : "application/x-www-form-urlencoded";
				return h;
			}
		}
		public byte[] data
		{
			get
			{
				if (!Multipart)
				{
					StringBuilder b = new StringBuilder();
					foreach (var f in m_fields)
					{
						if (b.Length > 0) b.Append('&');
						b.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(Encoding.UTF8.GetString(f.Value)));
					}
					return Encoding.UTF8.GetBytes(b.ToString());
				}
				System.IO.MemoryStream ms = new System.IO.MemoryStream();
				Action<string> w = s => { byte[] x = Encoding.UTF8.GetBytes(s); ms.Write(x, 0, x.Length); };
				foreach (var f in m_fields)
				{
					w("--" + m_boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n");
					ms.Write(f.Value, 0, f.Value.Length); w("\r\n");
				}
				for (int i = 0; i < m_files.Count; i++)
				{
					w("--" + m_boundary + "\r\nContent-Disposition: form-data; name=\"" + m_files[i][0] + "\"; filename=\"" + m_files[i][1] + "\"\r\nContent-Type: " + m_files[i][2] + "\r\n\r\n");
					ms.Write(m_fileData[i], 0, m_fileData[i].Length); w("\r\n");
				}
				w("--" + m_boundary + "--\r\n");
				return ms.ToArray();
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
		Dictionary<string, string> m_responseHeaders = new Dictionary<string, string>();
		Texture2D m_texture;
		AssetBundle m_bundle;
		bool m_disposed;

		public WWW(string url) : this(url, (byte[])null, (Dictionary<string, string>)null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, (Dictionary<string, string>)null) { }
		public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, ToDict(headers)) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_url = url;
			Send(postData, headers);
		}
		static Dictionary<string, string> ToDict(Hashtable h)
		{
			if (h == null) return null;
			Dictionary<string, string> d = new Dictionary<string, string>();
			foreach (DictionaryEntry e in h) d["" + e.Key] = "" + e.Value;
			return d;
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }
		public static WWW LoadFromCacheOrDownload(string url, Hash128 hash) { return new WWW(url); }
		public static WWW LoadFromCacheOrDownload(string url, Hash128 hash, uint crc) { return new WWW(url); }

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
				Dictionary<string, string> rh = new Dictionary<string, string>();
				try
				{
					using (HttpResponseMessage resp = await s_http.SendAsync(req))
					{
						bytes = await resp.Content.ReadAsByteArrayAsync();
						foreach (var h in resp.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
						foreach (var h in resp.Content.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
						rh["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
						if ((int)resp.StatusCode >= 400) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
					}
				}
				catch (TaskCanceledException) { error = "Request timeout"; }
				// A refused/unreachable connection reads as the phone's "connect failed: ..." (the game tests for that text).
				catch (HttpRequestException e) { error = e.InnerException is System.Net.Sockets.SocketException ? "connect failed: " + e.InnerException.Message : e.InnerException != null ? e.InnerException.Message : e.Message; }
				catch (Exception e) { error = e.Message; }
				if (gen == EngineHost.s_generation)
					EngineHost.Post(() => { m_error = error; m_bytes = bytes; m_responseHeaders = rh; m_done = true; });
				EngineHost.EndWork();
			});
		}

		public string url { get { return m_url; } }
		public bool isDone { get { return m_done; } }
		public float progress { get { return m_done ? 1f : 0f; } }
		public float uploadProgress { get { return m_done ? 1f : 0f; } }
		public int bytesDownloaded { get { return m_bytes == null ? 0 : m_bytes.Length; } }
		public string error { get { return m_done ? m_error : null; } }
		public Dictionary<string, string> responseHeaders { get { return m_responseHeaders; } }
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
		public Texture2D textureNonReadable { get { return texture; } }
		public void LoadImageIntoTexture(Texture2D tex) { if (tex != null && m_bytes != null) tex.LoadImage(m_bytes); }
		public AudioClip audioClip { get { return GetAudioClip(false); } }
		public AudioClip GetAudioClip(bool threeD) { AudioClip c = new AudioClip(); c.m_placeholder = true; c.name = System.IO.Path.GetFileNameWithoutExtension(m_url); return c; }
		public AudioClip GetAudioClip(bool threeD, bool stream) { return GetAudioClip(threeD); }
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
		public void Dispose() { m_disposed = true; }
		public static string EscapeURL(string s) { return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+"); }
		public static string EscapeURL(string s, Encoding e) { return EscapeURL(s); }
		public static string UnEscapeURL(string s) { return s == null ? null : Uri.UnescapeDataString(s.Replace("+", " ")); }
		public static string UnEscapeURL(string s, Encoding e) { return UnEscapeURL(s); }
	}
}
