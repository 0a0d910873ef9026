/*
 * Carries the video behind a tile action to event handlers. Each constructor stores one payload (a
 * local item, YouTube info or a Facebook video) and sets bLocal and bFacebook to mark which one it
 * is; the other two payload properties stay null.
 */
namespace MireNia
{
    public class VideoItemEventArgs
    {
        #region Private Members

        private VideoItem videoItem;
        private YouTubeVideoInfo youTubeInfo;
        private FacebookVideo facebookVideo;
        private bool isLocal;
        private bool isFacebook;
        #endregion

        #region Public Properties

        public VideoItem Info
        {
            get { return videoItem; }
            set { videoItem = value; }
        }

        public YouTubeVideoInfo YTInfo
        {
            get { return youTubeInfo; }
            set { youTubeInfo = value; }
        }

        public FacebookVideo FBVideo
        {
            get { return facebookVideo; }
            set { facebookVideo = value; }
        }

        public bool bLocal
        {
            get { return isLocal; }
            set { isLocal = value; }
        }

        public bool bFacebook
        {
            get { return isFacebook; }
            set { isFacebook = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// For Local Videos
        /// </summary>
        public VideoItemEventArgs(VideoItem info)
        {
            // Local: bLocal true, bFacebook false, with only Info set.
            Info = info;
            bLocal = true;
            bFacebook = false;
        }
        /// <summary>
        /// For YouTube Video
        /// </summary>
        public VideoItemEventArgs(YouTubeVideoInfo info)
        {
            // YouTube is marked by both flags being false, with only YTInfo set.
            YTInfo = info;
            bLocal = false;
            bFacebook = false;
        }

        public VideoItemEventArgs(FacebookVideo info)
        {
            // Facebook: bLocal false, bFacebook true, with only FBVideo set.
            FBVideo = info;
            bLocal = false;
            bFacebook = true;
        }
        #endregion

    }
}
