/*
 * Stores and reads a video library in a local database file through one shared LINQ to SQL
 * context, covering videos, their tags, upload destinations and saved logins. GetVideoLinq creates
 * the single instance on first use, and every other method works on its context. Entities returned
 * by the getters are therefore tracked, and later changes to them are saved by the set methods or
 * by UpdateVideoEntry. Tags and destinations are rows keyed by their own text and joined to videos
 * through link tables, which the create and set methods fill after checking whether the tag or
 * destination row already exists. The getters wrap each video in a VideoItem carrying its tag and
 * destination strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace MireNia
{
    class VideoLinq
    {
        /// <summary>
        /// Lazily creates the instance on the first call and returns that same object afterwards,
        /// so all callers share one context and its change tracking.
        /// </summary>
        public static VideoLinq GetVideoLinq()
        {
            if (_instance == null)
            {
                _instance = new VideoLinq();
            }

            return _instance;
        }

        private static VideoLinq _instance;

        /// <summary>
        /// The one context that every query and SubmitChanges in this class goes through; DB hands
        /// it out for queries this class does not cover.
        /// </summary>
        private DorbelorDesktop db;
        public DorbelorDesktop DB { get { return db; } }
 

        /// <summary>
        /// Protected, so code outside the class hierarchy gets the object through GetVideoLinq
        /// rather than by constructing a second context.
        /// </summary>
        protected VideoLinq() 
        {
            string programData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // The database file sits in a Dorbelor folder under the user's roaming
            // application-data folder; this constructor does not create that folder or the file.
            string fileDataPath = Path.Combine(programData, "Dorbelor\\DorbelorDesktop.sdf");

            db = new DorbelorDesktop(fileDataPath);
        }

        /// <summary>
        /// Closes the context's underlying connection; the singleton and its context stay in place
        /// afterwards.
        /// </summary>
        public void CloseDatabaseConnection()
        {
            db.Connection.Close();
        }

        public void CreateNewVideoEntry(string VideoTitle, string VideoPath, string ThumbPath,
                                                DateTime VideoDate, float VideoDuration, bool Uploaded,
                                                List<string> Tags, List<string> Destinations)
        {
            Videos video = new Videos();

            video.Title = VideoTitle;
            video.VideoPath = VideoPath;
            video.VideoDate = VideoDate;
            video.ThumbPath = ThumbPath;
            video.Duration = VideoDuration;
            video.Uploaded = Uploaded;

            // The video is submitted on its own before any link rows are built, so the row exists
            // and any database-generated VideoID is loaded into the entity before the loops copy
            // video.VideoID.
            db.Videos.InsertOnSubmit(video);
            db.SubmitChanges();

            UploadDestinations dest = new UploadDestinations();
            UploadDestinationAndVideo UploadDestVideo;
            // Each destination string gets a link row. A destination missing from
            // UploadDestinations is queued as a new row keyed by the string; otherwise the stored
            // row is fetched and its DestinationID is used.
            foreach(string destination in Destinations)
            {
                if (DoesDestinationExist(destination) == false)
                {
                    dest = new UploadDestinations();
                    dest.DestinationID = destination;
                    db.UploadDestinations.InsertOnSubmit(dest);
                }
                else
                {
                    dest = GetDestination(destination);
                }

                UploadDestVideo = new UploadDestinationAndVideo();

                UploadDestVideo.VideoID = video.VideoID;
                UploadDestVideo.Destination = dest.DestinationID;
                db.UploadDestinationAndVideo.InsertOnSubmit(UploadDestVideo);
            }

            Tags tag = new Tags();
            TagsAndVideos TagVideo;
            // Distinct means a tag listed twice is handled once. DoesTagExist queries the
            // database, which does not include tags only queued by InsertOnSubmit, so a repeat
            // would otherwise queue the same new tag a second time.
            foreach(string vidTag in Tags.Distinct())
            {
                if (DoesTagExist(vidTag) == false)
                {
                    tag = new Tags();
                    tag.TagID = vidTag;
                    db.Tags.InsertOnSubmit(tag);
                }
                else
                {
                    tag = GetTag(vidTag);
                }

                TagVideo = new TagsAndVideos();

                TagVideo.VideoID = video.VideoID;
                TagVideo.TagID = tag.TagID;
                db.TagsAndVideos.InsertOnSubmit(TagVideo);
            }

            // Writes the queued destination, tag and link rows together in a single submit.
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves whatever changes have been made to entities this context is tracking, such as a
        /// Videos object from one of the getters whose fields were edited directly.
        /// </summary>
        public void UpdateVideoEntry()
        {
            db.SubmitChanges();

        }
        /// <summary>
        /// Follows the same steps as the overload above, using the Videos entity already built
        /// inside the VideoItem and its UploadedTo and Tags lists.
        /// </summary>
        public void CreateNewVideoEntry(VideoItem videoItem)
        {
            db.Videos.InsertOnSubmit(videoItem.Video);
            // Submitted first so videoItem.Video.VideoID is set before the link rows copy it.
            db.SubmitChanges();

            UploadDestinations dest = new UploadDestinations();
            UploadDestinationAndVideo UploadDestVideo;
            if (videoItem.UploadedTo.Count != 0)
            {
                foreach (string destination in videoItem.UploadedTo)
                {
                    if (DoesDestinationExist(destination) == false)
                    {
                        dest = new UploadDestinations();
                        dest.DestinationID = destination;
                        db.UploadDestinations.InsertOnSubmit(dest);
                    }
                    else
                    {
                        dest = GetDestination(destination);
                    }

                    UploadDestVideo = new UploadDestinationAndVideo();

                    UploadDestVideo.VideoID = videoItem.Video.VideoID;
                    UploadDestVideo.Destination = dest.DestinationID;
                    db.UploadDestinationAndVideo.InsertOnSubmit(UploadDestVideo);
                }
            }

            Tags tag = new Tags();
            TagsAndVideos TagVideo;
            if (videoItem.Tags.Count != 0)
            {
                foreach (string vidTag in videoItem.Tags.Distinct())
                {
                    if (DoesTagExist(vidTag) == false)
                    {
                        tag = new Tags();
                        tag.TagID = vidTag;
                        db.Tags.InsertOnSubmit(tag);
                    }
                    else
                    {
                        tag = GetTag(vidTag);
                    }

                    TagVideo = new TagsAndVideos();

                    TagVideo.VideoID = videoItem.Video.VideoID;
                    TagVideo.TagID = tag.TagID;
                    db.TagsAndVideos.InsertOnSubmit(TagVideo);
                }
            }

            db.SubmitChanges();
        }

        /// <summary>
        /// Runs a database query for a Tags row whose TagID equals the text exactly; rows only
        /// queued for insert are not counted.
        /// </summary>
        public bool DoesTagExist(string tag)
        {
            var query = from t in db.Tags
                        where t.TagID == tag
                        select t;

            if (query.Count() == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Returns the matching Tags row, or null when there is none.
        /// </summary>
        public Tags GetTag(string tag)
        {
            Tags t = db.Tags.Where(item => item.TagID == tag).FirstOrDefault();

            return t;
        }

        /// <summary>
        /// True when any video is linked to the tag, which is different from DoesTagExist: a tag
        /// row can exist with no video links.
        /// </summary>
        public bool DoesVideoTagExist(string tag)
        {
            var query = from t in db.TagsAndVideos
                        where t.TagID == tag
                        select t;

            if (query.Count() == 0)
                return false;

            return true;
        }

        private bool DoesDestinationExist(string destination)
        {
            var query = from d in db.UploadDestinations
                        where d.DestinationID == destination
                        select d;

            if (query.Count() == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Returns null when no destination row has this ID.
        /// </summary>
        private UploadDestinations GetDestination(string destination)
        {
            UploadDestinations d = db.UploadDestinations.Where(item => item.DestinationID == destination).FirstOrDefault();

            return d;
        }

        /// <summary>
        /// Each of these setters changes one field on a tracked Videos entity and submits at once,
        /// so the video must have come from this context for the change to be written.
        /// </summary>
        public void setVideoDate(Videos video, DateTime date)
        {
            video.VideoDate = date;

            db.SubmitChanges();
        }

        public void setVideoTitle(Videos video, string title)
        {
            video.Title = title;

            db.SubmitChanges();
        }

        public void setVideoTags(Videos video, List<string> tags)
        {
            Tags t;
            TagsAndVideos tv;
            // All of the video's existing tag links are deleted and submitted first, so the list
            // passed in replaces the old tags rather than adding to them.
            db.TagsAndVideos.DeleteAllOnSubmit(db.TagsAndVideos.Where(tagVideo => tagVideo.VideoID == video.VideoID));
            db.SubmitChanges();

            foreach (string tag in tags.Distinct())
            {
                // Empty strings are skipped, so a list such as "a", "", "b" links only a and b.
                if (tag != "")
                {
                    if (!DoesTagExist(tag))
                    {
                        t = new Tags();
                        t.TagID = tag;
                        db.Tags.InsertOnSubmit(t);
                    }
                    else
                    {
                        t = GetTag(tag);                        
                    }

                    tv = new TagsAndVideos();
                    tv.VideoID = video.VideoID;
                    tv.TagID = t.TagID;
                    // The new tag rows and links are only queued here; they reach the database
                    // with the next SubmitChanges on this context, for example UpdateVideoEntry or
                    // another setter.
                    db.TagsAndVideos.InsertOnSubmit(tv);       
                }             

                
            }
        }

        public void setVideoPath(Videos video, string path)
        {
            video.VideoPath = path;

            db.SubmitChanges();
        }

        /// <summary>
        /// Inserts the tag row as given and submits; this is also how a flag tag such as the one
        /// isNeverShowSplash looks for can be stored.
        /// </summary>
        public void setTag(Tags tag)
        {
            db.Tags.InsertOnSubmit(tag);
            db.SubmitChanges();
        }

        public void setThumbPath(Videos video, string path)
        {
            video.ThumbPath = path;

            db.SubmitChanges();
        }
        public void setUploadDestination(Videos video, string destination)
        {
            UploadDestinationAndVideo destAndVid = new UploadDestinationAndVideo();

            // The link is tied to the video through the Videos association rather than by copying
            // VideoID; the destination string is stored as given, without checking
            // UploadDestinations.
            destAndVid.Videos = video;
            destAndVid.Destination = destination;

            db.UploadDestinationAndVideo.InsertOnSubmit(destAndVid);
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves the login first, then submits a second time to store a row joining it to the
        /// destination row with ID "YouTube", looked up through GetDestination.
        /// </summary>
        public void setLogin(string username, string password)
        {
            Login login = new Login();
            login.Username = username;
            login.Password = password;

            db.Login.InsertOnSubmit(login);
            db.SubmitChanges();

            LoginUploadDestinations logDest = new LoginUploadDestinations();
            logDest.Login = login;
            logDest.UploadDestinations = GetDestination("YouTube");

            db.LoginUploadDestinations.InsertOnSubmit(logDest);
            db.SubmitChanges();
        }

        /// <summary>
        /// Checks the link table's Destination string directly; one link row with "YouTube" for
        /// this video is enough to return true.
        /// </summary>
        public bool isVideoYouTube(Videos video)
        {
            var query = from vid in db.UploadDestinationAndVideo
                        where vid.VideoID == video.VideoID
                        && vid.Destination == "YouTube"
                        select vid;

            if (query.Count() > 0)
                return true;

            return false;
        }

        /// <summary>
        /// The splash setting is kept as a reserved row in the Tags table: while a tag named
        /// NeverShowSplashAgain exists this returns true, and deleteWelcomeTag removes it.
        /// </summary>
        public bool isNeverShowSplash()
        {
            var query = from tag in db.Tags
                        where tag.TagID == "NeverShowSplashAgain"
                        select tag;

            if (query != null && query.Count() > 0)
                return true;

            return false;
        }
        /// <summary>
        /// Same check as isVideoYouTube, for the "Facebook" destination string.
        /// </summary>
        public bool isVideoFacebook(Videos video)
        {
            var query = from vid in db.UploadDestinationAndVideo
                        where vid.VideoID == video.VideoID
                        && vid.Destination == "Facebook"
                        select vid;

            if (query.Count() > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Returns every video ordered by title, each with its tags. Destinations are only looked
        /// up for videos whose Uploaded flag is true; for the rest UploadedTo is left as VideoItem
        /// sets it.
        /// </summary>
        public ObservableCollection<VideoItem> getAllLocalVideos()
        {
            ObservableCollection<VideoItem> videoCollection = new ObservableCollection<VideoItem>();

            var videos = from v in db.Videos
                         orderby v.Title
                         select v;

            VideoItem videoItem;
            foreach (var video in videos)
            {
                videoItem = new VideoItem();
                videoItem.Video = video;
                videoItem.Tags = getTagsForVideo(video);

                if (video.Uploaded)
                {
                    videoItem.UploadedTo = getDestinationsForVideo(video);
                }
                videoCollection.Add(videoItem);
            }

            return videoCollection;
        }

        /// <summary>
        /// Returns a new, empty collection; no query is run.
        /// </summary>
        public ObservableCollection<VideoItem> getAllOnlineVideos()
        {
            ObservableCollection<VideoItem> onlineVideos = new ObservableCollection<VideoItem>();

            return onlineVideos;
        }

        
        public ObservableCollection<VideoItem> getAllYouTubeVideos()
        {
            ObservableCollection<VideoItem> youtubeVideos = new ObservableCollection<VideoItem>();
           

            // Follows each link row's UploadDestinations association to the YouTube destination
            // and yields the linked video, one result per link row.
            var videos = db.UploadDestinationAndVideo.Where(destination => destination.UploadDestinations.DestinationID == "YouTube").Select(destination => destination.Videos);

            VideoItem videoItem;
            // Each video costs two more queries for its tags and destinations, so ten linked
            // videos mean one query for the list plus twenty more.
            foreach (var video in videos)
            {
                videoItem = new VideoItem();
                videoItem.Video = video;
                videoItem.Tags = getTagsForVideo(videoItem.Video);
                videoItem.UploadedTo = getDestinationsForVideo(videoItem.Video);
                
                youtubeVideos.Add(videoItem);
            }


            return youtubeVideos;
        }

        /// <summary>
        /// Removes only the first YouTube link row whose video has exactly this title; the Videos
        /// row and its other links stay. Nothing is submitted when no row matches.
        /// </summary>
        public void removeDeletedYouTubeVideo(string title)
        {
            var vid = (from videos in db.UploadDestinationAndVideo
                      where videos.Destination == "YouTube"
                      && videos.Videos.Title == title
                      select videos).FirstOrDefault();

            if (vid != null)
            {
                db.UploadDestinationAndVideo.DeleteOnSubmit(vid);
                db.SubmitChanges();
            }
            
        }
        /// <summary>
        /// Same shape as getAllYouTubeVideos, filtered on the "Facebook" destination.
        /// </summary>
        public ObservableCollection<VideoItem> getAllFacebookVideos()
        {
            ObservableCollection<VideoItem> facebookVideos = new ObservableCollection<VideoItem>();

            var videos = db.UploadDestinationAndVideo.Where(destination => destination.UploadDestinations.DestinationID == "Facebook").Select(destination => destination.Videos);

            VideoItem videoItem;
            foreach (var video in videos)
            {
                videoItem = new VideoItem();
                videoItem.Video = video;
                videoItem.Tags = getTagsForVideo(videoItem.Video);
                videoItem.UploadedTo = getDestinationsForVideo(videoItem.Video);

                facebookVideos.Add(videoItem);
            }

            return facebookVideos;
        }
        public ObservableCollection<VideoItem> getVideosForTag(string tag)
        {
            ObservableCollection<VideoItem> videos = new ObservableCollection<VideoItem>();

            // Contains matches the text anywhere in the tag, so "cat" also matches a tag "concat".
            // A video with two matching tags appears twice, once per link row.
            var vids = db.TagsAndVideos.Where(v => v.TagID.Contains(tag)).Select(v=>v.Videos);

            VideoItem videoItem;
            foreach (var video in vids)
            {
                videoItem = new VideoItem();
                videoItem.Video = video;
                videoItem.Tags = getTagsForVideo(videoItem.Video);
                videoItem.UploadedTo = getDestinationsForVideo(videoItem.Video);

                videos.Add(videoItem);
            }

            return videos;
        }

        public ObservableCollection<VideoItem> getVideosForDate(DateTime date)
        {
            ObservableCollection<VideoItem> videos = new ObservableCollection<VideoItem>();

            // Compares the whole DateTime value, time of day included, so a date at midnight does
            // not match a video stored with a later time.
            var vids = db.Videos.Where(v => v.VideoDate == date);
            VideoItem videoItem;
            foreach (var video in vids)
            {
                videoItem = new VideoItem();
                videoItem.Video = video;
                videoItem.UploadedTo = getDestinationsForVideo(video);
                videoItem.Tags = getTagsForVideo(video);
                videos.Add(videoItem);
            }

            return videos;
        }

        /// <summary>
        /// Always returns a VideoItem. When no video has the title, Video is null and the tag and
        /// destination lists are left as VideoItem sets them; with duplicate titles the first row
        /// returned is used.
        /// </summary>
        public VideoItem getVideoForTitle(string title)
        {
            var vid = new VideoItem();

            var video = db.Videos.Where(v => v.Title == title).FirstOrDefault();

            vid.Video = video;
            
            

            if (video == null)
            {
                return vid;
            }

            vid.UploadedTo = getDestinationsForVideo(video);
            vid.Tags = getTagsForVideo(video);
            

            return vid;
        }

        /// <summary>
        /// Returns the first Videos entity with exactly this title, or null.
        /// </summary>
        public Videos getVideoWithTitle(string title)
        {
            var video = db.Videos.Where(v => v.Title == title).FirstOrDefault();


            return video;
        }

        /// <summary>
        /// A null video gives an empty list instead of a query.
        /// </summary>
        private List<string> getTagsForVideo(Videos video)
        {
            List<string> tags = new List<string>();

            if(video != null)
                tags = db.TagsAndVideos.Where(t => t.VideoID == video.VideoID).Select(t => t.TagID).ToList();

            return tags;
        }

        /// <summary>
        /// Returns the raw Destination strings from the link rows, one per row, or an empty list
        /// for a null video.
        /// </summary>
        private List<string> getDestinationsForVideo(Videos video)
        {
            List<string> destinations = new List<string>();
            
            if (video != null)
            {
                var dest = db.UploadDestinationAndVideo.Where(d => d.VideoID == video.VideoID).Select(d => d.Destination);

                foreach (string des in dest)
                {
                    destinations.Add(des);
                }
            }

            return destinations;
        }

        public UploadDestinations getYouTubeDestination()
        {
            var dest = db.UploadDestinations.Where(d => d.DestinationID == "YouTube").FirstOrDefault();

            return dest;
        }

        /// <summary>
        /// Returns the first login joined to a destination with the same DestinationID, or null
        /// when none is joined.
        /// </summary>
        public Login getLoginForDestinations(UploadDestinations destination)
        {
            var logins = db.LoginUploadDestinations.Where(ld => ld.UploadDestinations.DestinationID == destination.DestinationID).Select(ld => ld.Login);

            Login login = logins.FirstOrDefault();
            
            return login;
        }

        public void deleteLogin(UploadDestinations destination)
        {
            // The destination is fetched again by its ID so the lookup runs on a row from this
            // context.
            UploadDestinations dest = GetDestination(destination.DestinationID);
            Login login = getLoginForDestinations(dest);

            if (login != null && db.LoginUploadDestinations.Count() > 0)
            {
                // Deletes the first join row for the login and the login itself, both in one
                // submit; nothing changes when the destination has no login.
                if (db.LoginUploadDestinations.Where(ld => ld.Login.ID == login.ID).Count() > 0)
                {
                    LoginUploadDestinations loginDest = db.LoginUploadDestinations.Where(ld => ld.Login.ID == login.ID).FirstOrDefault();
                    db.LoginUploadDestinations.DeleteOnSubmit(loginDest);

                    db.Login.DeleteOnSubmit(login);

                    db.SubmitChanges();
                }
            }
        }

        /// <summary>
        /// Removes the NeverShowSplashAgain tag row that isNeverShowSplash checks, so the splash
        /// will be shown again.
        /// </summary>
        public void deleteWelcomeTag()
        {
            var repeatTag = (from tag in db.Tags
                                where tag.TagID == "NeverShowSplashAgain"
                                select tag);

            if (repeatTag != null && repeatTag.Count() > 0)
            {
                db.Tags.DeleteOnSubmit(repeatTag.FirstOrDefault());
                db.SubmitChanges();

            }
        }
    }
}
