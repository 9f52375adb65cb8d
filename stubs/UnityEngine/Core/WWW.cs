// Stand-in for the Unity 4 engine (UnityEngine): WWW reads file:// URLs from disk, other URLs fail (no network); AssetBundle, Caching.
using System;
using System.IO;
using System.Text;
using System.Web;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		public void AddField(string fieldName, string value)
		{
		}
	}

	public sealed class AssetBundle : Object
	{
		public Object mainAsset { get { return null; } }

		// Nothing is kept in memory here, so there is nothing to free.
		public void Unload(bool unloadAllLoadedObjects)
		{
		}
	}

	// Done as soon as it is made: a file is read at once.
	public sealed class WWW
	{
		AssetBundle m_bundle;

		public string url { get; private set; }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public AssetBundle assetBundle { get { return error != null ? null : m_bundle ?? (m_bundle = new AssetBundle()); } }
		public Texture2D texture { get { return new Texture2D(8, 8); } }

		public WWW(string url)
		{
			this.url = url;
			bytes = new byte[0];
			if (!url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				error = "no network";
			else
			{
				string path = Uri.UnescapeDataString(url.Substring(7));
				if (File.Exists(path))
					bytes = File.ReadAllBytes(path);
				else
					error = "Couldn't open file " + path;
			}
		}

		public WWW(string url, WWWForm form) : this(url)
		{
		}

		public static string UnEscapeURL(string s, Encoding e)
		{
			return HttpUtility.UrlDecode(s, e);
		}

		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
		{
			return new WWW(url);
		}
	}

	public static class Caching
	{
		public static bool ready = true, enabled = true;
		public static int expirationDelay = 12960000;
		public static long maximumAvailableDiskSpace = 4L << 30, spaceOccupied;
		public static long spaceFree { get { return maximumAvailableDiskSpace - spaceOccupied; } }

		public static bool CleanCache()
		{
			return true;
		}
	}
}
