// Stand-in for the GData YouTube client libraries and the YouTube service they talk to (neither is
// served here). It holds only the members MireNia calls. Each account is a folder under the user's
// local application data: uploads are stored there (one folder per video, its media file and an
// entry.xml), listed, updated and deleted there. Sign-in is not rebuilt: ClientLogin accepts the
// given credentials.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Google.GData.Client;
using Google.GData.Extensions.MediaRss;
using Google.GData.YouTube;
using Google.YouTube;

namespace Google.GData.Client
{
    public abstract class Authenticator
    {
        public string DeveloperKey { internal get; set; }
    }

    public class ClientLoginAuthenticator : Authenticator
    {
        /// <summary>
        /// In this stub nothing signs in and the arguments are discarded, whereas the GData
        /// authenticator signs in with these credentials to the named service.
        /// </summary>
        public ClientLoginAuthenticator(string applicationName, string serviceName, GDataCredentials credentials)
        {
        }
    }

    public class GDataCredentials
    {
        /// <summary>
        /// The user name and password are discarded in this stub, whereas the GData class keeps
        /// them for an authenticator to use.
        /// </summary>
        public GDataCredentials(string user, string password)
        {
        }
    }

    public static class ServiceNames
    {
        public const string YouTube = "youtube";
    }

    public class Feed<T>
    {
        public IEnumerable<T> Entries { get; internal set; }
    }

    public class MediaFileSource
    {
        internal readonly string Path;
        internal readonly string MimeType;

        public MediaFileSource(string path, string mimeType)
        {
            Path = path;
            MimeType = mimeType;
        }
    }

    public class AtomLink
    {
        internal readonly string HRef;

        public AtomLink(string href)
        {
            HRef = href;
        }

        public string Rel { internal get; set; }
    }

    public delegate void AsyncOperationCompletedEventHandler(object sender, AsyncOperationCompletedEventArgs e);

    public delegate void AsyncOperationProgressEventHandler(object sender, AsyncOperationProgressEventArgs e);

    public class AsyncOperationCompletedEventArgs : AsyncCompletedEventArgs
    {
        public AsyncOperationCompletedEventArgs(Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState)
        {
        }
    }

    public class AsyncOperationProgressEventArgs : ProgressChangedEventArgs
    {
        public AsyncOperationProgressEventArgs(int progressPercentage, object userState, long position, Uri uri, string httpVerb)
            : base(progressPercentage, userState)
        {
            Position = position;
            Uri = uri;
            HttpVerb = httpVerb;
        }

        public long Position { get; private set; }

        public Uri Uri { get; private set; }

        public string HttpVerb { get; private set; }
    }

    /// <summary>
    /// The stand-in's accounts: a folder per account, named by the part of its e-mail address
    /// before '@', and a folder per video in it.
    /// </summary>
    internal static class YouTubeAccounts
    {
        static readonly string Root = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "YouTubeStandIn");

        /// <summary>
        /// The account named in a ".../users/{name}/uploads" address.
        /// </summary>
        internal static string Folder(Uri usersUploads)
        {
            string[] segments = usersUploads.AbsolutePath.Trim('/').Split('/');
            string name = Uri.UnescapeDataString(segments[segments.Length - 2]);
            int at = name.IndexOf('@');
            return System.IO.Path.Combine(Root, at > 0 ? name.Substring(0, at) : name);
        }

        internal static void Save(string videoFolder, YouTubeEntry entry, string mediaFile, string mimeType)
        {
            new XElement("entry",
                new XAttribute("private", entry.Private),
                new XElement("title", entry.Title ?? ""),
                new XElement("description", entry.Description ?? ""),
                new XElement("keywords", entry.Keywords ?? ""),
                new XElement("media", new XAttribute("type", mimeType), mediaFile),
                entry.Categories.Select(c => new XElement("category", new XAttribute("scheme", c.Scheme), c.Value)),
                entry.Extensions.Select(x => new XElement("extension", new XAttribute("name", x.Key), x.Value)))
                .Save(System.IO.Path.Combine(videoFolder, "entry.xml"));
        }

        internal static Video Load(string videoFolder)
        {
            XElement xml = XElement.Load(System.IO.Path.Combine(videoFolder, "entry.xml"));
            var video = new Video { Folder = videoFolder };
            video.YouTubeEntry.Private = (bool)xml.Attribute("private");
            video.Title = (string)xml.Element("title");
            video.Description = (string)xml.Element("description");
            video.Keywords = (string)xml.Element("keywords");
            foreach (XElement category in xml.Elements("category"))
                video.Tags.Add(new MediaCategory(category.Value, (string)category.Attribute("scheme")));
            foreach (XElement extension in xml.Elements("extension"))
                video.YouTubeEntry.setYouTubeExtension((string)extension.Attribute("name"), extension.Value);
            XElement media = xml.Element("media");
            video.Contents.Add(new MediaContent
            {
                Url = new Uri(System.IO.Path.Combine(videoFolder, media.Value)).AbsoluteUri,
                Format = (string)media.Attribute("type")
            });
            return video;
        }
    }
}

namespace Google.GData.Client.ResumableUpload
{
    public class ResumableUploader
    {
        public const string CreateMediaRelation = "create-media";

        readonly int chunkSize;
        readonly HashSet<object> cancelled = new HashSet<object>();

        /// <summary>
        /// chunkSize is in megabytes.
        /// </summary>
        public ResumableUploader(int chunkSize)
        {
            this.chunkSize = chunkSize * 1024 * 1024;
        }

        public event AsyncOperationCompletedEventHandler AsyncOperationCompleted;

        public event AsyncOperationProgressEventHandler AsyncOperationProgress;

