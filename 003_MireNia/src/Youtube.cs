/*
 * Wraps the Google GData YouTube client for one signed-in account. AuthenticateUser must run
 * first: it builds the ClientLogin authenticator, the short account name and the YouTubeRequest
 * that the listing, delete and update methods use. UploadUserVideo builds a Video entry from a
 * VideoItem and starts a resumable upload; progress and completion come back through OnProgress
 * and OnDone, which update Progress and UploadDone and raise uploadComplete or uploadError. The
 * shared UserState object is handed to both InsertAsync and CancelAsync so a cancel refers to the
 * running upload. The Get helpers read titles, URLs, tags and media details from Video entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Google.GData.YouTube;
using Google.GData.Client;
using Google.GData.Extensions.MediaRss;
using Google.GData.Client.ResumableUpload;
using Google.YouTube;
using Google.GData.Extensions;
using System.ComponentModel;
using System.Windows;
using MediaContent = Google.GData.YouTube.MediaContent;




namespace MireNia
{
    class YouTube
    {
        #region Fields/Constructors
        const string clientCode = "YOUR_YOUTUBE_CLIENT_ID";
        const string devCode = "key=YOUR_YOUTUBE_DEVELOPER_KEY";
        const string devKey = "YOUR_YOUTUBE_DEVELOPER_KEY";
        
        const string lineTerm = "\r\n";
        const string boundaryheader = "--trailsinthesand98238973287";
        const string boundary = "----trailsinthesand98238973287";
        const string applicationName = "Framecaster";

        Authenticator youTubeAuthenticator;
        string _username;
        string _password;
        string authCode;
        string YouTubeAccount;
        YouTubeRequest request;
        ResumableUploader resumableUploader;
        UserState userState = new UserState();
        int timeout = 5 * 60 * 1000;
        ObservableCollection<YouTubeVideoInfo> youTubeVideoInfo;

        //boolean to check status of upload
        bool uploadDone = false;

        //progress
        double progress = 0;

        public bool UploadDone
        {
            get { return uploadDone; }
        }

        public double Progress
        {
            get { return progress; }
        }

        //upload complete events
        public event EventHandler uploadComplete;

        //upload error events
        public event EventHandler uploadError;


        //current credentials
        GDataCredentials credentials;

        //accessor for  credentials
        public GDataCredentials Credentials
        {
            get { return credentials; }
        }
        public enum Catagory
        {
            Film, Autos, Music, Animals, Sports, Travel, Shortmov, Videoblog, Games, Comedy, People, News, Entertainment, Education, Howto, Nonprofit, Tech
        }

        #endregion

        #region Login/Security
        /// <summary>
        /// Returns false only when the YouTubeRequest cannot be built, after showing a message box;
        /// authenticator failures in the first block are caught and lead to a fresh login.
        /// </summary>
        public bool AuthenticateUser(string username, string password)
        {
            // On a repeat call a new authenticator is first tried with the saved credentials from
            // the earlier login.
            if (credentials != null)
            {
                //check if credentials are not null
                try
                {
                    youTubeAuthenticator = new ClientLoginAuthenticator(YouTube.applicationName, ServiceNames.YouTube, credentials);
                    youTubeAuthenticator.DeveloperKey = YouTube.devKey;
                }
                catch
                {
                    youTubeAuthenticator = null;
                }
            }
            // When the reuse above succeeded this block is skipped, unless another username or
            // password is passed: then the credentials and YouTubeAccount are made anew.
            if (youTubeAuthenticator == null || username != _username || password != _password)
            {
                //get the credentials from the user to create the authenticator
                credentials = new GDataCredentials(username, password);
                youTubeAuthenticator = new ClientLoginAuthenticator(YouTube.applicationName, ServiceNames.YouTube, credentials);
                youTubeAuthenticator.DeveloperKey = YouTube.devKey;

                //account is split into the first half of the email address
                string YouTubeUserName = username.Split('@')[0];

                if (YouTubeUserName == "" || YouTubeUserName == null)
                {
                    YouTubeAccount = username;
                }
                else
                    YouTubeAccount = YouTubeUserName;
            }

            _username = username;
            _password = password;

            // The request settings take the raw username and password on every call, whether or
            // not the authenticator was reused above.
            YouTubeRequestSettings settings = new YouTubeRequestSettings(YouTube.applicationName, YouTube.devKey, _username, _password);
            try
            {
                request = new YouTubeRequest(settings);
            }
            catch
            {
                MessageBox.Show("Error Sending Request to YouTube");
                return false;
            }

            return true;
        }

        #endregion
        #region Helper Functions



        


        /// <summary>
        /// Needs a prior successful AuthenticateUser, because it uses request and YouTubeAccount.
        /// For the account "name" the feed is ".../feeds/api/users/name/uploads". Each call
        /// replaces youTubeVideoInfo with a new collection, so earlier returned collections are not
        /// updated.
        /// </summary>
        public ObservableCollection<YouTubeVideoInfo> GetUserVideos()
        {
            string uri_base = "http://gdata.youtube.com/feeds/api/users/";
            string _user = YouTubeAccount + "/uploads";
            Uri feedUri = new Uri(uri_base + _user);
            // The feed is built from the same shortened YouTubeAccount that uploads go to.
            Feed<Video> feed = request.Get<Video>(feedUri);

            youTubeVideoInfo = new ObservableCollection<YouTubeVideoInfo>();
            YouTubeVideoInfo info;
            foreach (Video entry in feed.Entries)
            {
                info = new YouTubeVideoInfo();
                info.Title = entry.Title;
                // Embed URL is the first media content URL and the thumbnail is the last
                // thumbnail; see the helpers below.
                info.EmbedUrl = GetVideoURL(entry);
                info.ThumbnailUrl = GetVideoThumbnailURL(entry);
                info.YTVideoObject = entry;
                info.Tags = GetVideoTags(entry);

                youTubeVideoInfo.Add(info);
            }
            return youTubeVideoInfo;
        }

        #endregion
        #region Upload Video
        /// <summary>
        /// Creates a new uploader on every upload and attaches OnDone and OnProgress to it, so
        /// handlers are never added twice to one instance.
        /// </summary>
        private void EnsureResumableUploader()
        {

            resumableUploader = new ResumableUploader(25);

            resumableUploader.AsyncOperationCompleted +=
                 new AsyncOperationCompletedEventHandler(OnDone);
            resumableUploader.AsyncOperationProgress +=
                new AsyncOperationProgressEventHandler(OnProgress);

        }

        /// <summary>
        /// Runs when the uploader reports the end of an InsertAsync operation, whether it
        /// succeeded, failed or was cancelled.
        /// </summary>
        private void OnDone(object sender, AsyncOperationCompletedEventArgs e)
        {
            // Throws if no one has subscribed to uploadComplete; unlike uploadError it is not
            // checked for null. A failed or cancelled upload raises uploadError instead.
            if (e != null && e.Error == null && !e.Cancelled)
            {
                uploadDone = true;
                uploadComplete(this, new EventArgs());
            }
            else if (uploadError != null)
                uploadError(this, new EventArgs());
        }
        private void OnProgress(object sender, AsyncOperationProgressEventArgs e)
        {
           
            // The user state from the event replaces the field, so CancelUpload later passes the
            // object the uploader is actually using.
            userState = e.UserState as UserState;
            if (userState != null)
            {
                string output = "";
                if (userState.RetryCounter > 1)
                {
                    output = "Retrying (" + (userState.RetryCounter - 1) + "), uploading: " + userState.CurrentPosition + "% done";
                }
                else
                {
                    output = "Uploading: " + e.ProgressPercentage + "% done";
                }

                // Progress holds the percentage; position, resume URI and verb are saved in the
                // state so they travel with any later retry or cancel of the same upload.
                progress = e.ProgressPercentage;
                userState.CurrentPosition = e.Position;
                userState.ResumeUri = e.Uri;
                userState.HttpVerb = e.HttpVerb;
            }
        }

        /// <summary>
        /// Call after AuthenticateUser, because the upload link uses YouTubeAccount and InsertAsync
        /// uses youTubeAuthenticator. The entry always gets the fixed "Autos" category, the title
        /// as description and public visibility; each VideoItem tag becomes a developer tag.
        /// </summary>
        public void UploadUserVideo(VideoItem video)
        {
            EnsureResumableUploader();

            Video newVideo = new Video();
            newVideo.Title = video.Video.Title;
            newVideo.Tags.Add(new MediaCategory("Autos", "http://gdata.youtube.com/schemas/2007/categories.cat"));
            newVideo.Keywords = video.CommaSeparatedTags;

            newVideo.Description = video.Video.Title;
            newVideo.YouTubeEntry.Private = false;

            foreach (string tag in video.Tags)
            {
                newVideo.Tags.Add(new MediaCategory(tag, "http://gdata.youtube.com/schemas/2007/developertags.cat"));
            }

            newVideo.YouTubeEntry.setYouTubeExtension("location", "Los Angeles, CA");

            newVideo.YouTubeEntry.MediaSource = new MediaFileSource(video.Video.VideoPath, "video/x-ms-wmv");

            // The resumable-upload link is what ResumableUploader reads to find where to post the
            // file; for account "name" it ends in "/users/name/uploads".
            AtomLink link = new AtomLink("http://uploads.gdata.youtube.com/resumable/feeds/api/users/" + YouTubeAccount + "/uploads");
            link.Rel = ResumableUploader.CreateMediaRelation;
            newVideo.YouTubeEntry.Links.Add(link);

            try
            {
                // uploadDone is cleared before InsertAsync starts, so an upload that ends at once
                // is not reset to unfinished.
                uploadDone = false;
                resumableUploader.InsertAsync(this.youTubeAuthenticator, newVideo.YouTubeEntry, userState);
            }
            catch (Exception e)
            {
                // A failure to start marks the upload as done, so code polling UploadDone stops
                // waiting, and then reports through a message box and uploadError.
                uploadDone = true;
                string caption = "YouTube Upload Error";
                MessageBoxButton button = MessageBoxButton.OK;
                MessageBoxImage image = MessageBoxImage.Warning;
                MessageBox.Show(e.Message, caption, button, image);

                if (uploadError != null)
                {
                    uploadError(this, new EventArgs());
                }
            }
        }


        /// <summary>
        /// Works only after UploadUserVideo has created resumableUploader; the same userState
        /// object identifies the running upload.
        /// </summary>
        public void CancelUpload()
        {
            resumableUploader.CancelAsync(userState);
        }

        /// <summary>
        /// Errors from the delete are shown in a message box and not rethrown, so callers cannot
        /// tell whether the video was removed.
        /// </summary>
        public void DeleteVideo(Video video)
        {
            try
            {
                request.Delete(video);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Only draft videos are checked further: "processing", "rejected" and "failed" get
        /// specific texts, and any other draft state keeps "Video is not live."; rejected and
        /// failed texts append the status value and help link.
        /// </summary>
        public string CheckVideoUploadStatus(Video video)
        {
            string status;
            if (video.IsDraft)
            {
                status = "Video is not live.";
                string state = video.Status.Name;
                if (state == "processing")
                {
                    status = "Video is still being processed.";
                }
                else if (state == "rejected")
                {
                    status = "Video has been rejected because: ";
                    status += video.Status.Value;
                    status += " For help visit: ";
                    status += video.Status.Help;
                }
                else if (state == "failed")
                {
                    status = "Video failed uploading because:";
                    status += video.Status.Value;
                    status += "For help visit: ";
                    status += video.Status.Help;
                }
            }
            else
                status = "Video should be ready for viewing";
            return status;
        }

        /// <summary>
        /// Changes the passed Video object itself before sending the update, so the caller's copy
        /// keeps the new description even if the update throws.
        /// </summary>
        public void UpdateVideoInfo(Video video, string newDescription)
        {
            video.Description = newDescription;
            request.Update(video);

        }

        /// <summary>
        /// Keeps overwriting URL, so the result is the last thumbnail's URL, or "" when there are
        /// none.
        /// </summary>
        public string GetVideoThumbnailURL(Video video)
        {
            string URL = "";
            foreach (MediaThumbnail mt in video.Thumbnails)
            {
                URL = mt.Url;
            }
            return URL;
        }

        /// <summary>
        /// Takes only the first media content URL; the loop breaks after it, and no contents gives
        /// "".
        /// </summary>
        public string GetVideoURL(Video video)
        {
            string URL = "";
            bool first = true;

            foreach (MediaContent mc in video.Contents)
            {
                if (first)
                {
                    URL = mc.Url;
                    first = false;
                    break;
                }
            }
            return URL;
        }

        /// <summary>
        /// Like the thumbnail helper, this returns the last content's format, or "" when there are
        /// none.
        /// </summary>
        public string GetVideoFormat(Video video)
        {
            string format = "";
            foreach (MediaContent mc in video.Contents)
            {
                format = mc.Format;
            }
            return format;
        }

        /// <summary>
        /// Combines category values with comma-split keywords, with all spaces removed from each
        /// keyword: "a b, c" adds "ab" and "c". Empty Keywords gives one "" entry, since splitting
        /// "" yields a single empty string.
        /// </summary>
        public List<string> GetVideoTags(Video video)
        {
            List<string> tags = new List<string>();

            foreach (MediaCategory mc in video.Tags)
            {
                tags.Add(mc.Value);
            }

            string[] keywords = video.Keywords.Split(',');
            for (int i = 0; i < keywords.Length; i++)
            {
                tags.Add(keywords[i].Replace(" ", ""));
            }

            return tags;
        }
        /// <summary>
        /// Returns the duration of the last media content, or "" when there are none.
        /// </summary>
        public string GetVideoDuration(Video video)
        {
            string time = "";
            foreach (MediaContent mc in video.Contents)
            {
                time = mc.Duration;
            }
            return time;
        }
        public int GetVideoViewCount(Video video)
        {
            return video.ViewCount;
        }
        public string GetVideoTitle(Video video)
        {
            return video.Title;
        }

        #endregion
    }

}
