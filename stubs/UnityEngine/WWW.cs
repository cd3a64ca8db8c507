// Stand-in of the Unity engine: WWW (HTTP GET/POST in the background, every http URL sent to GAME_HOST), AssetBundle and Caching.
using System;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient http = new HttpClient();

		readonly string mUrl;
		volatile bool done;
		byte[] mBytes;
		string mError;
		AssetBundle bundle;

		public WWW(string url) : this(url, null, -1) { }

		public WWW(string url, byte[] postData) : this(url, postData, -1) { }

		WWW(string url, byte[] postData, int version)
		{
			mUrl = url;
			if (version >= 0 && Caching.IsVersionCached(url, version))
			{
				mBytes = File.ReadAllBytes(Caching.File(url, version));
				done = true;
				return;
			}
			Task.Run(() => Fetch(postData, version));
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, null, version); }

		void Fetch(byte[] postData, int version)
		{
			try
			{
				Uri uri = new Uri(mUrl);
				if (uri.Scheme == "http" || uri.Scheme == "https")
				{
					string host = Environment.GetEnvironmentVariable("GAME_HOST");
					if (string.IsNullOrEmpty(host))
						throw new Exception("Couldn't resolve host " + uri.Host + " (GAME_HOST is not set)");
					string to = "http://" + host + uri.PathAndQuery;
					HttpResponseMessage res;
					if (postData == null)
						res = http.GetAsync(to).Result;
					else
					{
						ByteArrayContent body = new ByteArrayContent(postData);
						body.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
						res = http.PostAsync(to, body).Result;
					}
					if (!res.IsSuccessStatusCode)
						throw new Exception((int)res.StatusCode + " " + res.ReasonPhrase);
					mBytes = res.Content.ReadAsByteArrayAsync().Result;
				}
				else
					mBytes = new byte[0]; // jar:file:// — a bundle packed in the app: art, which is not here
				if (version >= 0)
					Caching.Store(mUrl, version, mBytes);
			}
			catch (Exception e)
			{
				Exception inner = e is AggregateException && e.InnerException != null ? e.InnerException : e;
				mError = inner.Message;
			}
			done = true;
		}

		public string url { get { return mUrl; } }

		public bool isDone { get { return done; } }

		public float progress { get { return done ? 1f : 0f; } }

		public string error { get { return done ? mError : null; } }

		public string text { get { return done && mBytes != null ? Encoding.UTF8.GetString(mBytes) : string.Empty; } }

		// The downloaded image: art, a blank texture.
		public Texture2D texture { get { return new Texture2D { name = mUrl }; } }

		public AssetBundle assetBundle
		{
			get
			{
				if ((object)bundle == null && done && mError == null)
					bundle = new AssetBundle { name = mUrl };
				return bundle;
			}
		}
	}

	// Art: whatever is asked of a bundle is a blank placeholder of the asked type.
	public class AssetBundle : Object
	{
		public bool Contains(string name) { return !destroyed; }

		public Object Load(string name) { return Load(name, typeof(Object)); }

		public Object Load(string name, Type type) { return destroyed ? null : Resources.Placeholder(name, type); }

		public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
	}

	// Bundles downloaded by LoadFromCacheOrDownload, kept by URL and version in a folder.
	public static class Caching
	{
		public static string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Game", "Cache");

		static string Name(string url)
		{
			return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(url)));
		}

		internal static string File(string url, int version) { return System.IO.Path.Combine(path, Name(url) + "." + version); }

		public static bool IsVersionCached(string url, int version) { return System.IO.File.Exists(File(url, version)); }

		// Two downloads of one bundle may end together: each writes its own file and moves it in whole.
		internal static void Store(string url, int version, byte[] data)
		{
			Directory.CreateDirectory(path);
			foreach (string old in Directory.GetFiles(path, Name(url) + ".*"))
				System.IO.File.Delete(old);
			string part = System.IO.Path.Combine(path, Guid.NewGuid().ToString("N") + ".part");
			System.IO.File.WriteAllBytes(part, data);
			System.IO.File.Move(part, File(url, version), true);
		}

		public static bool CleanCache()
		{
			if (Directory.Exists(path))
				Directory.Delete(path, true);
			return true;
		}
	}
}
