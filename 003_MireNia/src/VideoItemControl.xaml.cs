/*
 * Displays one video as a thumbnail tile with a title. The video can be a local library item, a
 * YouTube entry or a Facebook video. Setting one of the three source properties fills the image,
 * title and path and sets the bIsLocal and bIsFacebook flags. Those flags then decide which play
 * event a click raises and which context menu is attached. Menu actions raise upload or delete
 * events carrying a VideoItemEventArgs built from the matching source object. Mouse enter and
 * leave start storyboards from the control's resources.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.IO;
using Google.YouTube;

namespace MireNia
{
    /// <summary>
    /// Interaction logic for VideoItemControl.xaml
    /// </summary>
    public partial class VideoItemControl : UserControl
    {
        #region Private Members

        #region Events

        /// <summary>
        /// Each private delegate backs the public event of the same stem and stays null until
        /// subscribed; every raise site checks for null first.
        /// </summary>
        private PlayVideoEventHandler m_PlayVideoEvent;
        private PlayYouTubeVideoEventHandler m_PlayYouTubeVideoEvent;
        private PlayFacebookVideoEventHandler m_PlayFacebookVideoEvent;
        private ShowVideoInfoEventHandler m_ShowVideoInfoEvent;

        private UploadVideoToYouTubeEventHandler m_UploadToYouTubeEvent;
        private UploadVideoToFacebookEventHandler m_UploadToFacebookEvent;

        private DeleteYouTubeVideoEventHandler m_DeleteYouTubeVideoEvent;
        private DeleteLocalVideoEventHandler m_DeleteLocalVideoEvent;
        private DeleteFacebookVideoEventHandler m_DeleteFacebookVideoEvent;

        #endregion

        private bool dragMode = true;
        private string thumbPath;

        /// <summary>
        /// These two flags together pick the source: local (true, false), Facebook (false, true)
        /// and YouTube (false, false). The source property setters keep them in step.
        /// </summary>
        private bool bIsLocal = false;
        private bool bIsFacebook = false;
        /// <summary>
        /// When false, ShowContextMenus returns without attaching a menu.
        /// </summary>
        private bool enableMenus = true;

        private string imageURL;
        private string videoTitle;
        private List<string> videoTags;
        private string videoPath;
        /// <summary>
        /// Public field set from YouTubeVideoInfo.YTVideoObject whenever YTVideoInfo is assigned.
        /// </summary>
        public Google.YouTube.Video youTubeVideoObject;
        private YouTubeVideoInfo ytVideoInfo;
        private FacebookVideo fbVideo;
        private VideoItem localVideoItem;
        #endregion

        #region Events

        public event PlayVideoEventHandler PlayVideoEvent
        {
            add { m_PlayVideoEvent += value; }
            remove { m_PlayVideoEvent -= value; }
        }
        public event PlayYouTubeVideoEventHandler PlayYouTubeVideoEvent
        {
            add { m_PlayYouTubeVideoEvent += value; }
            remove { m_PlayYouTubeVideoEvent -= value; }
        }
        public event PlayFacebookVideoEventHandler PlayFacebookVideoEvent
        {
            add { m_PlayFacebookVideoEvent += value; }
            remove { m_PlayFacebookVideoEvent -= value; }
        }
        public event ShowVideoInfoEventHandler ShowVideoInfoEvent
        {
            add { m_ShowVideoInfoEvent += value; }
            remove { m_ShowVideoInfoEvent -= value; }
        }
        public event UploadVideoToYouTubeEventHandler UploadToYouTubeEvent
        {
            add { m_UploadToYouTubeEvent += value; }
            remove { m_UploadToYouTubeEvent -= value; }
        }
        public event UploadVideoToFacebookEventHandler UploadToFacebookEvent
        {
            add { m_UploadToFacebookEvent += value; }
            remove { m_UploadToFacebookEvent -= value; }
        }

        public event DeleteYouTubeVideoEventHandler DeleteYouTubeVideoEvent
        {
            add { m_DeleteYouTubeVideoEvent += value; }
            remove { m_DeleteYouTubeVideoEvent -= value; }
        }
        public event DeleteLocalVideoEventHandler DeleteLocalVideoEvent
        {
            add { m_DeleteLocalVideoEvent += value; }
            remove { m_DeleteLocalVideoEvent -= value; }
        }
        public event DeleteFacebookVideoEventHandler DeleteFacebookVideoEvent
        {
            add { m_DeleteFacebookVideoEvent += value; }
            remove { m_DeleteFacebookVideoEvent -= value; }
        }
        #endregion

        #region Public Properties

        public bool IsLocal
        {
            get { return bIsLocal; }
            set { bIsLocal = value; }
        }

        public bool IsFacebook
        {
            get { return bIsFacebook; }
            set { bIsFacebook = value; }
        }

        public bool EnableMenus
        {
            get { return enableMenus; }
            set { enableMenus = value; }
        }
        #endregion
        /// <summary>
        /// Initializes the control and sets up required event handlers
        /// </summary>
        public VideoItemControl()
        {
            InitializeComponent();

            // Storyboards are looked up by key on every event; TryFindResource returns null if the
            // key is absent, so a missing storyboard is skipped instead of throwing.
            this.MouseEnter += (e, o) =>
            {
                Storyboard sb = this.TryFindResource("OnMouseEnter") as Storyboard;
                if (sb != null) sb.Begin(this); 
            };

            this.MouseLeave += (e, o) =>
            {
                
                Storyboard sb = this.TryFindResource("OnMouseLeave") as Storyboard;
                if (sb != null) sb.Begin(this);
           };
            enableMenus = true;
        }

        #region Public Properties

        public string ImageURL
        {
            get
            {
                return imageURL;
            }
            set
            {
                // The raw string is stored before loading, so the getter returns it even when the
                // fallback image is displayed.
                imageURL = value;

                BitmapImage refreshImage;

                try
                {
                    // RelativeOrAbsolute accepts both file paths and web URLs; a null or malformed
                    // string throws here and falls through to the catch.
                    refreshImage = new BitmapImage(new Uri(imageURL, UriKind.RelativeOrAbsolute));
                    imageMain.Source = refreshImage;    
                }
                catch(Exception)
                {
                    String AppdataFolder
                       = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                    // The fallback is Framecaster\Thumbs\Default.jpg under the roaming
                    // application-data folder.
                    String filePath = System.IO.Path.Combine(AppdataFolder, "Framecaster\\Thumbs\\Default.jpg");

                    refreshImage = new BitmapImage(new Uri(filePath, UriKind.RelativeOrAbsolute));
                    imageMain.Source = refreshImage;
                }
                
            }
        }

        public string VideoTitle
        {
            get
            {
                return videoTitle;
            }
            set
            {
                videoTitle = value;
                title.Content = videoTitle;
            }
        }
        public List<string> VideoTags
        {
            get
            {
                return videoTags;
            }
            set
            {
                videoTags = value;
            }
        }


        public string VideoPath
        {
            get
            {
                return videoPath;
            }
            set
            {
                videoPath = value;
            }
        }

        public YouTubeVideoInfo YTVideoInfo
        {
            get
            {
                return ytVideoInfo;
            }
            set
            {
                ytVideoInfo = value;
                // Going through the ImageURL and VideoTitle setters updates the displayed image
                // and label as well as the fields.
                ImageURL = ytVideoInfo.ThumbnailUrl;
                VideoTitle = ytVideoInfo.Title;
                VideoPath = ytVideoInfo.EmbedUrl;
                this.youTubeVideoObject = ytVideoInfo.YTVideoObject;
                VideoTags = ytVideoInfo.Tags;
                // Both flags are cleared, and the YouTube icon is shown while the Facebook icon is
                // hidden, so a tile reused from another source is reset.
                this.bIsLocal = false;
                this.bIsFacebook = false;

                youtubeIcon.Visibility = Visibility.Visible;
                facebookIcon.Visibility = Visibility.Hidden;
            }
        }

        public FacebookVideo FBVideo
        {
            get
            {
                return fbVideo;
            }
            set
            {
                fbVideo = value;
                // On Facebook items the EmbedHtml string is stored as the video path, and the Name
                // becomes the title.
                ImageURL = fbVideo.Picture;
                VideoPath = fbVideo.EmbedHtml;
                this.bIsLocal = false;
                this.bIsFacebook = true;
                VideoTitle = fbVideo.Name;

                facebookIcon.Visibility = Visibility.Visible;
                youtubeIcon.Visibility = Visibility.Hidden;
            }
        }

        public VideoItem LocalVideoItem
        {
            get
            {
                return localVideoItem;
            }
            set
            {
                localVideoItem = value;
                // If Video is null, only the field is stored; the image, title and flags keep
                // their earlier values.
                if (localVideoItem.Video != null)
                {
                    ImageURL = localVideoItem.Video.ThumbPath;
                    VideoTitle = localVideoItem.Video.Title;
                    VideoPath = localVideoItem.Video.VideoPath;
                    this.bIsLocal = true;
                    this.bIsFacebook = false;
                    // Icons here are only ever made visible, based on whether the library video is
                    // also on YouTube or Facebook; they are never hidden in this setter.
                    VideoLinq linq = VideoLinq.GetVideoLinq();

                    if (linq.isVideoYouTube(localVideoItem.Video))
                        youtubeIcon.Visibility = Visibility.Visible;

                    if (linq.isVideoFacebook(localVideoItem.Video))
                        facebookIcon.Visibility = Visibility.Visible;
                }
            }
        }
        #endregion
               
 
 
        #region Control Event Handlers

        private void btnPlay_Click(object sender, RoutedEventArgs e)
        {
            VideoItemEventArgs args;

            // For local items, ShowVideoInfoEvent is raised only after PlayVideoEvent and with the
            // same arguments. It is skipped when nothing subscribes to PlayVideoEvent.
            if (bIsLocal)
            {
                if (m_PlayVideoEvent != null)
                {
                    args = new VideoItemEventArgs(this.LocalVideoItem);
                    m_PlayVideoEvent(this, args);
                    if (m_ShowVideoInfoEvent != null)
                        m_ShowVideoInfoEvent(this, args);
                }
            }
            else
            {
                if (bIsFacebook)
                {
                    if (m_PlayFacebookVideoEvent != null)
                    {
                        // Each branch builds the args through the constructor that matches its
                        // source, so the handler can tell the kind from bLocal and bFacebook.
                        args = new VideoItemEventArgs(this.FBVideo);
                        m_PlayFacebookVideoEvent(this, args);
                    }
                    
                }
                else
                {
                    if (m_PlayYouTubeVideoEvent != null)
                    {
                        args = new VideoItemEventArgs(ytVideoInfo);
                        m_PlayYouTubeVideoEvent(this, args);
                    }
                }
                
            }
        }

      
        private void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            // The menu is chosen first so the popup matches the current source; if menus are
            // disabled, whatever ContextMenu btnPlay already has is opened.
            ShowContextMenus();
            btnPlay.ContextMenu.IsOpen = true;
        }

        private void Button_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The menu is attached on right-button press so the source-specific menu is in place
            // for the context-menu request that follows.
            ShowContextMenus();
            
        }

        private void ShowContextMenus()
        {
            if (!enableMenus) return;
            if (bIsLocal)
            {
                // The three menus are looked up by key in btnPlay's resources; the as cast yields
                // null if a key holds something other than a ContextMenu.
                btnPlay.ContextMenu = btnPlay.Resources["LocalContext"] as ContextMenu;
            }
            else
            {
                if(bIsFacebook)
                    btnPlay.ContextMenu = btnPlay.Resources["FacebookContext"] as ContextMenu;
                else
                    btnPlay.ContextMenu = btnPlay.Resources["YouTubeContext"] as ContextMenu;

            }
        }

        private void MenuItem_SendToYouTube(object sender, RoutedEventArgs e)
        {
            if (m_UploadToYouTubeEvent != null)
            {
                // Upload and local-delete actions always send LocalVideoItem, so they fit tiles
                // that were filled through that property.
                m_UploadToYouTubeEvent(this, new VideoItemEventArgs(this.LocalVideoItem));
            }
        }

        private void MenuItem_SendToFacebook(object sender, RoutedEventArgs e)
        {
            if (m_UploadToFacebookEvent != null)
            {
                m_UploadToFacebookEvent(this, new VideoItemEventArgs(this.LocalVideoItem));
            }
        }

        private void MenuItem_DeleteLocalVideo(object sender, RoutedEventArgs e)
        {
            if (m_DeleteLocalVideoEvent != null)
            {
                m_DeleteLocalVideoEvent(this, new VideoItemEventArgs(this.LocalVideoItem));
            }
        }

        private void MenuItem_DeleteYouTubeVideo(object sender, RoutedEventArgs e)
        {
            if (m_DeleteYouTubeVideoEvent != null)
            {
                // The YouTube and Facebook delete actions send the object that matching property
                // was set from.
                m_DeleteYouTubeVideoEvent(this, new VideoItemEventArgs(this.YTVideoInfo));
            }
        }

        private void MenuItem_DeleteFacebookVideo(object sender, RoutedEventArgs e)
        {
            if (m_DeleteFacebookVideoEvent != null)
            {
                m_DeleteFacebookVideoEvent(this, new VideoItemEventArgs(this.FBVideo));
            }
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Opens the metadata editor for the local item, centred over the main window. With
            // main Left 100 and Width 1000 and a dialog 400 wide, Left = 100 + 500 - 200 = 400.
            MetaDataControl metaDataControl = new MetaDataControl();
            metaDataControl.EditedVideoItem = localVideoItem;

            Window mainWindow = Application.Current.MainWindow;
            metaDataControl.Left = mainWindow.Left + (mainWindow.Width / 2) - (metaDataControl.Width / 2);
            metaDataControl.Top = mainWindow.Top + (mainWindow.Height / 2) - (metaDataControl.Height / 2);

            // Only the label is updated on confirm; the videoTitle field keeps its earlier value.
            if (metaDataControl.ShowDialog() == true)
                title.Content = metaDataControl.titleTextBox.Text;
        }
        #endregion

    }


    
}
