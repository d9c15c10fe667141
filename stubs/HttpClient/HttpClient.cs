// Stand-in for the game's HTTP plugin (namespace HttpClient): a real HTTP POST of the form fields.
// The setting GAME_SERVER (host:port, default 127.0.0.1:8080) replaces the host and port of the
// address the code names, so no run calls that fixed address. Not the plugin maker's code.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace HttpClient
{
	public class HttpClients
	{
		public ResultResponse OpenPostUrl(string url, Dictionary<string, string> headers, Dictionary<string, string> form)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			string[] hostPort = (string.IsNullOrEmpty(server) ? "127.0.0.1:8080" : server).Split(':');
			var target = new UriBuilder(url) { Host = hostPort[0], Port = int.Parse(hostPort[1]) };
			using (var client = new global::System.Net.Http.HttpClient())
			using (var request = new HttpRequestMessage(HttpMethod.Post, target.Uri) { Content = new FormUrlEncodedContent(form) })
			{
				if (headers != null)
					foreach (KeyValuePair<string, string> h in headers) request.Headers.TryAddWithoutValidation(h.Key, h.Value);
				HttpResponseMessage response = client.Send(request);
				return new ResultResponse(response.Content.ReadAsByteArrayAsync().Result);
			}
		}
	}

	public class ResultResponse
	{
		readonly byte[] body;

		internal ResultResponse(byte[] body) { this.body = body; }

		public string GetContent(string encoding) { return Encoding.GetEncoding(encoding).GetString(body); }
	}
}
