// Stand-in for the Unity engine: WWW and WWWForm over real HTTP. The request is made synchronously in the
// constructor (bounded timeout), so a coroutine yielding it resumes on the next frame. When the environment
// variable GAME_SERVER (host:port) is set, every http(s) request goes to that address instead, path and query
// kept. Every request is recorded in Host.Requests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW
    {
        /// <summary>
        /// A request that takes longer than ten seconds ends with the error text set here, while
        /// Unity's WWW has no timeout of its own and waits on the connection.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        readonly byte[] data = new byte[0];
        readonly string errorText;

        public WWW(string url) : this(url, null, new Dictionary<string, string>(), null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers, form.fields)
        {
        }

        // Without post data (null) this is a GET.
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, null)
        {
        }

        WWW(string url, byte[] postData, Dictionary<string, string> headers, List<KeyValuePair<string, string>> fields)
        {
            var record = new WwwRequest
            {
                Url = url,
                Method = postData == null ? "GET" : "POST",
                Body = postData == null ? null : Encoding.UTF8.GetString(postData),
                Headers = new Dictionary<string, string>(headers ?? new Dictionary<string, string>()),
            };
            if (fields != null)
            {
                record.Fields = new Dictionary<string, string>();
                foreach (var field in fields)
                    record.Fields[field.Key] = field.Value;
            }
            Host.Requests.Add(record);
            try
            {
                // A local file: the game writes "file:///" + an absolute path.
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = Uri.UnescapeDataString(url.Substring("file://".Length));
                    while (path.StartsWith("//"))
                        path = path.Substring(1);
                    data = File.ReadAllBytes(path);
                    return;
                }
                var uri = new Uri(url);
                string server = Environment.GetEnvironmentVariable("GAME_SERVER");
                if (!string.IsNullOrEmpty(server))
                    uri = new Uri("http://" + server + uri.PathAndQuery);
                record.Url = uri.ToString();

                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
                if (postData != null)
                    request.Content = new ByteArrayContent(postData);
                foreach (var header in record.Headers)
                {
                    if (request.Content != null && header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                        request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    else
                        request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                if (request.Content != null && request.Content.Headers.ContentType == null)
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");

                using (HttpResponseMessage response = client.Send(request))
                {
                    var body = new MemoryStream();
                    response.Content.ReadAsStream().CopyTo(body);
                    data = body.ToArray();
                    if (!response.IsSuccessStatusCode)
                        errorText = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                while (e.InnerException != null)
                    e = e.InnerException;
                errorText = e.Message;
            }
        }

        // Null on success.
        public string error { get { return errorText; } }

        public string text { get { return Encoding.UTF8.GetString(data); } }

        public byte[] bytes { get { return data; } }

        /// <summary>
        /// Unity decodes the downloaded image into a texture's pixels, but this stub decodes
        /// nothing: each read wraps the raw response bytes in a new Texture2D, so EncodeToPNG
        /// returns those bytes unchanged, whatever format they are in.
        /// </summary>
        public Texture2D texture { get { return new Texture2D { data = data }; } }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public WWWForm()
        {
        }

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
        }

        // application/x-www-form-urlencoded
        public byte[] data
        {
            get
            {
                var body = new StringBuilder();
                foreach (var pair in fields)
                {
                    if (body.Length > 0)
                        body.Append('&');
                    body.Append(WebUtility.UrlEncode(pair.Key)).Append('=').Append(WebUtility.UrlEncode(pair.Value));
                }
                return Encoding.UTF8.GetBytes(body.ToString());
            }
        }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }
    }
}
