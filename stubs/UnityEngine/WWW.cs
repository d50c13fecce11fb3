// Stand-in for Unity's WWW and AssetBundle: file:// reads the file, http:// goes through HttpClient
// (so its proxy setting applies); a bundle is plain text, one asset name a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		private Task<byte[]> download;
		private byte[] data;
		private string failure;
		private AssetBundle bundle;
		public readonly string url;

		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("file://"))
			{
				try
				{
					data = File.ReadAllBytes(url.Substring("file://".Length));
				}
				catch (Exception e)
				{
					failure = e.Message;
				}
			}
			else
			{
				download = Task.Run(() => Fetch(url));
			}
		}

		private static async Task<byte[]> Fetch(string url)
		{
			using (HttpClient client = new HttpClient())
			{
				client.Timeout = TimeSpan.FromSeconds(30);
				HttpResponseMessage response = await client.GetAsync(url);
				if (!response.IsSuccessStatusCode)
					throw new Exception((int)response.StatusCode + " " + response.ReasonPhrase);
				return await response.Content.ReadAsByteArrayAsync();
			}
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url);
		}

		public bool isDone { get { return download == null || download.IsCompleted; } }

		public float progress { get { return isDone ? 1f : 0f; } }

		// Waits for the download to end.
		internal void Wait()
		{
			if (download == null)
				return;
			try
			{
				data = download.Result;
			}
			catch (AggregateException e)
			{
				failure = e.InnerException.Message;
			}
			download = null;
		}

		// As in Unity, no error is known and no data can be read before the download ends.
		public string error { get { if (!isDone) return null; Wait(); return failure; } }

		public byte[] bytes
		{
			get
			{
				if (!isDone)
					throw new Exception("WWW is not ready downloading yet");
				Wait();
				return data ?? new byte[0];
			}
		}

		public int bytesDownloaded { get { return bytes.Length; } }

		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public AssetBundle assetBundle
		{
			get
			{
				if ((object)bundle == null && error == null)
					bundle = new AssetBundle(Path.GetFileName(new Uri(url).AbsolutePath), text);
				return bundle;
			}
		}

		public void Dispose()
		{
		}
	}

	public class AssetBundle : Object
	{
		private readonly List<string> assetNames = new List<string>();

		internal AssetBundle(string name, string text)
		{
			this.name = name;
			foreach (string line in text.Split('\n'))
			{
				if (line.Trim().Length > 0)
					assetNames.Add(line.Trim());
			}
		}

		public Object Load(string name)
		{
			return Load(name, typeof(GameObject));
		}

		// A new asset of that type and name when the bundle lists it; a Component comes on a new
		// GameObject of that name.
		public Object Load(string name, Type type)
		{
			if (!assetNames.Contains(name))
				return null;
			return Engine.MakeAsset<Object>(() =>
			{
				if (type == typeof(GameObject))
					return new GameObject(name);
				if (typeof(Component).IsAssignableFrom(type))
					return new GameObject(name).AddComponent(type);
				Object asset = (Object)Activator.CreateInstance(type);
				asset.name = name;
				return asset;
			});
		}

		// The assets already taken stay; nothing more can be loaded from it.
		public void Unload(bool unloadAllLoadedObjects)
		{
			assetNames.Clear();
		}
	}
}
