// Stand-in for the Facebook client SDK and the Graph service it talks to (neither is served here).
// It holds only the members MireNia calls. The account is a folder under the user's local
// application data: uploads are stored there, listed from there and deleted from there.
// Sign-in is not rebuilt: the login URL carries a new access token, as a successful redirect does.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;

namespace Facebook
{
    public class FacebookClient
    {
        static readonly string AccountFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FacebookStandIn");

        volatile bool cancelled;

        public FacebookClient()
        {
        }

        public FacebookClient(string accessToken)
        {
            AccessToken = accessToken;
        }

        public string AccessToken { get; private set; }

        public event EventHandler<FacebookApiEventArgs> PostCompleted;

        /// <summary>
        /// "me/videos/uploaded": a dictionary whose "data" entry lists the stored videos.
        /// </summary>
        public object Get(string path)
        {
            if (path != "me/videos/uploaded")
                throw new NotSupportedException("The stand-in serves only me/videos/uploaded, not " + path);

            var data = new List<object>();
            if (Directory.Exists(AccountFolder))
            {
                foreach (string titleFile in Directory.GetFiles(AccountFolder, "*.title").OrderBy(File.GetCreationTimeUtc))
                {
                    string id = Path.GetFileNameWithoutExtension(titleFile);
                    string media = Directory.GetFiles(AccountFolder, id + ".*").First(f => f != titleFile);
                    data.Add(new Dictionary<string, object>
                    {
                        { "id", id },
                        { "name", File.ReadAllText(titleFile) },
                        { "embed_html", "<html><body><embed src=\"" + new Uri(media).AbsoluteUri + "\" width=\"100%\" height=\"100%\"></embed></body></html>" },
                        { "picture", "" },
                        { "source", new Uri(media).AbsoluteUri },
                        { "created_time", File.GetCreationTimeUtc(media).ToString("s") + "+0000" },
                        { "updated_time", File.GetLastWriteTimeUtc(media).ToString("s") + "+0000" }
                    });
                }
            }
            return new Dictionary<string, object> { { "data", data } };
        }

        /// <summary>
        /// "me/feed" with a "source" media object stores the video under a new id and returns
        /// {"id": id}.
        /// </summary>
        public object Post(string path, IDictionary<string, object> parameters)
        {
            var source = parameters["source"] as FacebookMediaObject;
            if (path != "me/feed" || source == null)
                throw new NotSupportedException("The stand-in serves only a video posted to me/feed");

            string id = Guid.NewGuid().ToString("N");
            string title = parameters.ContainsKey("title") ? (string)parameters["title"] : Path.GetFileNameWithoutExtension(source.FileName);
            Directory.CreateDirectory(AccountFolder);
            File.WriteAllBytes(Path.Combine(AccountFolder, id + Path.GetExtension(source.FileName)), source.Value);
            File.WriteAllText(Path.Combine(AccountFolder, id + ".title"), title);
            return new Dictionary<string, object> { { "id", id } };
        }

        /// <summary>
        /// Posts on a background thread and raises PostCompleted; a post cancelled meanwhile is
        /// removed again and reported as cancelled.
        /// </summary>
        public void PostAsync(string path, IDictionary<string, object> parameters)
        {
            cancelled = false;
            ThreadPool.QueueUserWorkItem(state =>
            {
                object result = null;
                Exception error = null;
                bool wasCancelled = false;
                try
                {
                    result = Post(path, parameters);
                    // Read once, so the video is removed exactly when the post is reported cancelled.
                    wasCancelled = cancelled;
                    if (wasCancelled)
                        Delete("me/videos/" + ((IDictionary<string, object>)result)["id"], null);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                if (PostCompleted != null)
                    PostCompleted(this, new FacebookApiEventArgs(result, error, wasCancelled, null));
            });
        }

        public void CancelAsync()
        {
            cancelled = true;
        }

        /// <summary>
        /// "me/videos/{id}" removes that video; true when it was there.
        /// </summary>
        public object Delete(string path, IDictionary<string, object> parameters)
        {
            if (!path.StartsWith("me/videos/"))
                throw new NotSupportedException("The stand-in deletes only me/videos/{id}, not " + path);

            string id = path.Substring("me/videos/".Length);
            string[] files = Directory.Exists(AccountFolder) ? Directory.GetFiles(AccountFolder, id + ".*") : new string[0];
            foreach (string file in files)
                File.Delete(file);
            return files.Length > 0;
        }
    }

    public class FacebookApiEventArgs : AsyncCompletedEventArgs
    {
        readonly object result;

        public FacebookApiEventArgs(object result, Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState)
        {
            this.result = result;
        }

        public object GetResultData()
        {
            return result;
        }
    }

    public class FacebookMediaObject
    {
        public string FileName { internal get; set; }

        public string ContentType { internal get; set; }

        internal byte[] Value { get; private set; }

        public FacebookMediaObject SetValue(byte[] value)
        {
            Value = value;
            return this;
        }
    }

    public class FacebookAsyncResult
    {
        public bool IsCompleted { get; private set; }

        public object Result { get; private set; }

        public Exception Error { get; private set; }
    }

    public class FacebookOAuthResult
    {
        public bool IsSuccess { get; private set; }

        public string AccessToken { get; private set; }

        public string ErrorDescription { get; private set; }

        /// <summary>
        /// Reads access_token, or else error_description, from the URL's fragment or query;
        /// false when it holds neither.
        /// </summary>
        public static bool TryParse(Uri url, out FacebookOAuthResult result)
        {
            var values = (url.Fragment.TrimStart('#') + "&" + url.Query.TrimStart('?')).Split('&')
                .Select(pair => pair.Split(new[] { '=' }, 2))
                .Where(pair => pair.Length == 2)
                .GroupBy(pair => pair[0])
                .ToDictionary(g => g.Key, g => Uri.UnescapeDataString(g.First()[1].Replace('+', ' ')));

            result = null;
            if (values.ContainsKey("access_token"))
                result = new FacebookOAuthResult { IsSuccess = true, AccessToken = values["access_token"] };
            else if (values.ContainsKey("error_description"))
                result = new FacebookOAuthResult { ErrorDescription = values["error_description"] };
            return result != null;
        }
    }

    public class FacebookOAuthClient
    {
        public string AppId { internal get; set; }

        /// <summary>
        /// Sign-in is not rebuilt: the URL is the redirect_uri carrying a new access token in its
        /// fragment.
        /// </summary>
        public Uri GetLoginUrl(IDictionary<string, object> parameters)
        {
            return new Uri(parameters["redirect_uri"] + "#access_token=" + Guid.NewGuid().ToString("N"));
        }
    }
}
