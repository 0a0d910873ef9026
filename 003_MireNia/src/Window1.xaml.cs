/*
 * Runs a WPF window that manages a local video library and sends videos to YouTube and Facebook. A
 * video enters by file import, by trimming in the player, or by webcam recording. Imports are
 * encoded to WMV by ConvertVideo and tracked by a polling background worker, then saved through
 * VideoLinq and given a thumbnail by ProcessThumbnail. When the thumbnail job stops,
 * _processThumbnail_Stopped refreshes the local grid and runs any upload held back by
 * uploadToYouTube or uploadToFacebook. Fields such as selectedVideo, targetVideoPath and
 * thumbnailPath carry the current operation from one handler to the next, and the import controls
 * and context menus are disabled while it runs.
 */
namespace MireNia
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Animation;
    using System.Xml.Linq;
    using System.Timers;
    using System.Threading;

using Facebook;


    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        /// <summary>
        /// Data access object. Window1_Loaded fetches it, and refreshVideoItems fetches it again on
        /// every rebuild.
        /// </summary>
        private VideoLinq videoLinq = null;
        private string importVideoFilePath = null;
        /// <summary>
        /// Length in seconds, copied from the converter. encodeThread_DoWork divides the encode
        /// position by it to get a percentage.
        /// </summary>
        private double videoDuration;
        /// <summary>
        /// Thumbnail job for the latest import. Its Stopped event finishes the import, whichever
        /// way the video came in.
        /// </summary>
        private ProcessThumbnail processThumbnail = null;
        private System.Timers.Timer timer;
        /// <summary>
        /// Loop flag polled by encodeThread_DoWork. Callers set it to false before encoding, and
        /// the converter's complete and error handlers set it back to true, which ends the loop.
        /// </summary>
        private bool bEncodeStopped = true;
        private AxHostUI webcamCaptureWindow;
        private bool bIsWebcamVideo = false;
        private ObservableCollection<YouTubeVideoInfo> youTubeVideos;
        private ObservableCollection<VideoItem> localVideoItems;
        /// <summary>
        /// Controls now in localVideoItemGrid. refreshVideoItems unhooks and removes them before
        /// rebuilding, and the context-menu toggles walk this collection.
        /// </summary>
        ObservableCollection<VideoItemControl> localVideoItemControls = new ObservableCollection<VideoItemControl>();
        private ObservableCollection<VideoItem> facebookVideoItems;
        private YouTube youTube;
        private VideoItem selectedVideo;
        /// <summary>
        /// Item being encoded. encodeThread_RunWorkerCompleted adds it to the database once
        /// encoding succeeds.
        /// </summary>
        private VideoItem newVideo;
        private string outputVideoName;
        private string targetVideoPath;
        private string thumbnailPath;
        /// <summary>
        /// These workers are static, so every Window1 instance shares them, and each constructor
        /// adds its handlers to the same four workers.
        /// </summary>
        private static BackgroundWorker encodeThread = new BackgroundWorker();
        private static BackgroundWorker uploadThread = new BackgroundWorker();
        private static BackgroundWorker getYouTubeVideosThread = new BackgroundWorker();
        private static BackgroundWorker uploadFacebookThread = new BackgroundWorker();
        int numOfColumns =0;
        /// <summary>
        /// Set when an over-length video goes to the player to be trimmed first. The pending upload
        /// then runs after the trimmed import's thumbnail job stops, and the flag is cleared.
        /// </summary>
        private bool uploadToYouTube = false;
        private bool uploadToFacebook = false;

        /// <summary>
        /// An empty string means no YouTube credentials are known. Upload, delete and listing all
        /// compare against "" to decide whether to prompt.
        /// </summary>
        private string userNameYouTube = "";
        private string passwordYouTube = "";
        StreamWriter log = null;
        private bool bEncodeFailed = false;
        /// <summary>
        /// Set to true while an import, recording or upload runs, and set back to false when that
        /// step completes or is cancelled.
        /// </summary>
        private bool importing = false;
        Facebook.FacebookClient fb;
        Uri loggingInUri;
        private bool loggedIn = false;
        private List<FacebookVideo> facebookVideos = new List<FacebookVideo>();
        private ZensavanFacebook myFacebook;


        /// <summary>
        /// Only wires handlers and creates helpers. videoLinq stays null until Window1_Loaded runs,
        /// and the completion handlers that use it rely on that having happened.
        /// </summary>
        public Window1()
        {
            // Setup encoding thread
            this.Loaded += new RoutedEventHandler(Window1_Loaded);
            // Encoding uses a handler for each stage. ProgressChanged receives the percentages
            // that DoWork reports while it polls the converter.
            encodeThread.DoWork +=new DoWorkEventHandler(encodeThread_DoWork);
            encodeThread.ProgressChanged += new ProgressChangedEventHandler(encodeThread_ProgressChanged);
            encodeThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(encodeThread_RunWorkerCompleted);

            // Setup upload thread
            uploadThread.DoWork += new DoWorkEventHandler(uploadThread_DoWork);
            uploadThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(uploadThread_RunWorkerCompleted);
            uploadThread.WorkerReportsProgress = true;
            uploadThread.WorkerSupportsCancellation = true;

            // Setup upload thread
            uploadFacebookThread.DoWork += new DoWorkEventHandler(uploadFacebookThread_DoWork);
            uploadFacebookThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(uploadFacebookThread_RunWorkerCompleted);
            uploadFacebookThread.WorkerReportsProgress = true;
            uploadFacebookThread.WorkerSupportsCancellation = true;

            // Setup get videos thread
            getYouTubeVideosThread.DoWork += new DoWorkEventHandler(getYouTubeVideosThread_DoWork);
            getYouTubeVideosThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(getYouTubeVideosThread_RunWorkerCompleted);
            getYouTubeVideosThread.WorkerReportsProgress = true;
            getYouTubeVideosThread.WorkerSupportsCancellation = true;

            timer = new System.Timers.Timer();
            // These switches let encodeThread_DoWork call ReportProgress and read
            // CancellationPending. Without them, both calls would throw InvalidOperationException.
            encodeThread.WorkerReportsProgress = true;
            encodeThread.WorkerSupportsCancellation = true;
            youTubeVideos = new ObservableCollection<YouTubeVideoInfo>();
            youTube = new YouTube();
            // Both upload events only request cancellation of uploadThread. The worker's
            // completion handler does the bookkeeping.
            youTube.uploadComplete +=new EventHandler(youTube_uploadComplete);
            youTube.uploadError += new EventHandler(youTube_uploadError);
            // Gives selectedVideo a value before the user picks any video.
            selectedVideo = new VideoItem();
            fb = new Facebook.FacebookClient();
        }

        private void Window1_Loaded(object sender, RoutedEventArgs e)
        {
            videoLinq = VideoLinq.GetVideoLinq();
        }

        /// <summary>
        /// Runs on the UI thread after the listing worker finishes. It rebuilds the YouTube
        /// controls from the youTubeVideos that DoWork replaced, then turns the controls back on.
        /// </summary>
        void getYouTubeVideosThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            getYouTubeVideosThread.CancelAsync();
            refreshYouTubeVideoItems();
            importing = false;
            enableContextMenus();
            enableImportWebcamButtons();
        }

        void getYouTubeVideosThread_DoWork(object sender, DoWorkEventArgs e)
        {
            getYouTubeVideosAndThumbnails();
        }

        void youTube_uploadError(object sender, EventArgs e)
        {
            // uploadThread_DoWork does not check CancellationPending, so this only sets the flag.
            // The worker ends when UploadUserVideo returns.
            uploadThread.CancelAsync();
        }

        void youTube_uploadComplete(object sender, EventArgs e)
        {
            uploadThread.CancelAsync();
        }

        /// <summary>
        /// Runs after uploadThread_DoWork returns. It marks selectedVideo as uploaded with the
        /// destination text "YouTube", saves through UpdateVideoEntry, and turns the import
        /// controls and menus back on.
        /// </summary>
        void uploadThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            UploadDestinations destinations = videoLinq.getYouTubeDestination();

            UploadDestinationAndVideo update = new UploadDestinationAndVideo();
            update.UploadDestinations = destinations;
            update.Videos = selectedVideo.Video;

            selectedVideo.Video.Uploaded = true;
            selectedVideo.CommaSeparatedDestinations = "YouTube";

            videoLinq.UpdateVideoEntry();
            refreshYouTubeVideoItems();
            importing = false;

            enableImportWebcamButtons();
            enableContextMenus();
        }

        void uploadThread_DoWork(object sender, DoWorkEventArgs e)
        {
            youTube.UploadUserVideo(selectedVideo);
        }

        /// <summary>
        /// The limit is 60 * 15 = 900 seconds. A video of 1000 seconds shows the trim prompt. If
        /// the user accepts, the player opens, and Player_TrimEvent imports the trimmed segment.
        /// The flag makes _processThumbnail_Stopped upload that new item later. A 600-second video
        /// goes straight to authentication.
        /// </summary>
        void videoItemControl_UploadToYouTubeEvent(object sender, VideoItemEventArgs e)
        {
            selectedVideo = e.Info;

            if (selectedVideo.Video.Duration > (60 * 15))
            {
                TrimVideoMessageDialog dialog = new TrimVideoMessageDialog();
                if (dialog.ShowDialog() != true)
                {
                    return;
                }

                uploadToYouTube = true;
                CreateStartPlayer(e);
            }
            else
            {
                AuthenticateAndUploadToYouTube();
            }
        }

        /// <summary>
        /// Credentials come from GetYouTubeCredentials, which tries a stored login and then a
        /// dialog. Only a successful AuthenticateUser disables the controls and starts
        /// uploadThread. RunWorkerAsync throws InvalidOperationException if a previous upload is
        /// still running.
        /// </summary>
        private void AuthenticateAndUploadToYouTube()
        {
            if (youTube.Credentials == null || userNameYouTube == "" || passwordYouTube == "")
            {
                if (!GetYouTubeCredentials())
                {
                    MessageBox.Show("ERROR: Could not Authenticate to YouTube");
                    // After a failed or cancelled prompt, both fields are cleared so the next
                    // attempt prompts again.
                    userNameYouTube = "";
                    passwordYouTube = "";
                    return;
                }
            }

            if (youTube.AuthenticateUser(userNameYouTube, passwordYouTube) == true)
            {
                importing = true;
                disableImportWebcamButtons();
                disableContextMenus();
                uploadThread.RunWorkerAsync();
            }
            else
            {
                MessageBox.Show("ERROR: Could not Authenticate to YouTube");
            }
        }

        /// <summary>
        /// Opens a separate viewer window on the video's embed URL, and leaves the library window
        /// usable.
        /// </summary>
        void videoItemControl_PlayYouTubeVideoEvent(object sender, VideoItemEventArgs e)
        {
            YouTubeViewer viewer = new YouTubeViewer();
            viewer.VideoUrl = e.YTInfo.EmbedUrl;
            viewer.Show();
        }

        /// <summary>
        /// Authenticates with the stored fields and replaces youTubeVideos with the user's list.
        /// Any exception from GetUserVideos clears both credentials, so the next action asks for
        /// them again.
        /// </summary>
        private void getYouTubeVideosAndThumbnails()
        {
            if (userNameYouTube == "" || passwordYouTube == "")
            {
                MessageBox.Show("No valid username or password has been set. Please Try Again");
            }
            else
            {
                youTube.AuthenticateUser(userNameYouTube, passwordYouTube);
                try
                {
                    youTubeVideos = youTube.GetUserVideos();
                }
                catch
                {
                    MessageBox.Show("Invalid Login Credentials. Please Try Again");
                    userNameYouTube = "";
                    passwordYouTube = "";
                }
            }
        }

        private void clearYouTubeVideos()
        {

        }

        /// <summary>
        /// Creates one VideoItemControl for each entry in youTubeVideos and attaches the play, info
        /// and delete handlers to it.
        /// </summary>
        private void refreshYouTubeVideoItems()
        {
            foreach (YouTubeVideoInfo info in youTubeVideos)
            {
                VideoItemControl videoItemControl = new VideoItemControl();
                videoItemControl.YTVideoInfo = info;
                videoItemControl.Margin = new Thickness(5, 5, 5, 5);
                videoItemControl.PlayYouTubeVideoEvent += new PlayYouTubeVideoEventHandler(videoItemControl_PlayYouTubeVideoEvent);
                videoItemControl.ShowVideoInfoEvent += new ShowVideoInfoEventHandler(videoItemControl_ShowVideoInfoEvent);
                videoItemControl.DeleteYouTubeVideoEvent += new DeleteYouTubeVideoEventHandler(videoItemControl_DeleteYouTubeVideoEvent);
            }
        }

        /// <summary>
        /// Deletes the video first. It then makes sure credentials exist, fetches the list again
        /// and rebuilds the controls, so the deleted entry drops out.
        /// </summary>
        void videoItemControl_DeleteYouTubeVideoEvent(object sender, VideoItemEventArgs e)
        {
            youTube.DeleteVideo(e.YTInfo.YTVideoObject);

            // Get user credentials if not there
            if (youTube.Credentials == null || userNameYouTube == "" || passwordYouTube == "")
            {
                if (!GetYouTubeCredentials())
                {
                    MessageBox.Show("ERROR: Could not login to YouTube");
                    userNameYouTube = "";
                    passwordYouTube = "";
                    return;
                }
            }

            getYouTubeVideosAndThumbnails();
            refreshYouTubeVideoItems();
        }

        /// <summary>
        /// Looks up a stored Login for the YouTube destination. If one exists, its username and
        /// password fill the fields. If not, a dialog opens with its top-left corner at the centre
        /// of the window. For example, a window at Left 100 with Width 800 puts the dialog's Left
        /// at 500. Only a true result fills the fields and returns true.
        /// </summary>
        private bool GetYouTubeCredentials()
        {
            UploadDestinations destinations = videoLinq.getYouTubeDestination();
            Login login = videoLinq.getLoginForDestinations(destinations);

            if (login == null)
            {
                LoginCredentialsControl credentialsControl = new LoginCredentialsControl();
                credentialsControl.Left = this.Left + (this.Width / 2);
                credentialsControl.Top = this.Top + (this.Height / 2);

                // ShowDialog returns a nullable bool. A null result skips both branches and
                // reaches the final return false.
                if (credentialsControl.ShowDialog() == false)
                {
                    return false;
                }
                else if (credentialsControl.DialogResult == true)
                {
                    userNameYouTube = credentialsControl.UserNameTextBox.Text;
                    passwordYouTube = credentialsControl.PasswordTextBox.Password;
                    return true;
                }
            }
            else
            {
                userNameYouTube = login.Username;
                passwordYouTube = login.Password;
                return true;
            }

            return false;
        }

        private void YouTubeMenuItem_Click(object sender, RoutedEventArgs e)
        {
            refreshYouTubeVideoItems();
        }

        void videoItemControl_ShowVideoInfoEvent(object sender, VideoItemEventArgs e)
        {
        }

        /// <summary>
        /// Sets both flags. The polling loop stops, and encodeThread_RunWorkerCompleted takes the
        /// failure branch.
        /// </summary>
        void videoConverter_encodeError(object sender, EventArgs e)
        {
            bEncodeStopped = true;
            bEncodeFailed = true;
            encodeThread.CancelAsync();
        }

        /// <summary>
        /// Ends the polling loop normally, so the completion handler goes on to create the database
        /// entry.
        /// </summary>
        void videoConverter_encodeComplete(object sender, EventArgs e)
        {
            bEncodeStopped = true;
            encodeThread.CancelAsync();
        }

        /// <summary>
        /// On failure, this shows a message and turns the controls back on. On success, it saves
        /// newVideo and starts the thumbnail job, and _processThumbnail_Stopped turns the controls
        /// back on later. The handler never reads e, so EncodeVideo can call it directly with null.
        /// </summary>
        void encodeThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (bEncodeFailed)
            {
                System.Windows.Forms.MessageBox.Show("Could not import video. \nVideo codec is not installed in this computer");
                enableImportWebcamButtons();
                enableContextMenus();
                importing = false;
            }
            else
            {
                try
                {
                    videoLinq.CreateNewVideoEntry(newVideo);
                    processThumbnail = new ProcessThumbnail(targetVideoPath, thumbnailPath);
                    processThumbnail.Stopped += new EventHandler(_processThumbnail_Stopped);
                    processThumbnail.Start();
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Could not add video to database\n" + ex.Message);
                }
            }
        }

        void encodeThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs off the UI thread. It checks about once a second until bEncodeStopped becomes true
        /// or cancellation is requested. Progress is 100 * EncodePosition / videoDuration, so
        /// position 90 with duration 300 reports 30.
        /// </summary>
        void encodeThread_DoWork(object sender, DoWorkEventArgs e)
        {
            // An encode error raised before the worker started means the loop is skipped entirely.
            if (bEncodeFailed)
            {
                e.Result = 0;
            }
            else
            {
                ConvertVideo converter = (ConvertVideo)e.Argument;
                while (!bEncodeStopped)
                {
                    if (encodeThread.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    Thread.Sleep(1000);

                    // With a zero duration, the division would give infinity or NaN, and
                    // Convert.ToInt32 would throw. Falling back to 300 seconds keeps the value
                    // finite.
                    if (videoDuration == 0) videoDuration = 5 * 60; // 5 minutes in seconds
                    int progress = Convert.ToInt32((100 * (converter.EncodePosition / videoDuration)));
                    encodeThread.ReportProgress(progress);
                }

                e.Result = 0;
            }
        }

        /// <summary>
        /// Remembers the item, resets the failure flag and builds a WMV converter for the range
        /// from segmentStart to segmentEnd. The complete and error events are attached before
        /// ConvertToWMV, so an event raised as soon as conversion starts still reaches the
        /// handlers. The measured duration is then copied to the item, and the polling worker
        /// starts with the converter as its argument.
        /// </summary>
        private void EncodeVideo(VideoItem videoItem, string importVideoFilePath, string targetVideoPath, long segmentStart, long segmentEnd)
        {
            newVideo = videoItem;
            bEncodeFailed = false;
            try
            {
                ConvertVideo convertVideo = new ConvertVideo();
                convertVideo.Init();
                convertVideo.CreateWMVProfile();

                convertVideo.encodeComplete += new EventHandler(videoConverter_encodeComplete);
                convertVideo.encodeError += new EventHandler(videoConverter_encodeError);
                convertVideo.StartSegment = segmentStart;
                convertVideo.EndSegment = segmentEnd;

                convertVideo.ConvertToWMV(importVideoFilePath, targetVideoPath);
                videoDuration = convertVideo.VideoDuration;
                videoItem.Video.Duration = videoDuration;
                // Callers must set bEncodeStopped to false first. Otherwise the polling loop exits
                // at once and completion follows immediately.
                encodeThread.RunWorkerAsync(convertVideo);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Couldn't Initialize converter object\n" + ex.Message);
                System.Windows.Forms.MessageBox.Show("stack \n" + ex.StackTrace);
                bEncodeFailed = true;
                // The worker is not started on this path, so its completion handler is run here.
                encodeThread_RunWorkerCompleted(encodeThread, null);
            }
        }

        /// <summary>
        /// Reuses the existing processThumbnail. A thumbnail job must already have been created
        /// before this handler fires.
        /// </summary>
        public void importMetadataControl_ImportVideoEvent(object sender, EventArgs e)
        {
            processThumbnail.Stopped += new EventHandler(_processThumbnail_Stopped);
            processThumbnail.Start();   
        }

        /// <summary>
        /// Detaching first stops the handler from running twice when a later import attaches it
        /// again. Delegates for the same target and method compare equal, so -= removes the earlier
        /// subscription. The duration measured from the target file goes onto selectedVideo, and
        /// the grid is rebuilt. Any pending upload then runs for that item, with its flag cleared
        /// afterwards.
        /// </summary>
        private void _processThumbnail_Stopped(object sender, EventArgs e)
        {
            processThumbnail.Stopped -= new EventHandler(_processThumbnail_Stopped);
              selectedVideo.Video.Duration = processThumbnail.GetVideoDuration(targetVideoPath);
              videoLinq.UpdateVideoEntry();

              refreshVideoItems();

              if (uploadToYouTube)
              {
                  AuthenticateAndUploadToYouTube();
                  uploadToYouTube = false;
              }

              if (uploadToFacebook)
              {
                  AuthenticateAndUploadToFacebook();
                  uploadToFacebook = false;
              }

              enableImportWebcamButtons();
              enableContextMenus();
              importing = false;
        }
        

        /// <summary>
        /// The import controls stay disabled once a file is chosen and its details are saved. They
        /// are turned back on in _processThumbnail_Stopped.
        /// </summary>
        private void ImportFileButton_Click(object sender, RoutedEventArgs e)
        {
            // Marking the event handled keeps it from travelling further up the element tree.
            e.Handled = true;
            System.Windows.Forms.OpenFileDialog openFileDlg = new System.Windows.Forms.OpenFileDialog();
            openFileDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // If we choose a file, we create a DeviceProfile 
            if (openFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

                importVideoFilePath = openFileDlg.FileName;

                ImportVideoMetadataControl newImport = new ImportVideoMetadataControl();
                newImport.SourceVideoPath = importVideoFilePath;
                if (newImport.ShowDialog() == true)
                {
                    importing = true;
                    disableImportWebcamButtons();
                    disableContextMenus();
                    outputVideoName = newImport.Title;
                    targetVideoPath = newImport.TargetVideoPath;  
                    thumbnailPath = newImport.ThumbnailPath;

                    // Set before encoding so the polling loop in encodeThread_DoWork actually
                    // runs.
                    bEncodeStopped = false;
                    selectedVideo = newImport.NewVideoItem;
                    try
                    {
                        // Passes 0 for both segment bounds. The trim path passes the player's
                        // start and end instead.
                        EncodeVideo(newImport.NewVideoItem, importVideoFilePath, targetVideoPath, 0, 0);
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Error ingesting video\n" + ex.Message);
                        System.Windows.Forms.MessageBox.Show("Stack \n" + ex.StackTrace);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same steps as a file import, but the source is the player's file and the
        /// bounds are the trim start and end. It also shows progressControl, and it sets
        /// selectedVideo so a pending upload sends the trimmed item.
        /// </summary>
        private void Player_TrimEvent(object sender, TrimEventArgs e)
        {
            ImportVideoMetadataControl newImport = new ImportVideoMetadataControl();
            newImport.SourceVideoPath = e.FilePath;
            importVideoFilePath = e.FilePath;
            if (newImport.ShowDialog() == true)
            {
                importing = true;
                disableImportWebcamButtons();
                disableContextMenus();
                outputVideoName = newImport.Title;
                targetVideoPath = newImport.TargetVideoPath;  
                thumbnailPath = newImport.ThumbnailPath; 

                progressControl.Visibility = Visibility.Visible;
                bEncodeStopped = false;
                selectedVideo = newImport.NewVideoItem;
                EncodeVideo(newImport.NewVideoItem, importVideoFilePath, targetVideoPath, e.Start, e.End);
                selectedVideo = newImport.NewVideoItem;
            }
        }

        void videoItemControl_PlayVideoEvent(object sender, VideoItemEventArgs e)
        {
            CreateStartPlayer(e);
        }

        /// <summary>
        /// Attaches Player_TrimEvent so a trim starts a new import. new Uri needs an absolute
        /// VideoPath, and a relative one throws UriFormatException.
        /// </summary>
        private void CreateStartPlayer(VideoItemEventArgs e)
        {
            VideoPlayer videoPlayer = new VideoPlayer();
            videoPlayer.TrimEvent += new VideoPlayer.TrimEventHandler(Player_TrimEvent);

            // Set the source of the MediaElement
            Uri uri = new Uri(e.Info.Video.VideoPath);
            videoPlayer.openVideo(uri);

            // Show player window
            videoPlayer.Show();
        }

        /// <summary>
        /// Removes the database row and saves it before deleting any files. The refresh in between
        /// detaches the old controls and clears their image sources. File.Delete does not throw for
        /// a file that is already missing.
        /// </summary>
        void videoItemControl_DeleteLocalVideoEvent(object sender, VideoItemEventArgs e)
        {
            Videos video = e.Info.Video;
            videoLinq.DB.Videos.DeleteOnSubmit(video);
            videoLinq.DB.SubmitChanges();
            refreshVideoItems();

            // Delete video file
            System.IO.File.Delete(video.VideoPath);
            System.IO.File.Delete(video.ThumbPath);
        }

        private void LocalVideosButton_Click(object sender, RoutedEventArgs e)
        {
            refreshVideoItems();
        }

        /// <summary>
        /// Rebuilds the local grid from the database. The Count check also guards localVideoItems,
        /// which is still null on the first call. Each old control loses its five handlers and its
        /// image before it leaves the grid, so removed controls no longer raise events into this
        /// window. New controls are built from getAllLocalVideos and then added to the grid and
        /// hooked up.
        /// </summary>
        private void refreshVideoItems()
        { 
            videoLinq = VideoLinq.GetVideoLinq();

            if(localVideoItemControls.Count != 0)
            {
                for (int i=0; i < localVideoItemControls.Count; i++)
                {
                    localVideoItemControls[i].PlayVideoEvent -= new PlayVideoEventHandler(videoItemControl_PlayVideoEvent);
                    localVideoItemControls[i].ShowVideoInfoEvent -= new ShowVideoInfoEventHandler(videoItemControl_ShowVideoInfoEvent);
                    localVideoItemControls[i].UploadToYouTubeEvent -= new UploadVideoToYouTubeEventHandler(videoItemControl_UploadToYouTubeEvent);
                    localVideoItemControls[i].UploadToFacebookEvent -= new UploadVideoToFacebookEventHandler(videoItem_UploadToFacebookEvent);
                    localVideoItemControls[i].DeleteLocalVideoEvent -= new DeleteLocalVideoEventHandler(videoItemControl_DeleteLocalVideoEvent);
                    localVideoItemControls[i].imageMain.Source = null;
                    localVideoItemGrid.Children.Remove(localVideoItemControls[i]);
                }
                localVideoItemControls.Clear();
                localVideoItems.Clear();
            }

            localVideoItems = videoLinq.getAllLocalVideos();

            foreach (VideoItem item in localVideoItems)
            {
                VideoItemControl localControl = new VideoItemControl();
                localControl.LocalVideoItem = item;

                localVideoItemControls.Add(localControl);
            }

            foreach (VideoItemControl localControl in localVideoItemControls)
            {
                localVideoItemGrid.Children.Add(localControl);
                localControl.Margin = new Thickness(5, 5, 5, 5);
                localControl.PlayVideoEvent += new PlayVideoEventHandler(videoItemControl_PlayVideoEvent);
                localControl.ShowVideoInfoEvent += new ShowVideoInfoEventHandler(videoItemControl_ShowVideoInfoEvent);
                localControl.UploadToYouTubeEvent += new UploadVideoToYouTubeEventHandler(videoItemControl_UploadToYouTubeEvent);
                localControl.UploadToFacebookEvent += new UploadVideoToFacebookEventHandler(videoItem_UploadToFacebookEvent);
                localControl.DeleteLocalVideoEvent += new DeleteLocalVideoEventHandler(videoItemControl_DeleteLocalVideoEvent);
            }
        }

        /// <summary>
        /// Disables the import controls before the webcam window opens. Owner makes the capture
        /// window stay with this window. RecordingCompleteEvent continues the import.
        /// </summary>
        private void RecordButton_Click(object sender, RoutedEventArgs e)
        {
            importing = true;
            disableImportWebcamButtons();
            disableContextMenus();
            webcamCaptureWindow = new AxHostUI();
            webcamCaptureWindow.RecordingCompleteEvent +=new RecordingCompleteEventHandler(webcamCaptureWindow_RecordingCompleteEvent);
            webcamCaptureWindow.Owner = this;
            webcamCaptureWindow.Show();
        }

        /// <summary>
        /// This newVideo is a local that hides the field of the same name. If the user cancels the
        /// dialog, the controls come back on and the capture file stays where it is. Otherwise the
        /// file moves to the target path, and File.Move throws if a file already exists there. The
        /// item is then saved and given a thumbnail, and _processThumbnail_Stopped finishes the
        /// import.
        /// </summary>
        void webcamCaptureWindow_RecordingCompleteEvent(object sender, VideoItemEventArgs e)
        {
            bIsWebcamVideo = true;

            VideoItem newVideo = e.Info;
            importVideoFilePath = newVideo.Video.VideoPath;

            ImportVideoMetadataControl importWebcamMetadata = new ImportVideoMetadataControl();
            // Cancelling the dialog keeps the clip where the webcam left it.
            if (importWebcamMetadata.ShowDialog() != true)
            {
                enableImportWebcamButtons();
                enableContextMenus();
                importing = false;
                return;
            }
            
            targetVideoPath = importWebcamMetadata.TargetVideoPath;
            thumbnailPath = importWebcamMetadata.ThumbnailPath;

            // Move webcam capture file to new location
            System.IO.File.Move(importVideoFilePath, targetVideoPath);

            // Update database
            newVideo.Video.VideoPath = targetVideoPath;
            newVideo.Video.ThumbPath = thumbnailPath;
            newVideo.Video.Title = importWebcamMetadata.titleTextBox.Text;
            selectedVideo = newVideo;
            videoLinq.CreateNewVideoEntry(newVideo);

            // Create thumbnail
            processThumbnail = new ProcessThumbnail(targetVideoPath, thumbnailPath);
            processThumbnail.Stopped += new EventHandler(_processThumbnail_Stopped);
            processThumbnail.Start();   
        }

        /// <summary>
        /// Empties the cached list before asking for the user's videos again.
        /// </summary>
        void loginSucceeded()
        {
            if(facebookVideos.Count > 0) facebookVideos.Clear();
            GetFaceBookVideos();
        }

        /// <summary>
        /// Disables the import controls and requests the Graph path me/videos/uploaded for the
        /// signed-in user.
        /// </summary>
        void GetFaceBookVideos()
        {
            importing = true;
            disableImportWebcamButtons();
            disableContextMenus();

            // Request api/me/videos/uploaded
            fb.Get("me/videos/uploaded");
        }

        /// <summary>
        /// A successful login dialog replaces fb with a client built from the dialog's token, then
        /// loads that user's videos.
        /// </summary>
        private bool LoginToFacebook()
        {
            FacebookLogin login = new FacebookLogin();

            if (login.ShowDialog() == true)
            {

                    fb = new Facebook.FacebookClient(login.AuthToken);
                    loginSucceeded();
                    return true;
            }
            else
                return false;
        }


        /// <summary>
        /// The limit is 60 * 20 = 1200 seconds. At 1300 seconds, accepting the trim prompt opens
        /// the player and sets uploadToFacebook, and the upload waits until the trimmed import's
        /// thumbnail job stops. A 900-second video uploads directly.
        /// </summary>
        void videoItem_UploadToFacebookEvent(object sender, VideoItemEventArgs e)
        {
            selectedVideo = e.Info;

            if (selectedVideo.Video.Duration > (60 * 20))
            {
                TrimVideoMessageDialog dialog = new TrimVideoMessageDialog();
                if (dialog.ShowDialog() != true) return;

                uploadToFacebook = true;
                CreateStartPlayer(e);
            }
            else
            {
                AuthenticateAndUploadToFacebook();
            }
        }

        /// <summary>
        /// Shows the login only when the client has no access token, then starts the upload worker.
        /// RunWorkerAsync throws if an upload is already running.
        /// </summary>
        private void AuthenticateAndUploadToFacebook()
        {
            if (fb.AccessToken == null)
            {
                LoginToFacebook();
            }

            uploadFacebookThread.RunWorkerAsync();

        }

        void uploadFacebookThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        /// <summary>
        /// Reads the whole video file into memory as a media object named after the title with
        /// ".wmv", then posts it to me/feed along with the token and method parameters. A non-null
        /// result marks the video as uploaded, records "Facebook" as its destination, saves, and
        /// requests the video list again.
        /// </summary>
        void uploadFacebookThread_DoWork(object sender, DoWorkEventArgs e)
        {
            FacebookMediaObject video = new FacebookMediaObject
            {
                FileName = selectedVideo.Video.Title + ".wmv", ContentType = "video/wmv"
            };

            video.SetValue(File.ReadAllBytes(selectedVideo.Video.VideoPath));
            
            var parameters = new Dictionary<string, object>
            {
                { "access_token", fb.AccessToken },
                { "method", "video.upload" },
                { "source", video }
            };

            object result = fb.Post("me/feed", parameters);

            if (result != null)
            {
                selectedVideo.Video.Uploaded = true;
                videoLinq.setUploadDestination(selectedVideo.Video, "Facebook");   // this is how you figure out where its been uploaded
                videoLinq.UpdateVideoEntry();   // add to database
                GetFaceBookVideos();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Failed to upload video to facebook");
            }
        }

        private void clearFacebookVideos()
        {

        }

        private void refreshFacebookVideoItems()
        {
     
        }

        /// <summary>
        /// The viewer receives the video's embed HTML in its VideoUrl property.
        /// </summary>
        void videoItemControl_PlayFacebookVideoEvent(object sender, VideoItemEventArgs e)
        {
            FacebookViewer viewer = new FacebookViewer();
            viewer.VideoUrl = e.FBVideo.EmbedHtml;
            viewer.Show();
        }

        void videoItemControl_DeleteFacebookVideoEvent(object sender, VideoItemEventArgs e)
        {
        }

        private void MyComputerMenuItem_Click(object sender, RoutedEventArgs e)
        {
            refreshVideoItems();
        }

        private void FacebookMenuItem_Click(object sender, RoutedEventArgs e)
        {
        }

        private void RefreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
        }

        private void SearchButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void localVideoTab_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void youTubeVideoTab_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void facebookVideoTab_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        public void disableImportWebcamButtons()
        {
        }

        public void enableImportWebcamButtons()
        {
        }

        /// <summary>
        /// Only controls already in localVideoItemControls change. Controls built by a later
        /// refreshVideoItems start with their own default menu state.
        /// </summary>
        public void disableContextMenus()
        {
            foreach(VideoItemControl control in localVideoItemControls)
            {
                control.EnableMenus = false;
            }
        }

        /// <summary>
        /// _processThumbnail_Stopped calls this after refreshVideoItems, so the newly built
        /// controls get their menus turned on as well.
        /// </summary>
        public void enableContextMenus()
        {
            foreach (VideoItemControl control in localVideoItemControls)
            {
                control.EnableMenus = true;
            }
        }
    }
}
