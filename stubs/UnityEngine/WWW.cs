// Stand-in for the engine's WWW, WWWForm and AssetBundle: a real HTTP request through .NET's
// HttpClient (GET, or POST with a form); a coroutine that yields it waits until it is done.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class AssetBundle : Object {
		public void Unload(bool unloadAllLoadedObjects) {}
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		Task task;
		string error_, text_ = "";
		byte[] bytes_ = new byte[0];
		public string url;

		public WWW(string url) : this(url, null) {}
		public WWW(string url, WWWForm form) {
			this.url = url;
			task = Fetch(url, form);
		}
		/// <summary>
		/// The version is ignored and nothing is cached, unlike Unity, which reuses a cached copy
		/// of that version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		async Task Fetch(string url, WWWForm form) {
			try {
				HttpResponseMessage response = form == null
					? await client.GetAsync(url).ConfigureAwait(false)
					: await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
				bytes_ = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				text_ = System.Text.Encoding.UTF8.GetString(bytes_);
				if (!response.IsSuccessStatusCode) error_ = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) {
				error_ = e.GetBaseException().Message;
			}
		}

		public bool isDone { get { return task.IsCompleted; } }
		public void Dispose() {}
		void Wait() { task.Wait(); }
		public string error { get { Wait(); return error_; } }
		public string text { get { Wait(); return text_; } }
		public AssetBundle assetBundle { get { Wait(); return error_ == null ? new AssetBundle { name = url } : null; } }
		/// <summary>A texture sized from the PNG header of the answer.</summary>
		public Texture2D texture {
			get {
				Wait();
				if (bytes_.Length < 24) return new Texture2D(8, 8);
				// No pixels are decoded, unlike Unity, which fills the texture from the image.
				return new Texture2D(BigEndian(16), BigEndian(20));
			}
		}
		int BigEndian(int at) { return bytes_[at] << 24 | bytes_[at + 1] << 16 | bytes_[at + 2] << 8 | bytes_[at + 3]; }
	}
}
