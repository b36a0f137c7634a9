// Stand-in for BestHTTP's HTTPRequest/HTTPResponse: real HTTP through HttpClient, the callback delivered on the engine's frame loop.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
	public enum HTTPMethods { Get, Post }

	public enum HTTPRequestStates { Initial, Queued, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

	public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

	public class HTTPResponse
	{
		public int StatusCode { get; internal set; }
		public byte[] Data { get; internal set; }
		public string DataAsText { get { return Data == null ? null : System.Text.Encoding.UTF8.GetString(Data); } }
		public bool IsSuccess { get { return StatusCode >= 200 && StatusCode < 300; } }
	}

	public class HTTPRequest
	{
		private static readonly HttpClient s_client = new HttpClient(new SocketsHttpHandler { ConnectTimeout = TimeSpan.FromSeconds(20) }) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

		private readonly Dictionary<string, string> m_headers = new Dictionary<string, string>();
		private readonly OnRequestFinishedDelegate m_callback;

		public Uri Uri { get; private set; }
		public HTTPMethods MethodType { get; private set; }
		public byte[] RawData { get; set; }
		public HTTPRequestStates State { get; private set; }
		public HTTPResponse Response { get; private set; }
		public Exception Exception { get; private set; }
		public TimeSpan Timeout { get; set; }

		public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
		{
			Uri = uri;
			MethodType = methodType;
			m_callback = callback;
			Timeout = TimeSpan.FromSeconds(60);
		}

		public void SetHeader(string name, string value) { m_headers[name] = value; }

		/// <summary>Sends on the thread pool; the callback runs on the frame loop with State Finished (and the response) or Error/TimedOut (null response).</summary>
		public HTTPRequest Send()
		{
			State = HTTPRequestStates.Processing;
			EngineHost.BeginWork();
			Task.Run(async () =>
			{
				HTTPResponse response = null;
				HTTPRequestStates state;
				try
				{
					using (CancellationTokenSource cts = new CancellationTokenSource(Timeout))
					using (HttpRequestMessage msg = new HttpRequestMessage(MethodType == HTTPMethods.Post ? HttpMethod.Post : HttpMethod.Get, Uri))
					{
						if (RawData != null) msg.Content = new ByteArrayContent(RawData);
						foreach (KeyValuePair<string, string> h in m_headers)
						{
							// Headers the request refuses, such as Content-Type, are placed on the
							// content instead. In this stub they are therefore dropped when
							// RawData is null, whereas BestHTTP sends every header that was set.
							if (!msg.Headers.TryAddWithoutValidation(h.Key, h.Value) && msg.Content != null)
							{
								msg.Content.Headers.Remove(h.Key);
								msg.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
							}
						}
						using (HttpResponseMessage resp = await s_client.SendAsync(msg, cts.Token))
						{
							response = new HTTPResponse { StatusCode = (int)resp.StatusCode, Data = await resp.Content.ReadAsByteArrayAsync(cts.Token) };
						}
					}
					state = HTTPRequestStates.Finished;
				}
				catch (OperationCanceledException e) { Exception = e; state = HTTPRequestStates.TimedOut; }
				catch (Exception e) { Exception = e; state = HTTPRequestStates.Error; }
				// Posted before the work ends (as WWW does): the reply is not "in flight" while it waits for the next frame.
				EngineHost.Post(() =>
				{
					// The state here can only be Finished, TimedOut or Error. This stub never
					// reports ConnectionTimedOut, which BestHTTP uses when connecting times out.
					State = state;
					Response = response;
					if (m_callback != null) m_callback(this, response);
				});
				EngineHost.EndWork();
			});
			return this;
		}
	}
}
