// Stand-in for the game server: answers the game's JSON-RPC posts from data/<method>.json and serves data/ files, recording each request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using LitJson;

namespace Server
{
	public class GameServer
	{
		/// <summary>One request received. RPC posts fill Method, Params (the first parameter as JSON text) and Id.</summary>
		public class Request
		{
			public string HttpMethod;
			public string Path;
			public string Method;
			public string Params;
			public string Id;
		}

		private readonly HttpListener m_listener;
		private readonly string m_dataDir;
		private readonly List<Request> m_requests = new List<Request>();

		/// <summary>Base address, e.g. http://127.0.0.1:PORT (no trailing slash).</summary>
		public string Url { get; private set; }
		public string DataDir { get { return m_dataDir; } }

		/// <summary>A copy of the requests received so far, oldest first.</summary>
		public List<Request> Requests { get { lock (m_requests) return new List<Request>(m_requests); } }

		private GameServer(string dataDir, HttpListener listener, string url)
		{
			m_dataDir = Path.GetFullPath(dataDir);
			m_listener = listener;
			Url = url;
		}

		/// <summary>Starts listening on a free port of 127.0.0.1, answering from dataDir.</summary>
		public static GameServer Start(string dataDir)
		{
			for (int attempt = 0; ; attempt++)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				string url = "http://127.0.0.1:" + port;
				HttpListener listener = new HttpListener();
				listener.Prefixes.Add(url + "/");
				try { listener.Start(); }
				catch (HttpListenerException) { listener.Close(); if (attempt < 10) continue; throw; }
				GameServer server = new GameServer(dataDir, listener, url);
				Task.Run(server.Loop);
				return server;
			}
		}

		public void ClearRequests() { lock (m_requests) m_requests.Clear(); }

		public void Stop()
		{
			try { m_listener.Stop(); m_listener.Close(); } catch (ObjectDisposedException) { }
		}

		private async Task Loop()
		{
			while (m_listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = await m_listener.GetContextAsync(); }
				catch (Exception) { return; }
				_ = Task.Run(() => Handle(ctx));
			}
		}

		private void Handle(HttpListenerContext ctx)
		{
			try
			{
				string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath);
				Request rec = new Request { HttpMethod = ctx.Request.HttpMethod, Path = path };
				if (ctx.Request.HttpMethod == "POST" && path.EndsWith("rpc.json"))
				{
					string body;
					using (StreamReader reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
					JsonData call = JsonMapper.ToObject(body);
					rec.Method = (string)call["method"];
					JsonData args = call["params"];
					rec.Params = args.IsArray && args.Count > 0 ? args[0].ToJson() : null;
					rec.Id = call.ContainsKey("id") && call["id"] != null ? call["id"].ToJson() : "null";
					Add(rec);
					string file = Path.Combine(m_dataDir, rec.Method + ".json");
					string result = File.Exists(file) ? File.ReadAllText(file, Encoding.UTF8).Trim() : "{\"state\":\"0\"}";
					Reply(ctx, 200, "application/json; charset=UTF-8", Encoding.UTF8.GetBytes("{\"result\":" + result + ",\"id\":" + rec.Id + "}"));
					return;
				}
				Add(rec);
				string local = Path.GetFullPath(Path.Combine(m_dataDir, path.TrimStart('/')));
				if (ctx.Request.HttpMethod == "GET" && local.StartsWith(m_dataDir) && File.Exists(local))
					Reply(ctx, 200, "application/octet-stream", File.ReadAllBytes(local));
				else if (ctx.Request.HttpMethod == "GET" && path.Contains("AssetBundles/"))
					Reply(ctx, 200, "application/octet-stream", new byte[0]);
				else
					Reply(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
			}
			catch (Exception e)
			{
				try { Reply(ctx, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message)); } catch (Exception) { }
			}
		}

		private void Add(Request rec) { lock (m_requests) m_requests.Add(rec); }

		private static void Reply(HttpListenerContext ctx, int status, string contentType, byte[] body)
		{
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = contentType;
			ctx.Response.ContentLength64 = body.Length;
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.OutputStream.Close();
		}
	}
}
