// Stand-in for Unity's WWW: a real HTTP GET with .NET's HttpClient through the standard http_proxy
// setting. The stand-in network has no TLS, so https URLs go to the proxy as plain http; with no proxy
// set the machine is offline and the request fails at once.
using System;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWW
	{
		byte[] _bytes = new byte[0];

		public WWW(string url)
		{
			string proxy = Proxy();
			if (proxy == null) { error = "Could not resolve host: the network is not reachable"; return; }
			if (url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) url = "http://" + url.Substring(8);
			try
			{
				HttpClientHandler handler = new HttpClientHandler { Proxy = new WebProxy(proxy), UseProxy = true };
				using (HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
				using (HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult())
				{
					_bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e) { error = e.Message; }
		}

		public bool isDone { get { return true; } }
		public string error { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(_bytes); } }
		public Texture2D texture { get { return new Texture2D(1, 1); } }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }

		internal static string Proxy()
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
			return string.IsNullOrEmpty(proxy) ? null : proxy;
		}
	}
}
