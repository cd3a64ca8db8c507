// The stand-in of the game's server and asset host, on 127.0.0.1 (the player reaches it through GAME_HOST).
using System;
using System.IO;
using System.Net;
using System.Text;

static class Program
{
	static string dataDir;

	// Arguments: [port (38888)] [data folder (data/ beside the program)].
	static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 38888;
		dataDir = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data");
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("GameServer on 127.0.0.1:" + port + ", data " + dataDir);
		while (true) {
			HttpListenerContext context = listener.GetContext();
			try {
				Answer(context);
			} catch (Exception e) {
				Console.WriteLine(e.Message);
			}
			context.Response.Close();
		}
	}

	static void Answer(HttpListenerContext context)
	{
		string path = context.Request.Url.AbsolutePath;
		byte[] body;
		if (path.StartsWith("/wdzf3cdn/")) {
			// Bundles and notice images are art: a small placeholder file.
			body = Encoding.UTF8.GetBytes("placeholder " + Path.GetFileName(path));
		} else if (path.StartsWith("/webcache/") && (path.EndsWith("/q") || path.EndsWith("/i"))) {
			body = Encoding.UTF8.GetBytes(Query(context.Request.QueryString["k"], context.Request.QueryString["para"]));
		} else {
			context.Response.StatusCode = 404;
			body = Encoding.UTF8.GetBytes("not found");
		}
		Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery);
		context.Response.ContentType = "text/plain; charset=utf-8";
		context.Response.OutputStream.Write(body, 0, body.Length);
	}

	// k=time is the clock in milliseconds (unless there is a data/time.txt); a gift or activation code is always
	// refused; any other key answers data/<k>_<para>.txt, else data/<k>.txt ("$now" in it is the clock), else "error".
	static string Query(string k, string para)
	{
		if (k == null) {
			return "error";
		}
		string now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString();
		if (k == "time" && !File.Exists(Path.Combine(dataDir, "time.txt"))) {
			return now;
		}
		if (k == "gift") {
			return "error";
		}
		string[] names = para == null ? new string[] { k } : new string[] { k + "_" + para, k };
		foreach (string name in names) {
			string file = Path.Combine(dataDir, Path.GetFileName(name + ".txt"));
			if (File.Exists(file)) {
				return File.ReadAllText(file).Replace("$now", now);
			}
		}
		return "error";
	}
}
