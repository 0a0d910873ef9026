/*
 * Shows video tiles from one of three sources (the local database, a YouTube account or a Facebook
 * account) and drives importing, webcam capture, trimming, WMV encoding, thumbnailing, uploading,
 * tag search and database backup. Slow work runs on static BackgroundWorkers whose DoWork loops
 * poll flags set from the UI thread, and their completion handlers hide progress and re-enable the
 * grid. The myComputer, youtube and facebook flags record which source fills the grid, and
 * clearVideoItems reads them to detach the right handlers. An import runs EncodeVideo,
 * encodeThread, its completion handler, ProcessThumbnail, then _processThumbnail_Stopped, which
 * may start a pending upload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Threading;
using System.Windows.Threading;

using Facebook;
using System.IO;
using Path = System.IO.Path;

namespace MireNia
{
    public partial class MainWindow : Window
    {
        #region members
        /// <summary>
        /// Receives the maximize and minimize requests from the title-bar buttons; the window state
        /// change itself is left to it.
        /// </summary>
        WindowEvent winEvent;
        /// <summary>
        /// These title-bar parts are looked up in the window template by WindowSetup, so they stay
        /// null until the Loaded event has run.
        /// </summary>
        private Button _close;
        private Button _minimize;
        private Button _maximize;
        private Rectangle dragTarget;
        private System.Windows.Shapes.Path maximizeBox2;
        private System.Windows.Shapes.Path maximizeBox1;
        private Canvas maximizeCanvas;

        /// <summary>
        /// The workers are static, so every MainWindow built shares them, and each constructor call
        /// adds its own handlers to the same four workers.
        /// </summary>
        private static BackgroundWorker encodeThread = new BackgroundWorker();
        private static BackgroundWorker uploadThread = new BackgroundWorker();
        private static BackgroundWorker getYouTubeVideosThread = new BackgroundWorker();
        private static BackgroundWorker uploadFacebookThread = new BackgroundWorker();

        /// <summary>
        /// Reassigned from VideoLinq.GetVideoLinq() on every refreshLocalVideoItems call;
        /// SearchTextBox_TextChanged does nothing while it is still null.
        /// </summary>
        private VideoLinq videoLinq;

        /// <summary>
        /// Source file of the current job: the chosen file for an import, the player's file for a
        /// trim, or the raw clip for a webcam recording.
        /// </summary>
        private string importVideoFilePath;

        /// <summary>
        /// Length reported by the converter in EncodeVideo; encodeThread_DoWork divides the encode
        /// position by it to get a percentage.
        /// </summary>
        private double videoDuration;

        /// <summary>
        /// Created per import or recording, and also started by
        /// importMetadataControl_ImportVideoEvent, which uses whichever instance was assigned last.
        /// </summary>
        private ProcessThumbnail processThumbnail;

        private System.Timers.Timer timer;


        private AxHostUI webcamCaptureWindow;

        /// <summary>
        /// Replaced by the list from youTube.GetUserVideos() on a successful fetch; the search
        /// methods also scan it for tag matches.
        /// </summary>
        private ObservableCollection<YouTubeVideoInfo> youTubeVideos;
        private ObservableCollection<VideoItem> localVideoItems;
        private ObservableCollection<VideoItem> facebookVideoItems;
        
        /// <summary>
        /// Holds the controls for the local tiles now on the grid; enableContextMenus and
        /// disableContextMenus walk only this collection, and it is emptied whenever the local grid
        /// is cleared.
        /// </summary>
        private ObservableCollection<VideoItemControl> localVideoItemControls = new ObservableCollection<VideoItemControl>();

        private YouTube youTube;
        /// <summary>
        /// The video that the next upload, thumbnail completion or database update acts on. Import,
        /// trim, recording and both upload events reassign it, so it always points to the most
        /// recent of those actions.
        /// </summary>
        private VideoItem selectedVideo;
        /// <summary>
        /// The item passed to EncodeVideo; encodeThread_RunWorkerCompleted writes it to the
        /// database, or deletes its partial file when the encode was cancelled.
        /// </summary>
        private VideoItem newVideo;
        
        private string outputVideoName;

        /// <summary>
        /// Output path of the encoded or moved video, read again by the thumbnail step and by
        /// _processThumbnail_Stopped to measure the final duration.
        /// </summary>
        private string targetVideoPath;

        private string thumbnailPath;

        //logging
        System.IO.StreamWriter log;

        /// <summary>
        /// true - flag used to stop encoding
        /// </summary>
        private bool bEncodeStopped = true;

        /// <summary>
        /// flag used to cancel encoding if error occurs
        /// </summary>
        private bool bEncodeCancelled = false;

        
        /// <summary>
        /// true - flag used to record if current video to encode is from the webcam window
        /// </summary>
        private bool bIsWebcamVideo = false;

        /// <summary>
        /// Number of columns in the videoitemgrid
        /// </summary>
        private int numOfColumns = 0; 

        /// <summary>
        /// Set when an upload first needed a trim; _processThumbnail_Stopped starts the upload once
        /// the trimmed copy is saved and then clears the flag.
        /// </summary>
        private bool uploadToYouTube = false;
        private bool uploadToFacebook = false;

        /// <summary>
        /// Client for listing and deleting Facebook videos; LoginToFacebook replaces it with one
        /// built from the login token, and AuthenticateAndUploadToFacebook treats a null
        /// AccessToken as not logged in.
        /// </summary>
        Facebook.FacebookClient fb;

        /// <summary>
        /// bool var to check if program is actively upload, import or trimming video. Used to ensure the database isn't restored
        /// while any operations that use the database are going on
        /// </summary>
        private bool isSearching = false;

        /// <summary>
        /// used to update local video items if the trim, cancel or upload buttons are 
        /// clicked. This is to distinquish whether the request for local video items
        /// is for all tagged videos or not
        /// </summary>
        private bool myComputer = true;
        /// <summary>
        /// Exactly one of myComputer, youtube and facebook is set true by each grid refresh, naming
        /// the source whose handlers are attached to the tiles.
        /// </summary>
        private bool youtube = false;
        private bool facebook = false;

        /// <summary>
        /// Created lazily on the first text change; it delays the search so typing does not query
        /// the database on every keystroke.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer searchTimer;

        /// <summary>
        /// Set by the progress window's cancel and read by encodeThread_RunWorkerCompleted to
        /// delete the partial output instead of saving a database entry.
        /// </summary>
        private bool cancelImport = false;

        /// <summary>
        /// True only after AuthenticateUser succeeds and the fetch worker has started; when it is
        /// false at fetch completion, the grid falls back to local videos.
        /// </summary>
        private bool authenticate = false;
        /// <summary>
        /// Set when the upload worker stops on cancellation; uploadThread_RunWorkerCompleted then
        /// skips marking the video as uploaded and resets it.
        /// </summary>
        private bool ytUploadCanceled = false;

        /// <summary>
        /// store login credentials for YouTube
        /// </summary>
        private string userNameYouTube = "";
        /// <summary>
        /// An empty string means no YouTube credentials are known, so GetYouTubeCredentials looks
        /// in the database or asks the user; failed logins reset both fields to empty.
        /// </summary>
        private string passwordYouTube = "";

        /// <summary>
        /// flag used to check if encode operation failed
        /// </summary>
        private bool bEncodeFailed = false;

        /// <summary>
        /// Points at the progress bar of whichever job is running: the main progress window
        /// normally, or the trim player's own bar during a trim, so both progress handlers write to
        /// the right place.
        /// </summary>
        ProgressControl varProgressControl;

        PlayerWindow trimWindow;


        /// <summary>
        /// indicates if an ingestion/editing operation is active
        /// </summary>
        private bool importing = false;

        private bool loggedIn = false;

        /// <summary>
        /// A separate client built for each Facebook upload, so the progress window's cancel can
        /// call CancelAsync on the post in flight.
        /// </summary>
        private FacebookClient fbUpload;

        private ZensavanFacebook myFacebook;
        
        /// <summary>
        /// Filled by GetFaceBookVideos and read by refreshFacebookVideoItems; the Refresh menu
        /// rebuilds the Facebook grid from it without fetching again.
        /// </summary>
        private List<FacebookVideo> facebookVideos = new List<FacebookVideo>();

        /// <summary>
        /// Stays true from the start of a Facebook upload until its post completes, so
        /// loginSucceeded does not fetch the list while an upload is pending.
        /// </summary>
        private bool isUploading = false;
        private bool fbUploadCanceled = false;
        private bool fbUploadSucceeded = false;

        Uri loggingInUri;
        #endregion

        #region Window events
        /// <summary>
        /// Setup window and window controls, wire up all events
        /// </summary>
        private void WindowSetup()
        {
            // The template parts exist only once the template has been applied, which is why this
            // runs from the Loaded handler rather than the constructor.
            winEvent = new WindowEvent();
            _close = (Button)Template.FindName("PART_Close", this);
            _minimize = (Button)Template.FindName("PART_Minimize", this);
            _maximize = (Button)Template.FindName("PART_Maximize", this);
            maximizeBox1 = (System.Windows.Shapes.Path)Template.FindName("maximizeBox1", this);
            maximizeBox2 = (System.Windows.Shapes.Path)Template.FindName("maximizeBox2", this);
            maximizeCanvas = (Canvas)Template.FindName("maximizeCanvas", this);
            dragTarget = (Rectangle)Template.FindName("dragTarget",this);
            
            // dragTarget and the Logo image are used without a null check, so the template must
            // define both names.
            dragTarget.MouseLeftButtonDown += new MouseButtonEventHandler(dragTarget_MouseLeftButtonDown);

            // A missing close, minimize or maximize button is tolerated; its click is simply not
            // wired.
            if (null != _close)
            {
                _close.Click += new RoutedEventHandler(_close_Click);
            }
            if (null != _minimize)
            {
                _minimize.Click += new RoutedEventHandler(_minimize_Click);
            }
            if (null != _maximize)
            {
                _maximize.Click += new RoutedEventHandler(_maximize_Click);
            }

            System.Windows.Controls.Image img = (System.Windows.Controls.Image)Template.FindName("Logo", this);
            // The logo is loaded from logo.png beside the executable rather than from an
            // application resource.
            string appPath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            string logoPath = Path.Combine(appPath, "logo.png");
            BitmapImage image = new BitmapImage(new Uri(logoPath, UriKind.RelativeOrAbsolute));
            img.Source = image;

           
            // The progress window's Cancel button reports the ProcessType string set by the job
            // that showed it, and progressWindow_CancelEvent picks the worker to stop from that
            // string.
            progressWindow.CancelEvent += new CancelEventHandler(progressWindow_CancelEvent);
        }

        private void _maximize_Click(object sender, RoutedEventArgs e)
        {
            // The second box of the maximize icon is shown or hidden on each click so the icon
            // follows the window state; both branches set the same canvas size.
            if (maximizeBox2.Visibility == Visibility.Hidden)
            {
                maximizeBox2.Visibility = Visibility.Visible;
                maximizeCanvas.Width = 12;
                maximizeCanvas.Height = 10;

            }
            else
            {
                maximizeBox2.Visibility = Visibility.Hidden;
                maximizeCanvas.Width = 12;
                maximizeCanvas.Height = 10;
            }
            winEvent.Maximize(this);
            
        }
        private void _minimize_Click(object sender, RoutedEventArgs e)
        {
            winEvent.Minimize(this);
        }
        private void dragTarget_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            
            // A single click starts a window drag; a double click goes through maximize_Click and
            // toggles maximize the same way as the title-bar button.
            if (e.ClickCount == 1)
            {
                Application.Current.MainWindow.DragMove();
            }
            else if (e.ClickCount > 1)
            { 
                 this.maximize_Click(null, null);
            }
            
        }  
        private void maximize_Click(object sender, RoutedEventArgs e)
        {
            _maximize_Click(sender, e);
        }

        private void minimize_Click(object sender, RoutedEventArgs e)
        {
            winEvent.Minimize(this);
        }

      
       
        private void _close_Click(object sender, RoutedEventArgs e)
        {
            this.Close(); 

        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Template parts must be found before anything else touches them, so WindowSetup runs
            // first.
            WindowSetup();

            //check that database exists
            string myDocumentsDBPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // The database is expected at this fixed .sdf path under the roaming application data
            // folder; the backup and restore methods use the same relative path.
            myDocumentsDBPath = Path.Combine(myDocumentsDBPath, "Dorbelor\\DorbelorDesktop.sdf");

            // The app cannot go on without the database file, so the user is asked to restore it
            // until the file exists at the AppData path. Cancelling the dialog, or a failed
            // restore, closes the app.
            while(!File.Exists(myDocumentsDBPath))
            {
                MessageBox.Show("Please locate the database file DorbelorDesktop.sdf");
                if (!RestoreDatabase())
                {
                    MessageBox.Show("Failed to restore database");
                    this.Close();
                    return;
                }
            }

            // The local view is selected before the first refresh, and the refresh also creates
            // videoLinq, which is used for the splash check below.
            myComputerButton.IsChecked = true;
            refreshLocalVideoItems();
            
            // Set here so the progress handlers have a target before any job is started.
            varProgressControl = progressWindow.progressControl;

            // The welcome screen is shown unless the database records that the user asked never to
            // see it.
            if (!videoLinq.isNeverShowSplash())
            {
                welcomeScreen.Visibility = Visibility.Visible;
            }
            else
            {
                welcomeScreen.Visibility = Visibility.Hidden;
            }
                     
            

        }
        #endregion

        #region Constructor 
        /// <summary>
        /// initialize stuff
        /// </summary>
        public MainWindow()
        {
            // Loaded is subscribed before InitializeComponent so the handler is in place before
            // the window can load.
            this.Loaded += new RoutedEventHandler(MainWindow_Loaded);
            InitializeComponent();
            //begin background workers
            encodeThread.DoWork += new DoWorkEventHandler(encodeThread_DoWork);
            encodeThread.ProgressChanged += new ProgressChangedEventHandler(encodeThread_ProgressChanged);
            encodeThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(encodeThread_RunWorkerCompleted);

            uploadThread.DoWork += new DoWorkEventHandler(uploadThread_DoWork);
            uploadThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(uploadThread_RunWorkerCompleted);
            uploadThread.ProgressChanged += new ProgressChangedEventHandler(uploadThread_ProgressChanged);
            uploadThread.WorkerReportsProgress = true;
            uploadThread.WorkerSupportsCancellation = true;

            uploadFacebookThread.DoWork += new DoWorkEventHandler(uploadFacebookThread_DoWork);
            uploadFacebookThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(uploadFacebookThread_RunWorkerCompleted);
            uploadFacebookThread.WorkerReportsProgress = true;
            uploadFacebookThread.WorkerSupportsCancellation = true;

            getYouTubeVideosThread.DoWork += new DoWorkEventHandler(getYouTubeVideosThread_DoWork);
            getYouTubeVideosThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(getYouTubeVideosThread_RunWorkerCompleted);
            getYouTubeVideosThread.WorkerReportsProgress = true;
            getYouTubeVideosThread.WorkerSupportsCancellation = true;
            timer = new System.Timers.Timer();

            encodeThread.WorkerReportsProgress = true;
            encodeThread.WorkerSupportsCancellation = true;

            //end background workers

            youTubeVideos = new ObservableCollection<YouTubeVideoInfo>();
           
            // Both upload completion and upload error cancel the upload worker, which is how its
            // polling loop in uploadThread_DoWork is ended.
            youTube = new YouTube();
            youTube.uploadComplete += new EventHandler(youTube_uploadComplete);
            youTube.uploadError += new EventHandler(youTube_uploadError);

            // A placeholder item, so selectedVideo is not null before the user picks, imports or
            // records a video.
            selectedVideo = new VideoItem();

            fb = new Facebook.FacebookClient();


            myComputer = true;
            youtube = false;
            facebook = false;
        }
        #endregion

        #region YouTube
        private void getYouTubeVideosThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            getYouTubeVideosThread.CancelAsync();
            // Rebuilds the YouTube grid from youTubeVideos, which holds the new list after a
            // successful fetch or the previous list when the fetch threw.
            refreshYouTubeVideoItems();
            
            varProgressControl = progressWindow.progressControl; 
            varProgressControl.Visibility = Visibility.Hidden;
            varProgressControl.IsIndeterminate = false;
            VideoItemGrid.IsEnabled = true;
            importing = false;
            enableContextMenus();
            enableImportWebcamButtons();

            // authenticate is false when the fetch failed or credentials were cleared, so the
            // local view is shown instead of an empty YouTube grid.
            if (!authenticate)
                LocalVideos();
        }

        private void uploadThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            
            // The upload progress is written to the bar that varProgressControl points at, which
            // AuthenticateAndUploadToYouTube set to the main progress window.
            varProgressControl.Value = e.ProgressPercentage;                
            
        }

        private void getYouTubeVideosThread_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread, so the fetch does not block the window.
            getYouTubeVideosAndThumbnails();
        }

        private void youTube_uploadError(object sender, EventArgs e)
        {
            uploadThread.CancelAsync();
        }

        private void youTube_uploadComplete(object sender, EventArgs e)
        {
            uploadThread.CancelAsync();
        }

        private void uploadThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            varProgressControl.Visibility = Visibility.Hidden;
            progressWindow.Visibility = Visibility.Hidden ;
            VideoItemGrid.IsEnabled = true;
            varProgressControl.IsIndeterminate = false;
                      
            // Only a finished upload marks the video as uploaded, records YouTube as its
            // destination text and saves the change to the database.
            if (!ytUploadCanceled)
            {
                

                UploadDestinations upDestination = videoLinq.getYouTubeDestination();
                UploadDestinationAndVideo upDestinationVideo = new UploadDestinationAndVideo();
                upDestinationVideo.UploadDestinations = upDestination;
                upDestinationVideo.Videos = selectedVideo.Video;
                selectedVideo.Video.Uploaded = true;
                selectedVideo.CommaSeparatedDestinations = "YouTube";
                videoLinq.UpdateVideoEntry();
            }

            importing = false;

            enableImportWebcamButtons();
            enableContextMenus();

            // After any upload attempt the YouTube view is selected and its list fetched again, so
            // a newly uploaded video appears.
            myComputerButton.IsChecked = false;
            facebookButton.IsChecked = false;
            youTubeButton.IsChecked = true;

            getYouTubeVideos();

            // Reset last, after the fetch has been started, so the next upload begins uncancelled.
            ytUploadCanceled = false;
        }

        private void uploadThread_DoWork(object sender, DoWorkEventArgs e)
        {
            // Starts the upload, then polls once per second until youTube reports UploadDone. The
            // loop also ends when cancellation is pending, which the upload events and the
            // progress window's cancel can request; that case sets ytUploadCanceled.
            youTube.UploadUserVideo(selectedVideo);

            BackgroundWorker worker = sender as BackgroundWorker;
            while (!youTube.UploadDone)
            {
                if (worker.CancellationPending == true)
                {
                    e.Cancel = true;
                    ytUploadCanceled = true;
                    break;
                }
                else
                {
                    // youTube.Progress is cast to int for ReportProgress, which forwards it to
                    // uploadThread_ProgressChanged on the UI thread.
                    worker.ReportProgress((int)youTube.Progress);
                }
                System.Threading.Thread.Sleep(1000);
            }
            
        }

        
        private void videoItemControl_UploadToYouTubeEvent(object sender, VideoItemEventArgs e)
        {
            selectedVideo = e.Info;
            // A video longer than 900 is first offered for trimming, for example 1000 takes the
            // trim path and 600 uploads at once. If the user agrees, uploadToYouTube is set and
            // the player opens, and the upload runs only after the trimmed copy has been encoded
            // and thumbnailed.
            if (selectedVideo.Video.Duration > 900 && selectedVideo.Video.Duration !=null)
            {
                TrimVideoMessageDialog trim = new TrimVideoMessageDialog();
                if (!(bool)trim.ShowDialog())
                    return;

                uploadToYouTube = true;
                CreateStartPlayer(e);
                
            }
            else
            {
                 AuthenticateAndUploadToYouTube();
            }
        }

        private void AuthenticateAndUploadToYouTube()
        {
            // The main progress window is shown with ProcessType "youtube" so its cancel button
            // reaches the YouTube branch of progressWindow_CancelEvent.
            varProgressControl = progressWindow.progressControl;
            progressWindow.Visibility = Visibility.Visible;
            varProgressControl.Visibility = Visibility.Visible;
            varProgressControl.IsIndeterminate = false;
            progressWindow.statusTextBlock.Text = "Uploading " + selectedVideo.Video.Title + " to YouTube";
            progressWindow.ProcessType = "youtube";
            VideoItemGrid.IsEnabled = false;

            // Credentials are looked up only when some part is missing; if none can be found, both
            // fields are cleared and the local view is shown.
            if (youTube.Credentials == null || userNameYouTube == "" || passwordYouTube == "")
            {
                if (!GetYouTubeCredentials())
                {
                    System.Windows.MessageBox.Show("ERROR: Could not Authenticate to YouTube");
                    progressWindow.progressControl.Visibility = Visibility.Hidden;
                    progressWindow.progressControl.IsIndeterminate = false;
                    userNameYouTube = "";
                    passwordYouTube = "";

                    LocalVideos();

                    return;
                }
            }

            // The upload starts only when the stored credentials authenticate; importing is set
            // and the context menus disabled until the upload's completion handler restores them.
            if (youTube.AuthenticateUser(userNameYouTube, passwordYouTube))
            {
                importing = true;
                disableImportWebcamButtons();
                disableContextMenus();
                uploadThread.RunWorkerAsync();
            }
            else
            {
                System.Windows.MessageBox.Show("ERROR: Could not Authenticate to YouTube");
                progressWindow.progressControl.Visibility = Visibility.Hidden;
                progressWindow.progressControl.IsIndeterminate = false;
                
                LocalVideos();
            }
        }

        private void videoItemControl_PlayYouTubeVideoEvent(object sender, VideoItemEventArgs e)
        {
            // The viewer plays the video from its embed URL in a separate, non-modal window.
            YouTubeViewer tp = new YouTubeViewer();
            tp.VideoUrl = e.YTInfo.EmbedUrl;             
            
            tp.Show();            
        }

        /// <summary>
        /// Runs on the fetch worker. On any exception the cached credentials and the stored
        /// database login are removed, and authenticate is cleared so the completion handler shows
        /// local videos.
        /// </summary>
        void getYouTubeVideosAndThumbnails()
        {
            try
            {
                youTubeVideos = youTube.GetUserVideos();
            }
            catch
            {
                MessageBox.Show("Invalid Login Credentials. Please Try Again");
             

                userNameYouTube = "";
                passwordYouTube = "";

                //delete login credentials in database if invalid login
                UploadDestinations upDestin = videoLinq.getYouTubeDestination();
                if (upDestin != null)
                    videoLinq.deleteLogin(upDestin);

                authenticate = false;
            }
        }
        void clearYouTubeVideos()
        {
            // Each tile's YouTube handlers are detached before the grid is emptied, so removed
            // tiles no longer call back into this window.
            int totalCol = VideoItemGrid.Children.Count;

            for (int i = 0; i < totalCol; i ++ )
            {
                ((VideoItemControl)VideoItemGrid.Children[i]).PlayVideoEvent -= new PlayVideoEventHandler(videoItemControl_PlayYouTubeVideoEvent);
                ((VideoItemControl)VideoItemGrid.Children[i]).ShowVideoInfoEvent -= new ShowVideoInfoEventHandler(videoItemControl_ShowVideoInfoEvent);
                ((VideoItemControl)VideoItemGrid.Children[i]).DeleteYouTubeVideoEvent -= new DeleteYouTubeVideoEventHandler(videoItemControl_DeleteYouTubeVideoEvent);
            }

            VideoItemGrid.Children.Clear();
        }
        void refreshYouTubeVideoItems()
        {
            // The old tiles are cleared while the flags still name the previous source, which is
            // why the flags are switched only at the end.
            clearVideoItems();
            
            VideoItemControl itemControl;
            foreach (YouTubeVideoInfo info in youTubeVideos)
            {
                itemControl = new VideoItemControl();
                itemControl.YTVideoInfo = info;
                VideoItemGrid.Children.Add(itemControl);
                itemControl.Margin = new Thickness(5, 5, 5, 5);

                itemControl.PlayYouTubeVideoEvent += new PlayYouTubeVideoEventHandler(videoItemControl_PlayYouTubeVideoEvent);
                itemControl.ShowVideoInfoEvent += new ShowVideoInfoEventHandler(videoItemControl_ShowVideoInfoEvent);
                itemControl.DeleteYouTubeVideoEvent += new DeleteYouTubeVideoEventHandler(videoItemControl_DeleteYouTubeVideoEvent);
            }

            myComputer = false;
            facebook = false;
            youtube = true;
        }

        private void clearVideoItems()
        {
            // The clearing routine is chosen by the flag of the source now on the grid; an empty
            // grid is left alone.
            if (VideoItemGrid.Children.Count > 0)
            {
                if (youtube)
                    clearYouTubeVideos();

                if (facebook)
                    clearFacebookVideos();

                if (myComputer)
                    clearLocalVideos();
            }
        }

        private void videoItemControl_DeleteYouTubeVideoEvent(object sender, VideoItemEventArgs e)
        {
            // The confirmation dialog is centred on this window; closing it with false cancels the
            // delete.
            DeleteConfirmationWindow deleteConfirm = new DeleteConfirmationWindow();
            deleteConfirm.Left = this.Left + this.Width / 2 - deleteConfirm.Width / 2;
            deleteConfirm.Top = this.Top + this.Height / 2 - deleteConfirm.Height / 2;
            if (deleteConfirm.ShowDialog() == false)
                return;

            // The video is deleted on YouTube before credentials are checked; the list is then
            // fetched again on the worker and the matching database row is removed by title.
            youTube.DeleteVideo(e.YTInfo.YTVideoObject);
            if (youTube.Credentials == null || userNameYouTube == "" || passwordYouTube == "")
            {
                if (!GetYouTubeCredentials())
                {
                    System.Windows.MessageBox.Show("ERROR: Could not login to YouTube");
                    userNameYouTube = "";
                    passwordYouTube = "";

                    authenticate = false;

                    return;
                }
            }
            GetYouTubeCredentials();
            getYouTubeVideosThread.RunWorkerAsync();

            //delete record from db as well
            videoLinq.removeDeletedYouTubeVideo(e.YTInfo.Title);

        }

        private bool GetYouTubeCredentials()
        {
            // Credentials come from three places in order: the cached fields, the login stored in
            // the database for the YouTube destination, then a login dialog. Cached values are
            // returned without being checked against YouTube.
            if (userNameYouTube != "" && userNameYouTube != null  && passwordYouTube != "" && passwordYouTube != null)
                return true;

            try
            {
                UploadDestinations upDestination = videoLinq.getYouTubeDestination();
                Login loginObj = videoLinq.getLoginForDestinations(upDestination);

                if(loginObj == null)
                {
                    LoginCredentialsControl loginCredentials = new LoginCredentialsControl();
                    loginCredentials.Left = this.Left + this.Width / 2 - loginCredentials.Width / 2;
                    loginCredentials.Top = this.Top + this.Height / 2 - loginCredentials.Height / 2;

                    // Cancelling the dialog also unchecks the YouTube toggle and clears the
                    // youtube flag.
                    if (loginCredentials.ShowDialog() == false)
                    {
                        youTubeButton.IsChecked = false;
                        youtube = false;
                        return false;
                    }

                    if (loginCredentials.DialogResult == true)
                    {
                        userNameYouTube = loginCredentials.UserNameTextBox.Text;
                        passwordYouTube = loginCredentials.PasswordTextBox.Password;
                        return true;
                    }
                    else
                       
                        return false;
                }
                else
                {
                    userNameYouTube = loginObj.Username;
                    passwordYouTube = loginObj.Password;
                    return true;
                }
                
            }
            catch(Exception ex)
            {
                // Any exception while reading the stored login or showing the dialog is reported
                // and counts as no credentials.
                MessageBox.Show("couldn't login to youtube Error: \n" + ex.Message);
                return false;
            }
        }

        private void YouTubeMenuItem_Click(object sender, RoutedEventArgs e)
        {
            GetYouTubeCredentials();
        }

        private void youTubeVideosButton_Click(object sender, RoutedEventArgs e)
        {
            getYouTubeVideos();    
        }

        private void getYouTubeVideos()
        {
            // Reset first so a fetch that never starts leaves the flag false.
            authenticate = false;

            if (GetYouTubeCredentials())
            {
                varProgressControl = progressWindow.progressControl;
                progressWindow.Visibility = Visibility.Visible;
                varProgressControl.Visibility = Visibility.Visible;
                varProgressControl.IsIndeterminate = true;
                progressWindow.statusTextBlock.Text = "Fetching videos from YouTube";

                VideoItemGrid.IsEnabled = false;

                try
                {
                    // The fetch starts only after authentication succeeds; authenticate is set
                    // after RunWorkerAsync, which is still before the completion handler can run,
                    // since that handler is posted to this same thread.
                    if (youTube.AuthenticateUser(userNameYouTube, passwordYouTube))
                    {
                        getYouTubeVideosThread.RunWorkerAsync();
                        authenticate = true;
                    }
                    else
                    {
                        // Rejected credentials are dropped from memory and from the database, so
                        // the next attempt asks the user again.
                        authenticate = false;
                        userNameYouTube = "";
                        passwordYouTube = "";

                        UploadDestinations upDestination = videoLinq.getYouTubeDestination();
                        if(upDestination != null)
                            videoLinq.deleteLogin(upDestination);
                    }
                }
                catch (Exception ex)
                {
                    // An exception while authenticating gets the same clean-up as a rejection,
                    // plus a message and a switch back to local videos.
                    varProgressControl.Visibility = Visibility.Hidden;
                    userNameYouTube = "";
                    passwordYouTube = "";

                    UploadDestinations upDestination = videoLinq.getYouTubeDestination();
                    if (upDestination != null)
                        videoLinq.deleteLogin(upDestination);

                    authenticate = false;

                    System.Windows.MessageBox.Show("Error loging into YouTube\n" + ex.Message);

                    LocalVideos();


                }
                finally
                {
                    // The finally block selects the YouTube toggle whatever the outcome.
                    youTubeButton.IsChecked = true;
                    myComputerButton.IsChecked = false;
                    facebookButton.IsChecked = false;
                }
            }
            else
            {

                // Without credentials the grid is rebuilt from the local database.
                authenticate = false;
                refreshLocalVideoItems();
            }
        }

        #endregion

        #region general events

        /// <summary>
        /// cancel operation that may be running in the progress control at the time
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="processType"></param>
        private void progressWindow_CancelEvent(object sender, string processType)
        {
                       
            // processType is the ProcessType string of the progress window, or the trim player's
            // own cancel, which also routes here.
            switch (processType)
            {
                case "import":                    
                    // For import and trim, cancelImport makes the completion handler delete the
                    // partial file, and bEncodeCancelled makes the encode loop call StopConversion
                    // on its next pass.
                    encodeThread.CancelAsync();
                    this.cancelImport = true;
                    this.bEncodeCancelled = true;

                    enableContextMenus();
                   
                    break;
                case "trim":                    
                    encodeThread.CancelAsync();
                    this.cancelImport = true;
                    this.bEncodeCancelled = true;

                    enableContextMenus();
                   
                    break;
                case "facebook":
                    // fbUpload is the client of the post in flight; the flag records that the user
                    // cancelled it.
                    fbUpload.CancelAsync();
                    fbUploadCanceled = true;

                    enableContextMenus();
                    break;

                case "youtube":
                    // Both YouTube workers and the upload itself are cancelled, and
                    // ytUploadCanceled keeps the completion handler from marking the video
                    // uploaded.
                    uploadThread.CancelAsync();
                    getYouTubeVideosThread.CancelAsync();                    
                    youTube.CancelUpload();

                    ytUploadCanceled = true;

                    enableContextMenus();
                    break;
            }
            
            
        }

        private void videoItemControl_ShowVideoInfoEvent(object sender, VideoItemEventArgs e)
        {
        }
       
        private void videoConverter_encodeError(object sender, EventArgs e)
        {
            // Ends the encode loop through bEncodeStopped and marks the run failed so the
            // completion handler reports the missing codec instead of saving.
            bEncodeStopped = true;
            bEncodeFailed = true;
            encodeThread.CancelAsync();
        }

        private void videoConverter_encodeComplete(object sender, EventArgs e)
        {
            // The converter's completion also ends the loop; the completion handler then decides
            // what to do from the cancel and failure flags.
            bEncodeStopped = true;
            encodeThread.CancelAsync();
            
        }

        private void encodeThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This is also called directly from EncodeVideo with null arguments when the converter
            // cannot be set up; the method does not read e, so that call is allowed.
            varProgressControl.Visibility = Visibility.Hidden;
            VideoItemGrid.IsEnabled = true;
            // When the encode failed, no database entry or thumbnail is made, and only the import
            // and record buttons and the menus are turned back on.
            if (bEncodeFailed)
            {
                // A failed encode makes no database entry and no thumbnail; only the import and
                // record buttons and the context menus are turned back on.
                System.Windows.Forms.MessageBox.Show("Could not import video. \nVideo codec is not installed in this computer");
                ImportFileButton.IsEnabled = true;
                RecordButton.IsEnabled = true;                
                enableContextMenus();
            }
            
            else
            {

                try
                {
                    if (!cancelImport)
                    {
                        // A finished encode is saved to the database and then thumbnailed;
                        // _processThumbnail_Stopped completes the import when the thumbnail step
                        // stops.
                        videoLinq.CreateNewVideoEntry(newVideo);

                        processThumbnail = new ProcessThumbnail(targetVideoPath, thumbnailPath);
                        processThumbnail.Stopped += new EventHandler(_processThumbnail_Stopped);
                        processThumbnail.Start();


                    }
                    else  //was cancelled
                    {
                        if (File.Exists(newVideo.Video.VideoPath))
                        {
                            string cancelledPath = newVideo.Video.VideoPath;
                            // The delete is retried up to 100 times, one second apart, because the
                            // cancelled output file can still be held open for a while after the
                            // conversion stops. Setting status to 101 ends the loop on the first
                            // success. It runs on a pool thread so the window does not freeze.
                            System.Threading.ThreadPool.QueueUserWorkItem(delegate
                            {
                                // status counts failed attempts, for example the 100th failure
                                // brings it to 100 and ends the loop, so the delete gives up after
                                // about 100 seconds.
                                int status = 0;
                                while (status < 100)
                                {
                                    try
                                    {
                                        File.Delete(cancelledPath);
                                        status = 101;
                                        break;
                                    }
                                    catch
                                    {
                                        status++;
                                        System.Threading.Thread.Sleep(1000);
                                    }
                                }
                            });
                        }
                        // Cleared so the next encode starts uncancelled.
                        cancelImport = false;
                    }
                }
                catch (Exception ex)
                {
                    // A database or thumbnail error is reported, but the progress target is still
                    // reset below.
                    System.Windows.Forms.MessageBox.Show("Could not add video to database\n" + ex.Message);
                }
                // Points progress back at the main progress window after a trim, which had
                // redirected it to the player's own bar.
                varProgressControl = progressWindow.progressControl;
            }
            
            
        }

        private void encodeThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            varProgressControl.Value = e.ProgressPercentage;
        }

        private void encodeThread_DoWork(object sender, DoWorkEventArgs e)
        {
            // When EncodeVideo already flagged a failure, the worker returns at once.
            if (bEncodeFailed)
            {
                e.Result = 0;
                return;
            }
                
            ConvertVideo converter = (ConvertVideo)e.Argument;
            // Polls once per second until bEncodeStopped is set by the converter's complete or
            // error events, or until cancellation is pending.
            while (!bEncodeStopped)
            {
                // A user cancel is passed to the converter once; the flag is cleared so
                // StopConversion is not called again on later passes.
                if(bEncodeCancelled)
                {
                    converter.StopConversion();
                    bEncodeCancelled = false;
                }

                if (encodeThread.CancellationPending == true)
                {
                    e.Cancel = true;
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(1000);

                    // A zero duration is replaced by 300 to avoid dividing by zero in the
                    // percentage below.
                    if (videoDuration == 0)
                        videoDuration = 5 * 60;

                    // The percentage is the encode position over the duration, for example
                    // position 90 with duration 360 gives 25.
                    int status = System.Convert.ToInt32(100 * (converter.EncodePosition / videoDuration));
                                           
                    encodeThread.ReportProgress(status);
                }

            }
            
            e.Result = 0;
        }
        /// <summary>
        /// Encodes the video to wmv and saves the video.
        /// </summary>
        /// <param name="videoItem"></param>
        /// <param name="importVideoFilePath"></param>
        /// <param name="targetVideoPath"></param>
        /// <param name="segmentStart"></param>
        /// <param name="segmentEnd"></param>
        
        private void EncodeVideo(VideoItem videoItem, string importVideoFilePath, string targetVideoPath, long segmentStart, long segmentEnd)
        {
            // newVideo is what the completion handler saves, so it must be set before the worker
            // can finish.
            newVideo = videoItem;

            // These are reset on each encode because encodeThread_DoWork and RunWorkerCompleted
            // read them to decide whether the run failed or was cancelled; the player's Cancel
            // raises the "trim" cancel even when nothing is encoding.
            bEncodeFailed = false;
            cancelImport = false;
            bEncodeCancelled = false;
            try
            {
                // The converter is set up in order: Init, the WMV profile, the event handlers, the
                // segment bounds, then ConvertToWMV. Bounds of 0 and 0 come from a plain import,
                // and a trim passes the player's start and end.
                ConvertVideo converter = new ConvertVideo();
                converter.Init();
                converter.CreateWMVProfile();
                converter.encodeComplete += new EventHandler(videoConverter_encodeComplete);
                converter.encodeError += new EventHandler(videoConverter_encodeError);
                converter.StartSegment = segmentStart;
                converter.EndSegment = segmentEnd;
                converter.ConvertToWMV(importVideoFilePath, targetVideoPath);

                // The duration is read after conversion has started and is stored on the item as
                // well as in videoDuration for the progress math.
                videoDuration = converter.VideoDuration;
                videoItem.Video.Duration = videoDuration;
            
                // The converter is handed to the worker as its argument; the worker only polls it
                // and reports progress.
                encodeThread.RunWorkerAsync(converter);

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Couldn't Initialize converter object\n" + ex.Message);
                System.Windows.Forms.MessageBox.Show("stack \n" + ex.StackTrace);
                // Setting the flag here makes a later run of the worker return at once. The worker
                // is not started on this path, so its completion handler is run here to end the
                // busy state.
                bEncodeFailed = true;
                // The worker is not started on this path, so its completion handler is called here
                // to end the busy state and show the failure.
                encodeThread_RunWorkerCompleted(encodeThread, null);
            }
        }
        /// <summary>
        /// after import we must execute some function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void importMetadataControl_ImportVideoEvent(object sender, EventArgs e)
        {
            // Shows the main progress window as an import and starts the current processThumbnail;
            // processThumbnail must already be assigned.
            varProgressControl = progressWindow.progressControl;
            progressWindow.ProcessType = "import";
            progressWindow.Visibility = Visibility.Visible;
            varProgressControl.IsIndeterminate = false;
            varProgressControl.Visibility = Visibility.Visible;
            VideoItemGrid.IsEnabled = false;


            processThumbnail.Stopped += new EventHandler(_processThumbnail_Stopped);
            processThumbnail.Start();

        }
        void _processThumbnail_Stopped(object sender, EventArgs e)
        {
            // The handler is detached first so a ProcessThumbnail that is started again does not
            // call it twice.
            processThumbnail.Stopped -= new EventHandler(_processThumbnail_Stopped);
            // The duration is measured on the saved file and written to selectedVideo, which
            // import, trim and recording all set to the item being saved.
            selectedVideo.Video.Duration = processThumbnail.GetVideoDuration(targetVideoPath);
            videoLinq.UpdateVideoEntry();
            myComputerButton.IsChecked = true;
            youTubeButton.IsChecked = false;
            facebookButton.IsChecked = false;
            
            // Selects the local view so the new video is visible before any pending upload starts.
            refreshLocalVideoItems();

            // A pending upload from a trim prompt starts only here, after the trimmed copy exists
            // in the database.
            if(uploadToYouTube)
            {
                AuthenticateAndUploadToYouTube();
                uploadToYouTube = false;
            }

            if (uploadToFacebook)
            {
                AuthenticateAndUploadToFacebook();
                uploadToFacebook = false;
            }

            // importing and the menus are restored after the chained upload has been started.
            enableImportWebcamButtons();
            enableContextMenus();
            importing = false;
        }
        #endregion
        #region import and preview

        private void ImportFileButton_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            System.Windows.Forms.OpenFileDialog openDialog = new System.Windows.Forms.OpenFileDialog();

            // The file dialog opens in the user's documents folder.
            openDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            
            // importing and the disabled menus are set only after a file is chosen and its details
            // are saved, so cancelling either dialog leaves the UI as it was.
            if (openDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                importVideoFilePath = openDialog.FileName;                
                
                ImportVideoMetadataControl metadataDialog = new ImportVideoMetadataControl();
                // The metadata dialog position is offset by half the window size only, not by the
                // window's screen position.
                metadataDialog.Left = this.Width / 2 - metadataDialog.Width / 2;
                metadataDialog.Top = this.Height / 2 - metadataDialog.Height / 2;
                metadataDialog.SourceVideoPath = importVideoFilePath;
                

                if ((bool)metadataDialog.ShowDialog())
                {
                    importing = true;
                    disableImportWebcamButtons();
                    disableContextMenus();

                    outputVideoName = metadataDialog.titleTextBox.Text;
                    targetVideoPath = metadataDialog.TargetVideoPath;

                    thumbnailPath = metadataDialog.ThumbnailPath;

                    progressWindow.ProcessType = "import";

                    progressWindow.statusTextBlock.Text = "Importing: " + outputVideoName;
                    varProgressControl = progressWindow.progressControl;
                    varProgressControl.Visibility = Visibility.Visible;
                    varProgressControl.IsIndeterminate = false;
                    
                    progressWindow.Visibility = Visibility.Visible;
                    VideoItemGrid.IsEnabled = false;

                    // Must be false before EncodeVideo starts the worker, whose loop runs only
                    // while it is false.
                    bEncodeStopped = false;

                    // selectedVideo is set to the new item so the thumbnail step updates this
                    // video's duration.
                    selectedVideo = metadataDialog.NewVideoItem;

                    try
                    {
                        // Segment bounds of 0 and 0 encode the whole file.
                        EncodeVideo(metadataDialog.NewVideoItem, importVideoFilePath, targetVideoPath, 0, 0);
                    }
                    catch(Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Error ingesting video\n" + ex.Message);
                        System.Windows.Forms.MessageBox.Show("Stack \n" + ex.StackTrace);
                    }
                }
            }
            
        }

        private void Player_TrimEvent(object sender, TrimEventArgs e)
        {
            // The source is the file open in the player, and the trimmed result is saved as a new
            // video under the dialog's target path.
            ImportVideoMetadataControl metadataDialog = new ImportVideoMetadataControl();

            metadataDialog.SourceVideoPath = e.FilePath;
            importVideoFilePath = e.FilePath;

            metadataDialog.Left = this.Width / 2;
            metadataDialog.Top = this.Height / 2;
            
            if ((bool)metadataDialog.ShowDialog())
            {
                importing = true;
                disableImportWebcamButtons();
                disableContextMenus();

                outputVideoName = metadataDialog.Title;
                targetVideoPath = metadataDialog.TargetVideoPath;
                thumbnailPath = metadataDialog.ThumbnailPath;
               
                // During a trim, progress is shown on the player's own bar rather than the main
                // progress window.
                varProgressControl = e.TrimProgressControl;
                varProgressControl.Visibility = Visibility.Visible;
                varProgressControl.IsIndeterminate = false;
                // The player controls and trim button are disabled, and the preview is stopped and
                // closed, before the encode of the same source starts.
                e.PlayerWindow.playerControl.IsEnabled = false;            
                ((VideoPlayer)sender).playerControl.IsEnabled = false;
                ((VideoPlayer)sender).previewPlayer.Stop();
                ((VideoPlayer)sender).previewPlayer.Close();
                ((VideoPlayer)sender).TrimVideoButton.IsEnabled = false;

                // Cleared before the encode so the worker loop runs.
                bEncodeStopped = false;

                selectedVideo = metadataDialog.NewVideoItem;

                // The player's start and end positions become the converter's segment bounds.
                EncodeVideo(metadataDialog.NewVideoItem, importVideoFilePath, targetVideoPath, e.Start, e.End);
                selectedVideo = metadataDialog.NewVideoItem;
               

            }
            else
            {
                // When the dialog is cancelled, the player's controls and trim button are turned
                // back on.
                e.PlayerWindow.playerControl.IsEnabled = true;
                ((VideoPlayer)sender).playerControl.IsEnabled = true;
                ((VideoPlayer)sender).TrimVideoButton.IsEnabled = true;
                
            }
        }

        private void videoItemControl_PlayVideoEvent(object sender, VideoItemEventArgs e)
        {
           
            CreateStartPlayer(e);
        }

        


        private void CreateStartPlayer(VideoItemEventArgs e)
        {
            // Opens a modal player centred on this window; a trim in it raises Player_TrimEvent
            // and its cancel goes to progressWindow_CancelEvent.
            VideoPlayer player = new VideoPlayer();
            player.Top = this.Top + this.Height / 2 - player.Height / 2;
            player.Left = this.Left + this.Width / 2 - player.Width / 2;
            player.TrimEvent += new VideoPlayer.TrimEventHandler(Player_TrimEvent);
            // new Uri throws for a relative string, so VideoPath must be an absolute path.
            Uri uri = new Uri(e.Info.Video.VideoPath);            
            player.openVideo(uri);
            player.Closed += new EventHandler(Player_Closed);
            player.CancelEvent += new CancelEventHandler(progressWindow_CancelEvent);
            VideoItemGrid.IsEnabled = false;
            // ShowDialog blocks until the player closes, so the grid is disabled only while the
            // player is open.
            player.ShowDialog();
            VideoItemGrid.IsEnabled = true;
        }

        void Player_Closed(object sender, EventArgs e)
        {
        }

        private void videoItemControl_DeleteLocalVideoEvent(object sender, VideoItemEventArgs e)
        {
            DeleteConfirmationWindow deleteConfirm = new DeleteConfirmationWindow();
            deleteConfirm.Left = this.Left + this.Width / 2 - deleteConfirm.Width / 2;
            deleteConfirm.Top = this.Top + this.Height / 2 - deleteConfirm.Height / 2;
            if (deleteConfirm.ShowDialog() == false)
                return;

            // The database row is deleted and the grid refreshed first; file deletion errors are
            // ignored so a missing file does not stop the delete.
            var deleteVideo = e.Info.Video;
            videoLinq.DB.Videos.DeleteOnSubmit(deleteVideo);
            videoLinq.DB.SubmitChanges();
            refreshLocalVideoItems();
            try
            {
                File.Delete(deleteVideo.VideoPath);
                File.Delete(deleteVideo.ThumbPath);
            }
            catch(Exception)
            { }
        }
        
        /// <summary>
        /// Show all Local Video items.  This version of this function will display all videos even if 
        /// there are tags active
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LocalVideosButton_Click(object sender, RoutedEventArgs e)
        {
            LocalVideos();
        }

        void LocalVideos()
        {
            // The refresh already sets the local flags; this also sets the three toggle buttons to
            // match.
            refreshLocalVideoItems();
            myComputerButton.IsChecked = true;
            youTubeButton.IsChecked = false;
            facebookButton.IsChecked = false;

            myComputer = true;
            youtube = false;
            facebook = false;
        }

        void clearLocalVideos()
        {
                // Each local tile has its five handlers detached and its image released before the
                // tile lists and the grid are cleared. An error on one tile is reported and the
                // loop goes on.
                int totalCol = VideoItemGrid.Children.Count;

                if (totalCol > 0)
                {
                    for (int i = 0; i < totalCol; i++)
                    {
                        try
                        {
                            ((VideoItemControl)VideoItemGrid.Children[i]).PlayVideoEvent -= new PlayVideoEventHandler(videoItemControl_PlayVideoEvent);
                            ((VideoItemControl)VideoItemGrid.Children[i]).ShowVideoInfoEvent -= new ShowVideoInfoEventHandler(videoItemControl_ShowVideoInfoEvent);
                            ((VideoItemControl)VideoItemGrid.Children[i]).UploadToYouTubeEvent -= new UploadVideoToYouTubeEventHandler(videoItemControl_UploadToYouTubeEvent);
                            ((VideoItemControl)VideoItemGrid.Children[i]).UploadToFacebookEvent -= new UploadVideoToFacebookEventHandler(videoItem_UploadToFacebookEvent);
                            ((VideoItemControl)VideoItemGrid.Children[i]).DeleteLocalVideoEvent -= new DeleteLocalVideoEventHandler(videoItemControl_DeleteLocalVideoEvent);

                            ((VideoItemControl)VideoItemGrid.Children[i]).imageMain.Source = null;

                            ((VideoItemControl)VideoItemGrid.Children[i]).ImageURL = null;
                            
                        }
                        catch (Exception ex)
                        {
                            System.Windows.MessageBox.Show("Could not refresh video grid\n" + ex.Message);

                        }
                    }

                    localVideoItemControls.Clear();                   
                    localVideoItems.Clear();                        
                    VideoItemGrid.Children.Clear();

                }
        }
        void refreshLocalVideoItems()
        {
                // Columns are the grid width divided by 155, truncated, for example a width of 775
                // gives 5.
                numOfColumns = (int)VideoItemGrid.Width / 155;

                clearVideoItems();

                // The database wrapper is fetched again on each refresh, so a restored database
                // file is read on the next refresh.
                videoLinq = VideoLinq.GetVideoLinq();

                // Controls are first built into localVideoItemControls, then added to the grid
                // with their handlers attached.
                localVideoItems = videoLinq.getAllLocalVideos();

                VideoItemControl itemControl;
                foreach (VideoItem item in localVideoItems)
                {
                    itemControl = new VideoItemControl();
                    itemControl.LocalVideoItem = item;

                    this.localVideoItemControls.Add(itemControl);
                }
           
                foreach (VideoItemControl item in localVideoItemControls)
                {
                    VideoItemGrid.Children.Add(item);
                    item.Margin = new Thickness(5, 5, 5, 5);

                    item.PlayVideoEvent += new PlayVideoEventHandler(videoItemControl_PlayVideoEvent);
                    item.ShowVideoInfoEvent += new ShowVideoInfoEventHandler(videoItemControl_ShowVideoInfoEvent);
                    item.UploadToYouTubeEvent += new UploadVideoToYouTubeEventHandler(videoItemControl_UploadToYouTubeEvent);
                    item.UploadToFacebookEvent += new UploadVideoToFacebookEventHandler(videoItem_UploadToFacebookEvent);
                    item.DeleteLocalVideoEvent += new DeleteLocalVideoEventHandler(videoItemControl_DeleteLocalVideoEvent);
                }

                myComputer = true;
                facebook = false;
                youtube = false;
            
        }
        
        #endregion
        #region record

        private void RecordButton_Click(object sender, RoutedEventArgs e)
        {
            // The capture window is modal; its RecordingCompleteEvent fires while ShowDialog is
            // still open, and the buttons and menus are re-enabled once it closes.
            importing = true;
            disableImportWebcamButtons();
            disableContextMenus();
            webcamCaptureWindow = new AxHostUI();
            webcamCaptureWindow.RecordingCompleteEvent += new RecordingCompleteEventHandler(webcamCaptureWindow_RecordingCompleteEvent);
            webcamCaptureWindow.Owner = this;

            webcamCaptureWindow.Left = this.Left + this.Width / 2 - webcamCaptureWindow.Width / 2;
            webcamCaptureWindow.Top = this.Top + this.Height / 2 - webcamCaptureWindow.Height / 2;
          
            webcamCaptureWindow.ShowDialog();
            enableImportWebcamButtons();
            enableContextMenus();

        }

        private void webcamCaptureWindow_RecordingCompleteEvent(object sender, VideoItemEventArgs e)
        {
            // A webcam clip is not encoded: it is moved to the target path, saved to the database
            // and thumbnailed directly.
            bIsWebcamVideo = true;
            VideoItem info = e.Info;
            importVideoFilePath = info.Video.VideoPath;

            ImportVideoMetadataControl metadataDialog = new ImportVideoMetadataControl();
            // Cancelling the dialog keeps the clip where the webcam left it.
            if (metadataDialog.ShowDialog() != true)
                return;

            targetVideoPath = metadataDialog.TargetVideoPath;
            
            thumbnailPath = metadataDialog.ThumbnailPath;

            // File.Move throws if a file already exists at the target path.
            File.Move(importVideoFilePath, targetVideoPath);
            info.Video.VideoPath = targetVideoPath;
            info.Video.ThumbPath = thumbnailPath;
            info.Video.Title = metadataDialog.titleTextBox.Text;

            // selectedVideo is set so _processThumbnail_Stopped updates this clip's duration.
            selectedVideo = info;

            videoLinq.CreateNewVideoEntry(info);

            processThumbnail = new ProcessThumbnail(targetVideoPath, thumbnailPath);
            processThumbnail.Stopped += new EventHandler(_processThumbnail_Stopped);
            processThumbnail.Start();

            enableContextMenus();
            enableImportWebcamButtons();
        }
        #endregion
        #region facebook
        private void loginSucceeded()
        {

            // Shows an indeterminate progress bar while the list is fetched.
            varProgressControl = progressWindow.progressControl;
            varProgressControl.Visibility = Visibility.Visible;
            varProgressControl.IsIndeterminate = true;
            varProgressControl.Value = 0;
            progressWindow.statusTextBlock.Text = "Fetching videos from facebook";
            progressWindow.Visibility = Visibility.Visible;
            VideoItemGrid.IsEnabled = false;
            // While an upload is pending, the fetch is left to the upload's completion handler.
            if(!isUploading)
                GetFaceBookVideos();
        }

        /// <summary>
        /// Reads the signed-in user's uploaded videos into facebookVideos, then rebuilds the grid
        /// through showFacebookVideos() on the window's thread, since the upload's completion calls this off it.
        /// </summary>
        private void GetFaceBookVideos()
        {
            // Request api/me/videos/uploaded
            var result = (IDictionary<string, object>)fb.Get("me/videos/uploaded");

            // The list is rebuilt from the data array of the response; each entry is read with
            // string casts for the seven fields.
            facebookVideos.Clear();
            foreach (IDictionary<string, object> video in (IList<object>)result["data"])
            {
                facebookVideos.Add(new FacebookVideo
                {
                    ID = (string)video["id"],
                    Name = (string)video["name"],
                    EmbedHtml = (string)video["embed_html"],
                    Picture = (string)video["picture"],
                    Source = (string)video["source"],
                    CreatedTime = (string)video["created_time"],
                    UpdatedTime = (string)video["updated_time"]
                });
            }

            // BeginInvoke queues the grid rebuild on the window's thread.
            Dispatcher.BeginInvoke(new Action(showFacebookVideos));
        }

        private bool LoginToFacebook()
        {
            // The login dialog is centred on this window; on success fb is replaced by a client
            // holding the returned token and the video list is fetched.
            FacebookLogin login = new FacebookLogin();
            login.Left = this.Left + this.Width / 2 - login.Width / 2;
            login.Top = this.Top + this.Height / 2 - login.Height / 2;
            if ((bool)login.ShowDialog())
            {
                fb = new Facebook.FacebookClient(login.AuthToken);
                loginSucceeded();
                return true;
            }
            else return false;

        }

        private void videoItem_UploadToFacebookEvent(object sender, VideoItemEventArgs e)
        {
            selectedVideo = e.Info;

            // The trim prompt limit for Facebook is 1200, so a video of 1000 uploads at once and
            // one of 1500 opens the player first.
            if (selectedVideo.Video.Duration > 1200 && selectedVideo.Video.Duration != null)
            {
                TrimVideoMessageDialog trim = new TrimVideoMessageDialog();
                if (!(bool)trim.ShowDialog())
                    return;

                uploadToFacebook = true;
                CreateStartPlayer(e);

            }
            else
            {
                AuthenticateAndUploadToFacebook();
            }
        }


        private void AuthenticateAndUploadToFacebook()
        {
            // isUploading is set before the login so loginSucceeded does not start a fetch in the
            // middle of the upload.
            isUploading = true;
            if (fb.AccessToken == null)
            {
                if (!LoginToFacebook())
                {
                    facebookButton.IsChecked = false;
                    facebook = false;
                    return;
                }
            }

            // RunWorkerAsync throws while the worker is still busy, which the catch reports as the
            // uploader being busy.
            try
            {

                varProgressControl = progressWindow.progressControl;
                varProgressControl.IsIndeterminate = true;
                varProgressControl.Value = 0;
                varProgressControl.Visibility = Visibility.Visible;
                progressWindow.statusTextBlock.Text = "Uploading " + selectedVideo.Video.Title + " to facebook";
                progressWindow.Visibility = Visibility.Visible;
                progressWindow.ProcessType = "facebook";
                VideoItemGrid.IsEnabled = false;

                uploadFacebookThread.RunWorkerAsync();

            }
            catch 
            {
                varProgressControl.Visibility = Visibility.Hidden;
                isUploading = false; 
                System.Windows.MessageBox.Show("Facebook uploader is busy");
            }
        }

        private void uploadFacebookThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        private void uploadFacebookThread_DoWork(object sender, DoWorkEventArgs e)
        {
           // The worker only starts the asynchronous post, so it finishes quickly while the post
           // continues.
           UploadToFacebookAsync();
        }

        private void UploadToFacebookAsync()
        {
            fbUpload = null;
            // The whole video file is read into memory and sent as the upload's source.
            var video_bytes = File.ReadAllBytes(selectedVideo.Video.VideoPath);

            FacebookMediaObject facebookMediaObject = new FacebookMediaObject();
            {
                facebookMediaObject.FileName = selectedVideo.Video.Title + ".wmv";
                facebookMediaObject.ContentType = "video/wmv";
            };

            facebookMediaObject.SetValue(video_bytes);

            string strTags = "";
            foreach (TagsAndVideos tagAndVid in selectedVideo.Video.TagsAndVideos)
                strTags += tagAndVid.TagID + ",";
                
            // The post carries the token, the video.upload method name, the media object and the
            // video title.
            var parameters = new Dictionary<string, object>{
                                               { "access_token", fb.AccessToken },
                                               { "method", "video.upload" }, 
                                               { "source", facebookMediaObject },
                                               { "title", selectedVideo.Video.Title }
                                               };

            fbUpload = new FacebookClient();

            // A cancelled or failed post refetches the list. A response containing error_msg is
            // shown and hides the progress bar; otherwise the video is marked uploaded, given
            // Facebook as its destination, saved, and the list fetched.
            fbUpload.PostCompleted += (o, args) =>
            {
                if (args.Cancelled)
                {
                    GetFaceBookVideos();
                }
                else if (args.Error != null)
                {
                    MessageBox.Show(args.Error.Message);
                    GetFaceBookVideos();
                }
                else
                {
                    var result = ((FacebookApiEventArgs)args).GetResultData();
                    if (result != null)
                    {
                        if ((result.ToString()).IndexOf("error_msg") > -1)
                        {
                            System.Windows.MessageBox.Show("Upload did not complete\n" + result.ToString());
                            varProgressControl.Visibility = Visibility.Hidden;
                            return;
                        }
                        
                        selectedVideo.Video.Uploaded = true;
                        videoLinq.setUploadDestination(selectedVideo.Video, "Facebook");
                        videoLinq.UpdateVideoEntry();
                        isUploading = false;
                        GetFaceBookVideos();
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Failed to upload video to facebook");
                    }

                    args = null;
                }
                isUploading = false;
            };

            try
            {
                
                // isUploading is set after PostAsync returns; the completion handler clears it.
                fbUpload.PostAsync("me/feed", parameters);
                isUploading = true;
            }
            catch(Exception ex)
            {
                fbUploadSucceeded = false;
                isUploading = false;
                System.Windows.MessageBox.Show("Failed to upload video to facebook\n" + ex.Message);
            }
            
        }

        private void fbUploadResult(FacebookAsyncResult asyncResult)
        {
            if (fbUploadCanceled)
            {
                fbUploadCanceled = false;
                return;
            }

            if (asyncResult.IsCompleted)
            {
                if (asyncResult.Result != null)
                {
                    if ((asyncResult.Result.ToString()).IndexOf("error_msg") > -1)
                        System.Windows.MessageBox.Show("Upload did not complete\n" + asyncResult.Result.ToString());
                    else
                    {
                        selectedVideo.Video.Uploaded = true;
                        videoLinq.setUploadDestination(selectedVideo.Video, "Facebook");
                        videoLinq.UpdateVideoEntry();
                        
                        
                        isUploading = false;
                        GetFaceBookVideos();
                    }
                    
                }
                else
                {
                    System.Windows.MessageBox.Show("Failed to upload video to facebook");
                }
            }
            else
            {
                System.Windows.MessageBox.Show("Upload did not complete\n" + asyncResult.Error);
            }


        }

        private void clearFacebookVideos()
        {
            // Each Facebook tile has its handlers detached before the grid is emptied; errors on a
            // tile are ignored.
            int totalCol = VideoItemGrid.Children.Count;

            if (totalCol > 0)
            {
                for (int i = 0; i < totalCol; i++)
                {
                    try
                    {
                        ((VideoItemControl)VideoItemGrid.Children[i]).PlayFacebookVideoEvent -= new PlayFacebookVideoEventHandler(videoItemControl_PlayFacebookVideoEvent);
                        ((VideoItemControl)VideoItemGrid.Children[i]).ShowVideoInfoEvent -= new ShowVideoInfoEventHandler(videoItemControl_ShowVideoInfoEvent);
                        ((VideoItemControl)VideoItemGrid.Children[i]).DeleteFacebookVideoEvent -= new DeleteFacebookVideoEventHandler(videoItemControl_DeleteFacebookVideoEvent);
                    }
                    catch (Exception)
                    {
                    }
                }


                VideoItemGrid.Children.Clear();

            }
        }

        private void refreshFacebookVideoItems()
        {
            // Tiles are marked as non-local Facebook videos; the progress bar is hidden and the
            // Facebook toggle and flag are set last.
            clearVideoItems();
            
            VideoItemControl itemControl;
            foreach (FacebookVideo video in facebookVideos)
            {
                itemControl = new VideoItemControl();
                itemControl.FBVideo = video;
                itemControl.IsLocal = false;
                itemControl.IsFacebook = true;
                VideoItemGrid.Children.Add(itemControl);
                itemControl.Margin = new Thickness(5, 5, 5, 5);

                itemControl.PlayFacebookVideoEvent += new PlayFacebookVideoEventHandler(videoItemControl_PlayFacebookVideoEvent);
                itemControl.ShowVideoInfoEvent += new ShowVideoInfoEventHandler(videoItemControl_ShowVideoInfoEvent);
                itemControl.DeleteFacebookVideoEvent += new DeleteFacebookVideoEventHandler(videoItemControl_DeleteFacebookVideoEvent);
            }

            progressWindow.progressControl.IsIndeterminate = false;
            progressWindow.progressControl.Visibility = Visibility.Hidden;

            facebookButton.IsChecked = true;
            youTubeButton.IsChecked = false;
            myComputerButton.IsChecked = false;

            facebook = true;
            youtube = false;
            myComputer = false;


        }
        private void videoItemControl_PlayFacebookVideoEvent(object sender, VideoItemEventArgs e)
        {
            // The embed HTML is passed to the viewer as its VideoUrl.
            new FacebookViewer() { VideoUrl = e.FBVideo.EmbedHtml}.Show();
        }

        private void FacebookMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // A cancelled login unchecks the Facebook toggle and clears its flag.
            if (!LoginToFacebook())
            {
                facebookButton.IsChecked = false;
                facebook = false;
            }
        }
        private void facebookVideosButton_Click(object sender, RoutedEventArgs e)
        {
            
            
            // The login dialog is shown on every click; on success loginSucceeded already fetches
            // the list when no upload is pending, and this branch fetches it again.
            if (!LoginToFacebook())
            {
                facebookButton.IsChecked = false;
                facebook = false;
            }
            else
                GetFaceBookVideos();
        }
        private void videoItemControl_DeleteFacebookVideoEvent(object sender, VideoItemEventArgs e)
        {

            DeleteConfirmationWindow deleteConfirm = new DeleteConfirmationWindow();
            deleteConfirm.Left = this.Left + this.Width / 2 - deleteConfirm.Width / 2;
            deleteConfirm.Top = this.Top + this.Height / 2 - deleteConfirm.Height / 2;
            if (deleteConfirm.ShowDialog() == false)
                return;

            // The delete sends the current token with the request for this video's ID.
            var parameters = new Dictionary<string, object> { { "access_token", fb.AccessToken } };

            fb.Delete("me/videos/" + e.FBVideo.ID, parameters);
            
        }
        

        #endregion
        #region menu
        private void MyComputerMenuItem_Click(object sender, RoutedEventArgs e)
        {
            refreshLocalVideoItems();
        }
       
        private void RefreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The refresh acts on whichever toggle is checked.
            if (myComputerButton.IsChecked == true)
            {
                refreshLocalVideoItems();
            }

            else if (youTubeButton.IsChecked == true)
            {

                // YouTube credentials are ensured before the fetch worker is started again.
                if ((youTube.Credentials == null) || (userNameYouTube == "") || (passwordYouTube == ""))
                {
                    if (!GetYouTubeCredentials())
                    {
                        System.Windows.MessageBox.Show("Error: Could not login to YouTube");
                        userNameYouTube = "";
                        passwordYouTube = "";
                        return;
                    }
                }
                getYouTubeVideosThread.RunWorkerAsync();
            }

            else if (facebookButton.IsChecked == true)
            {
                // The Facebook grid is rebuilt from the cached facebookVideos list without a new
                // request.
                refreshFacebookVideoItems();
            }
        }
        #endregion
        #region search

        private void SearchButton_Click(object sender, RoutedEventArgs e)
        {
            // Local results are the videos tagged with the search text plus, when one exists, the
            // video whose title matches it.
            String searchText = SearchTextBox.Text;

            ObservableCollection<VideoItem> searchResults = videoLinq.getVideosForTag(searchText);

            // Existing local tiles have their handlers detached and images released before the
            // collections and grid are cleared.
            if (localVideoItemControls.Count > 0)
            {
                for (int i = 0; i < localVideoItemControls.Count; i++)
                {
                    localVideoItemControls[i].PlayVideoEvent -= new PlayVideoEventHandler(videoItemControl_PlayVideoEvent);
                    localVideoItemControls[i].ShowVideoInfoEvent -= new ShowVideoInfoEventHandler(videoItemControl_ShowVideoInfoEvent);
                    localVideoItemControls[i].UploadToYouTubeEvent -= new UploadVideoToYouTubeEventHandler(videoItemControl_UploadToYouTubeEvent);
                    localVideoItemControls[i].UploadToFacebookEvent -= new UploadVideoToFacebookEventHandler(videoItem_UploadToFacebookEvent);
                    localVideoItemControls[i].DeleteLocalVideoEvent -= new DeleteLocalVideoEventHandler(videoItemControl_DeleteLocalVideoEvent);
                    localVideoItemControls[i].imageMain.Source = null;
                    localVideoItemControls.RemoveAt(i);
                }
                localVideoItemControls.Clear();
                localVideoItems.Clear();

                VideoItemGrid.Children.Clear();
            }

            VideoItemControl itemControl;

            foreach (VideoItem item in searchResults)
            {
                itemControl = new VideoItemControl();
                itemControl.LocalVideoItem = item;

                localVideoItemControls.Add(itemControl);
            }

            VideoItem lookForTitleItem = videoLinq.getVideoForTitle(searchText);
            // getVideoForTitle returns an item even without a match; a null Video on it means no
            // title matched.
            if (lookForTitleItem.Video != null)
            {
                itemControl = new VideoItemControl();
                itemControl.LocalVideoItem = lookForTitleItem;

                localVideoItemControls.Add(itemControl);
            }

            foreach (VideoItemControl item in localVideoItemControls)
            {
                VideoItemGrid.Children.Add(item);
                item.Margin = new Thickness(5, 5, 5, 5);

                item.PlayVideoEvent += new PlayVideoEventHandler(videoItemControl_PlayVideoEvent);
                item.ShowVideoInfoEvent += new ShowVideoInfoEventHandler(videoItemControl_ShowVideoInfoEvent);
                item.UploadToYouTubeEvent += new UploadVideoToYouTubeEventHandler(videoItemControl_UploadToYouTubeEvent);
                item.UploadToFacebookEvent += new UploadVideoToFacebookEventHandler(videoItem_UploadToFacebookEvent);
                item.DeleteLocalVideoEvent += new DeleteLocalVideoEventHandler(videoItemControl_DeleteLocalVideoEvent);
            }



            //youtube upload
            if (VideoItemGrid != null)
            {
                int totalColumns = VideoItemGrid.Children.Count;

                for (int i = 0; i < totalColumns; i++)
                {
                    ((VideoItemControl)VideoItemGrid.Children[i]).PlayVideoEvent -= new PlayVideoEventHandler(videoItemControl_PlayYouTubeVideoEvent);
                    ((VideoItemControl)VideoItemGrid.Children[i]).ShowVideoInfoEvent -= new ShowVideoInfoEventHandler(videoItemControl_ShowVideoInfoEvent);
                    ((VideoItemControl)VideoItemGrid.Children[i]).DeleteYouTubeVideoEvent -= new DeleteYouTubeVideoEventHandler(videoItemControl_DeleteYouTubeVideoEvent);
                }
            }

            VideoItemGrid.Children.Clear();

            // Tags are compared upper-cased, so "cat" matches a tag "Cat".
            searchText = searchText.ToUpper();
            if (youTubeVideos != null)
            {
                VideoItemControl infoControl;

                foreach (YouTubeVideoInfo info in youTubeVideos)
                {
                    foreach (String tag in info.Tags)
                    {
                        // A video is added on its first matching tag, and break keeps it from
                        // being added again for another matching tag.
                        if (tag.ToUpper() == searchText)
                        {
                            infoControl = new VideoItemControl();
                            infoControl.YTVideoInfo = info;
                            VideoItemGrid.Children.Add(infoControl);
                            infoControl.Margin = new Thickness(5, 5, 5, 5);

                            infoControl.PlayYouTubeVideoEvent += new PlayYouTubeVideoEventHandler(videoItemControl_PlayYouTubeVideoEvent);
                            infoControl.ShowVideoInfoEvent += new ShowVideoInfoEventHandler(videoItemControl_ShowVideoInfoEvent);
                            infoControl.DeleteYouTubeVideoEvent += new DeleteYouTubeVideoEventHandler(videoItemControl_DeleteYouTubeVideoEvent);
                            break;
                        }
                    }
                }
            }

        }

        #endregion

        #region generic enable / disable functions
        public void disableImportWebcamButtons()
        {
        }

        public void enableImportWebcamButtons()
        {
        }

        public void disableContextMenus()
        {
            
            // Only the local tiles in localVideoItemControls are affected; YouTube and Facebook
            // tiles are not touched.
            foreach (VideoItemControl item in localVideoItemControls)
            {
                item.EnableMenus = false;
            }
                                    
        }

        public void enableContextMenus()
        {
            
            foreach (VideoItemControl item in localVideoItemControls)
            {
                item.EnableMenus = true;
            }
           
        }
        #endregion
        
        /// <summary>
        /// search text edit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Search needs the database wrapper, which exists only after the first local refresh.
            if (videoLinq == null)
                return;


            
            if (searchTimer == null)
            {
                searchTimer = new System.Windows.Threading.DispatcherTimer();
                // The tick fires two seconds after the change that started the timer; later
                // changes while it is running do not push it back.
                searchTimer.Interval = new TimeSpan(0, 0, 2);
                
                searchTimer.IsEnabled = true;
                searchTimer.Tick += new EventHandler(searchTimer_Tick);
            }
            if (!searchTimer.IsEnabled)
            {
                searchTimer.IsEnabled = true;
            }
           

        }
        /// <summary>
        /// tick event for searchtimer. This function is triggered at intervals of 2 seconds if just any key has been pressed.
        /// used to make search users see results quicker
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void searchTimer_Tick(object sender, EventArgs e)
        {           
            // Stopped first, so each burst of typing runs one search.
            searchTimer.IsEnabled = false;
            
            
            String searchText = SearchTextBox.Text;
            
            ObservableCollection<VideoItem> searchResults = videoLinq.getVideosForTag(searchText);


            // A null result leaves the grid as it was.
            if(searchResults == null)
                return;

            //show items with search results

            if (localVideoItemControls.Count > 0)
            {
                for( int i = 0; i < localVideoItemControls.Count; i++ )
                {
                    localVideoItemControls[i].PlayVideoEvent -= new PlayVideoEventHandler(videoItemControl_PlayVideoEvent);
                    localVideoItemControls[i].ShowVideoInfoEvent -= new ShowVideoInfoEventHandler(videoItemControl_ShowVideoInfoEvent);
                    localVideoItemControls[i].UploadToYouTubeEvent -= new UploadVideoToYouTubeEventHandler(videoItemControl_UploadToYouTubeEvent);
                    localVideoItemControls[i].UploadToFacebookEvent -= new UploadVideoToFacebookEventHandler(videoItem_UploadToFacebookEvent);
                    localVideoItemControls[i].DeleteLocalVideoEvent -= new DeleteLocalVideoEventHandler(videoItemControl_DeleteLocalVideoEvent);

                    localVideoItemControls[i].imageMain.Source = null;

                    localVideoItemControls.RemoveAt(i);
                 }

                localVideoItemControls.Clear();
                localVideoItems.Clear();

                VideoItemGrid.Children.Clear();
            }

            VideoItemControl itemControl;

            foreach (VideoItem item in searchResults)
            {
                itemControl = new VideoItemControl();
                itemControl.LocalVideoItem = item;

                localVideoItemControls.Add(itemControl);
            }

            // As with the search button, an exact title match is appended after the tag matches.
            VideoItem lookForTitleItem = videoLinq.getVideoForTitle(searchText);
            if (lookForTitleItem.Video != null)
            {
                itemControl = new VideoItemControl();
                itemControl.LocalVideoItem = lookForTitleItem;

                localVideoItemControls.Add(itemControl);
            }

            foreach (VideoItemControl item in localVideoItemControls)
            {
                VideoItemGrid.Children.Add(item);
                item.Margin = new Thickness(5, 5, 5, 5);

                item.PlayVideoEvent += new PlayVideoEventHandler(videoItemControl_PlayVideoEvent);
                item.ShowVideoInfoEvent += new ShowVideoInfoEventHandler(videoItemControl_ShowVideoInfoEvent);
                item.UploadToYouTubeEvent += new UploadVideoToYouTubeEventHandler(videoItemControl_UploadToYouTubeEvent);
                item.UploadToFacebookEvent += new UploadVideoToFacebookEventHandler(videoItem_UploadToFacebookEvent);
                item.DeleteLocalVideoEvent += new DeleteLocalVideoEventHandler(videoItemControl_DeleteLocalVideoEvent);
            }


            //youtube upload
            if (VideoItemGrid != null)
            {
                int totalColumns = VideoItemGrid.Children.Count;

                for (int i = 0; i < totalColumns; i++)
                {
                    ((VideoItemControl)VideoItemGrid.Children[i]).PlayVideoEvent -= new PlayVideoEventHandler(videoItemControl_PlayYouTubeVideoEvent); 
                    ((VideoItemControl)VideoItemGrid.Children[i]).ShowVideoInfoEvent -= new ShowVideoInfoEventHandler(videoItemControl_ShowVideoInfoEvent);
                    ((VideoItemControl)VideoItemGrid.Children[i]).DeleteYouTubeVideoEvent -= new DeleteYouTubeVideoEventHandler(videoItemControl_DeleteYouTubeVideoEvent);
                }
            }

            // Matching YouTube videos are added after the local results, so both kinds appear
            // together.
            searchText = searchText.ToUpper();
            if (youTubeVideos != null)
            {
                VideoItemControl infoControl;

                foreach (YouTubeVideoInfo info in youTubeVideos)
                {
                    foreach (String tag in info.Tags)
                    {
                        if (tag.ToUpper() == searchText)
                        {
                            infoControl = new VideoItemControl();
                            infoControl.YTVideoInfo = info;
                            VideoItemGrid.Children.Add(infoControl);
                            infoControl.Margin = new Thickness(5, 5, 5, 5);


                            infoControl.PlayYouTubeVideoEvent += new PlayYouTubeVideoEventHandler(videoItemControl_PlayYouTubeVideoEvent);
                            infoControl.ShowVideoInfoEvent += new ShowVideoInfoEventHandler(videoItemControl_ShowVideoInfoEvent);
                            infoControl.DeleteYouTubeVideoEvent += new DeleteYouTubeVideoEventHandler(videoItemControl_DeleteYouTubeVideoEvent);
                            break;
                        }
                    }
                }
            }
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Shows the welcome screen again on request.
            welcomeScreen.Visibility = Visibility.Visible;
        }

        #region database backup and restore


        private void Backup_Click(object sender, RoutedEventArgs e)
        {

            // The user picks where the backup goes; the default name and filter target an .sdf
            // file.
            System.Windows.Forms.SaveFileDialog saveDialog = new System.Windows.Forms.SaveFileDialog();
            saveDialog.FileName = "DorbelorDesktop";

            saveDialog.DefaultExt = ".sdf";
            saveDialog.Filter = "Database Docs (.sdf)|*.sdf";

            System.Windows.Forms.DialogResult result = saveDialog.ShowDialog();

            if(result == System.Windows.Forms.DialogResult.OK)
            {
                string dbPath = saveDialog.FileName;

                String myDocumentsDBPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                myDocumentsDBPath = Path.Combine(myDocumentsDBPath, "Dorbelor\\DorbelorDesktop.sdf");

                // The database is looked for under roaming application data, then local
                // application data, then the personal folder, and the backup is abandoned if none
                // has it.
                if (!File.Exists(myDocumentsDBPath))
                {
                    MessageBox.Show(String.Format("DB file not in {0} \nTrying local data", myDocumentsDBPath));

                    myDocumentsDBPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    myDocumentsDBPath = Path.Combine(myDocumentsDBPath, "Dorbelor\\DorbelorDesktop.sdf");

                    if (!File.Exists(myDocumentsDBPath))
                    {
                        MessageBox.Show(String.Format("DB file not in {0} \nTrying personal data", myDocumentsDBPath));

                        myDocumentsDBPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        myDocumentsDBPath = Path.Combine(myDocumentsDBPath, "Dorbelor\\DorbelorDesktop.sdf");


                        if (!File.Exists(myDocumentsDBPath))
                        {
                            MessageBox.Show(String.Format("DB file not in {0} \nTrying MyDocuments", myDocumentsDBPath));

                            myDocumentsDBPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                            myDocumentsDBPath = Path.Combine(myDocumentsDBPath, "Dorbelor\\DorbelorDesktop.sdf");

                            if (!File.Exists(myDocumentsDBPath))
                            {
                                MessageBox.Show("Could Not Connect To Database. Giving up!");
                                return;
                            }

                        }
                    }



                }

                // The copy overwrites an existing file at the chosen backup path.
                File.Copy(myDocumentsDBPath, dbPath, true);

                MessageBox.Show("Backup Successful");
            }
        }

        private void Restore_Click(object sender, RoutedEventArgs e)
        {
            // Warns before restoring, and refreshes the grid after a successful restore so the new
            // file is read.
            MessageBox.Show("PLEASE MAKE SURE YOU BACKUP THE DATABASE TO AVOID LOSS OF DATA\n THIS OPERATION WILL OVERWIRTE CURRENT DATA");

            if (!RestoreDatabase())
                MessageBox.Show("Failed to restore database");
            else
                refreshLocalVideoItems();
        }

        private bool RestoreDatabase()
        {

            // Returns false when the dialog is cancelled or when no location accepts the copy.
            System.Windows.Forms.OpenFileDialog openDialog = new System.Windows.Forms.OpenFileDialog();
            openDialog.FileName = "DorbelorDesktop";

            openDialog.DefaultExt = ".sdf";
            openDialog.Filter = "Database Docs (.sdf)|*.sdf";

            System.Windows.Forms.DialogResult result = openDialog.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
               
                    string dbPath = openDialog.FileName;

                    String myDocumentsDBPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    myDocumentsDBPath = Path.Combine(myDocumentsDBPath, "Dorbelor\\DorbelorDesktop.sdf");

                    try
                    {
                        // The database connection is closed before the live file is replaced.
                        VideoLinq vLinq = VideoLinq.GetVideoLinq();
                        vLinq.CloseDatabaseConnection();

                        // The old file is deleted first because File.Copy without overwrite throws
                        // when the target exists.
                        File.Delete(myDocumentsDBPath);
                        File.Copy(dbPath, myDocumentsDBPath);
                    }
                    catch
                    {
                        // When the roaming location fails, local application data and then the
                        // personal folder are tried.
                        myDocumentsDBPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                        myDocumentsDBPath = Path.Combine(myDocumentsDBPath, "Dorbelor\\DorbelorDesktop.sdf");

                        try
                        {                            
                            File.Delete(myDocumentsDBPath);
                            File.Copy(dbPath, myDocumentsDBPath);
                        }
                        catch
                        {
                            myDocumentsDBPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                            myDocumentsDBPath = Path.Combine(myDocumentsDBPath, "Dorbelor\\DorbelorDesktop.sdf");

                            try
                            {                                
                                File.Delete(myDocumentsDBPath);
                                File.Copy(dbPath, myDocumentsDBPath);
                            }
                            catch
                            {
                                return false; 
                            }
                        }
                    }


                    MessageBox.Show("Restore Successful");
                    return true;
            }

            return false;
        }
        #endregion

        private void showFacebookVideos()
        {
            // Runs on the window's thread through BeginInvoke and ends the busy state that the
            // fetch or upload started.
            refreshFacebookVideoItems();
            enableContextMenus();
            enableImportWebcamButtons();
            importing = false;
            VideoItemGrid.IsEnabled = true;
        }
    }
}