        /// <summary>
        /// Copies the entry's media file, chunk by chunk on a background thread, into a new video
        /// folder of the account its create-media link names, then stores the entry beside it.
        /// </summary>
        public void InsertAsync(Authenticator authenticator, YouTubeEntry entry, object userData)
        {
            Uri uploadUri = new Uri(entry.Links.First(l => l.Rel == CreateMediaRelation).HRef);
            string videoFolder = Path.Combine(YouTubeAccounts.Folder(uploadUri), Guid.NewGuid().ToString("N"));
            string mediaFile = "video" + Path.GetExtension(entry.MediaSource.Path);
            lock (cancelled)
                cancelled.Remove(userData);

            ThreadPool.QueueUserWorkItem(state =>
            {
                Exception error = null;
                bool wasCancelled = false;
                try
                {
                    Directory.CreateDirectory(videoFolder);
                    using (FileStream source = File.OpenRead(entry.MediaSource.Path))
                    using (FileStream target = File.Create(Path.Combine(videoFolder, mediaFile)))
                    {
                        var buffer = new byte[chunkSize];
                        int read;
                        while (!(wasCancelled = IsCancelled(userData)) && (read = source.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            target.Write(buffer, 0, read);
                            if (AsyncOperationProgress != null)
                                AsyncOperationProgress(this, new AsyncOperationProgressEventArgs(
                                    (int)(100 * source.Position / Math.Max(source.Length, 1)), userData, source.Position, uploadUri, "PUT"));
                        }
                    }
                    if (!wasCancelled)
                        YouTubeAccounts.Save(videoFolder, entry, mediaFile, entry.MediaSource.MimeType);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                if ((wasCancelled || error != null) && Directory.Exists(videoFolder))
                    Directory.Delete(videoFolder, true);
                if (AsyncOperationCompleted != null)
                    AsyncOperationCompleted(this, new AsyncOperationCompletedEventArgs(error, wasCancelled, userData));
            });
        }

        public void CancelAsync(object userData)
        {
            lock (cancelled)
                cancelled.Add(userData);
        }

        bool IsCancelled(object userData)
        {
            lock (cancelled)
                return cancelled.Contains(userData);
        }
    }
}

namespace Google.GData.Extensions.MediaRss
{
    public class MediaCategory
    {
        internal readonly string Scheme;

        public MediaCategory(string value, string scheme)
        {
            Value = value;
            Scheme = scheme;
        }

        public string Value { get; private set; }
    }

    public class MediaThumbnail
    {
        public string Url { get; set; }
    }
}

namespace Google.GData.YouTube
{
    public class MediaContent
    {
        public string Url { get; set; }

        public string Format { get; set; }

        public string Duration { get; set; }
    }

    public class YouTubeEntry
    {
        internal string Title;
        internal string Description;
        internal string Keywords;
        internal readonly List<MediaCategory> Categories = new List<MediaCategory>();
        internal readonly Dictionary<string, string> Extensions = new Dictionary<string, string>();

        public YouTubeEntry()
        {
            Links = new List<AtomLink>();
        }

        public bool Private { internal get; set; }

        public MediaFileSource MediaSource { internal get; set; }

        public List<AtomLink> Links { get; private set; }

        public void setYouTubeExtension(string name, string value)
        {
            Extensions[name] = value;
        }
    }

    public class State
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public string Help { get; set; }
    }
}

namespace Google.YouTube
{
    public class YouTubeRequestSettings
    {
        /// <summary>
        /// Sign-in is not rebuilt: the settings are accepted as given.
        /// </summary>
        public YouTubeRequestSettings(string applicationName, string developerKey, string user, string password)
        {
        }
    }

    public class YouTubeRequest
    {
        public YouTubeRequest(YouTubeRequestSettings settings)
        {
        }

        /// <summary>
        /// ".../users/{name}/uploads" lists that account's stored videos, oldest first.
        /// </summary>
        public Feed<T> Get<T>(Uri uri) where T : Video
        {
            string account = YouTubeAccounts.Folder(uri);
            IEnumerable<string> videoFolders = Directory.Exists(account)
                ? Directory.GetDirectories(account).Where(f => File.Exists(Path.Combine(f, "entry.xml"))).OrderBy(Directory.GetCreationTimeUtc)
                : Enumerable.Empty<string>();
            return new Feed<T> { Entries = videoFolders.Select(f => (T)YouTubeAccounts.Load(f)).ToList() };
        }

        public void Delete(Video video)
        {
            Directory.Delete(video.Folder, true);
        }

        public Video Update(Video video)
        {
            XElement media = XElement.Load(Path.Combine(video.Folder, "entry.xml")).Element("media");
            YouTubeAccounts.Save(video.Folder, video.YouTubeEntry, media.Value, (string)media.Attribute("type"));
            return YouTubeAccounts.Load(video.Folder);
        }
    }

    public class Video
    {
        internal string Folder;

        public Video()
        {
            YouTubeEntry = new YouTubeEntry();
            Thumbnails = new List<MediaThumbnail>();
            Contents = new List<MediaContent>();
        }

        public YouTubeEntry YouTubeEntry { get; private set; }

        public string Title
        {
            get { return YouTubeEntry.Title; }
            set { YouTubeEntry.Title = value; }
        }

        public string Description
        {
            get { return YouTubeEntry.Description; }
            set { YouTubeEntry.Description = value; }
        }

        public string Keywords
        {
            get { return YouTubeEntry.Keywords; }
            set { YouTubeEntry.Keywords = value; }
        }

        public List<MediaCategory> Tags
        {
            get { return YouTubeEntry.Categories; }
        }

        public bool IsDraft { get; set; }

        public State Status { get; set; }

        public List<MediaThumbnail> Thumbnails { get; private set; }

        public List<MediaContent> Contents { get; private set; }

        public int ViewCount { get; set; }
    }
}
