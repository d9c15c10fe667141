// Stand-in for the game's own HTTP server, on 127.0.0.1: the online parameters (the reply in
// params.json) and the redeem-code check (a code in codes.txt is good once; the codes used are kept
// in used-codes.txt in the working folder). The port is the argument, else the port of the setting
// GAME_SERVER, else 8080. Not the maker's code.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

static class GameServer
{
	const string UsedFile = "used-codes.txt";

	static readonly string[] codes = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "codes.txt")).Select(l => l.Trim()).Where(l => l != "").ToArray();
	static readonly HashSet<string> used = new HashSet<string>(File.Exists(UsedFile) ? File.ReadAllLines(UsedFile) : new string[0]);

	static void Main(string[] args)
	{
		string server = Environment.GetEnvironmentVariable("GAME_SERVER");
		string port = args.Length > 0 ? args[0] : string.IsNullOrEmpty(server) ? "8080" : server.Split(':')[1];
		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("Game server on http://127.0.0.1:" + port + "/");
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			try
			{
				Answer(context);
			}
			catch (Exception e)
			{
				// A request the listener has already answered (e.g. a POST without a length).
				Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + ": " + e.Message);
			}
		}
	}

	static void Answer(HttpListenerContext context)
	{
		NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
		string reply = null;
		switch (context.Request.Url.AbsolutePath)
		{
			case "/studio/service/cross":
				reply = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "params.json"));
				break;
			case "/zalrelixstudio/zalrelix/verify":
				reply = "{\"resultCode\":" + Redeem(form["redeemCode"]) + "}";
				break;
		}
		Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + form + " -> " + (reply ?? "404"));
		context.Response.StatusCode = reply == null ? 404 : 200;
		context.Response.ContentType = "application/json";
		byte[] body = Encoding.UTF8.GetBytes(reply ?? "{}");
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}

	// 0: redeemed now; 2: already redeemed (as RTRedeem reads it); 1: not a code.
	static int Redeem(string code)
	{
		if (!codes.Contains(code)) return 1;
		if (used.Contains(code)) return 2;
		used.Add(code);
		File.AppendAllLines(UsedFile, new[] { code });
		return 0;
	}
}
