// Working replacement for Unity's WWW and WWWForm: real HTTP through HttpClient. A coroutine that
// yields a WWW resumes once the answer (or the error) is in.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		internal readonly List<(string field, byte[] data, string file, string mime)> files = new List<(string, byte[], string, string)>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType = null)
		{
			files.Add((fieldName, contents, fileName, mimeType ?? "application/octet-stream"));
		}

		internal HttpContent Content()
		{
			if (files.Count == 0) return new FormUrlEncodedContent(fields);
			var multi = new MultipartFormDataContent();
			foreach (var f in fields) multi.Add(new StringContent(f.Value), f.Key);
			foreach (var f in files)
			{
				var part = new ByteArrayContent(f.data);
				part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.mime);
				multi.Add(part, f.field, f.file);
			}
			return multi;
		}
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task task;
		byte[] bytes;
		public string error { get; private set; }
		public bool isDone { get { return task.IsCompleted; } }
		public override bool keepWaiting { get { return !isDone; } }

		public WWW(string url) { task = Run(() => client.GetAsync(url)); }
		public WWW(string url, WWWForm form) { task = Run(() => client.PostAsync(url, form.Content())); }

		async Task Run(Func<Task<HttpResponseMessage>> send)
		{
			try
			{
				using (HttpResponseMessage res = await send().ConfigureAwait(false))
				{
					bytes = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			}
			catch (Exception e) { error = e.Message; }
		}

		/// <summary>The body as UTF-8; a byte-order mark at its start stays as U+FEFF.</summary>
		public string text { get { return isDone && bytes != null ? new UTF8Encoding(false).GetString(bytes) : ""; } }
		/// <summary>
		/// Gives a new blank 2 by 2 texture whatever was downloaded, unlike Unity, where texture
		/// holds the image decoded from the body.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(2, 2, TextureFormat.RGBA32, false); } }
		public void Dispose() { }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }
	}
}
