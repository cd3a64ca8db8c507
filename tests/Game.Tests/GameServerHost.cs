using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;

// Starts the game server stand-in (stubs/GameServer, built once per test run) on a free port and points GAME_HOST at it.
public sealed class GameServerHost : IDisposable
{
	static readonly object buildLock = new object();
	static string serverDll;

	readonly Process process;
	readonly System.Threading.Tasks.Task<string> output;
	public readonly string Host;

	// dataDir: the server's data folder (default: its own data/).
	public GameServerHost(string dataDir = null)
	{
		string dll = Build();
		// The server says when it listens; one that could not take its port has ended by then: another port.
		for (int attempt = 0; process == null; attempt++) {
			int port = FreePort();
			ProcessStartInfo info = new ProcessStartInfo("dotnet");
			info.ArgumentList.Add(dll);
			info.ArgumentList.Add(port.ToString());
			info.ArgumentList.Add(dataDir ?? Path.Combine(Path.GetDirectoryName(dll), "data"));
			info.RedirectStandardOutput = true;
			info.UseShellExecute = false;
			Process started = Process.Start(info);
			if (started.StandardOutput.ReadLine() == null) {
				if (attempt == 2)
					throw new InvalidOperationException("the game server stand-in does not start");
				continue;
			}
			output = started.StandardOutput.ReadToEndAsync();
			process = started;
			Host = "127.0.0.1:" + port;
		}
		// A first answer takes the server longest.
		using (HttpClient client = new HttpClient())
			client.GetStringAsync("http://" + Host + "/webcache/Game/China/q?k=time").Wait();
		Environment.SetEnvironmentVariable("GAME_HOST", Host);
	}

	// A copy of the server's own data folder, for a test to change.
	public static string CopyData()
	{
		string from = Path.Combine(Path.GetDirectoryName(Build()), "data");
		string to = Path.Combine(Path.GetTempPath(), "gameserver-data-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(to);
		foreach (string file in Directory.GetFiles(from))
			File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
		return to;
	}

	// The requests the server answered, a line each: whole once it is disposed.
	public string Log
	{
		get { return output.Result; }
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("GAME_HOST", null);
		process.Kill();
		process.WaitForExit();
	}

	static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	static string Build()
	{
		lock (buildLock) {
			if (serverDll == null) {
				string dir = AppContext.BaseDirectory;
				while (!File.Exists(Path.Combine(dir, "stubs", "GameServer", "GameServer.csproj")))
					dir = Path.GetDirectoryName(dir);
				string output = Path.Combine(Path.GetTempPath(), "gameserver-" + Guid.NewGuid().ToString("N"));
				ProcessStartInfo info = new ProcessStartInfo("dotnet", "build \"" + Path.Combine(dir, "stubs", "GameServer", "GameServer.csproj") + "\" -nologo -v:q -o \"" + output + "\"");
				info.UseShellExecute = false;
				info.RedirectStandardOutput = true;
				using (Process p = Process.Start(info)) {
					p.StandardOutput.ReadToEnd();
					p.WaitForExit();
				}
				serverDll = Path.Combine(output, "GameServer.dll");
			}
			return serverDll;
		}
	}
}

// A server that takes the requests and does not answer, as on a slow network: in place of the stand-in until disposed,
// when its requests fail.
public sealed class SlowServer : IDisposable
{
	readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
	readonly string host = Environment.GetEnvironmentVariable("GAME_HOST");

	public SlowServer()
	{
		listener.Start();
		Environment.SetEnvironmentVariable("GAME_HOST", listener.LocalEndpoint.ToString());
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("GAME_HOST", host);
		listener.Stop();
	}
}
