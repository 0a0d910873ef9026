/*
 * Hosts a webcam ActiveX control inside a WPF window and drives a record/stop cycle from a toggle
 * button. StartRecording picks a fresh GUID title and sets the output .wmv path. The done button
 * then turns that path into a VideoItem and passes it to RecordingCompleteEvent subscribers, and
 * StopRecording re-enables that button. Closing the window releases the control's capture graph.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.ComponentModel;

namespace MireNia
{
    public partial class AxHostUI : System.Windows.Window
    {
        private bool deleted = false;
        public event RecordingCompleteEventHandler RecordingCompleteEvent;

        private AxMyActiveXLib.AxMyActiveX webcamControl;

        public AxHostUI()
        {
            InitializeComponent();
            webcamControl = new AxMyActiveXLib.AxMyActiveX();
            // The control actually used is the one the XAML places in the WindowsFormsHost wfh, so
            // this must follow InitializeComponent.
            webcamControl = this.wfh.Child as AxMyActiveXLib.AxMyActiveX;
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// IsChecked is a nullable bool, so comparing with true sends both false and null to
        /// StopRecording.
        /// </summary>
        private void recordButton_Click(object sender, RoutedEventArgs e)
        {
            // toggle webcam recording
            if (this.recordButton.IsChecked == true)
                StartRecording();
            else
                StopRecording();
        }

        private void StartRecording()
        {
            string prfPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            prfPath += "\\Dorbelor\\Dorbelor\\ProfileGeneratorH.prx"; 

            webcamControl.prxFilePath = prfPath; 
            applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            applicationDataPath += "\\Dorbelor\\";

            // Format "N" gives 32 hex digits with no hyphens, so the title doubles as a file name,
            // e.g. <AppData>\<app folder>\Videos\<32 hex>.wmv; doneButton_Click reuses it for the
            // thumbnail name.
            VideoTitle = Guid.NewGuid().ToString("N");

            this.OutputFilePath = applicationDataPath + "Videos\\" + VideoTitle + ".wmv";
            webcamControl.OutputFilePath = this.OutputFilePath; 

            // Done stays disabled while recording, so the video item cannot be emitted until
            // StopRecording runs.
            doneButton.IsEnabled = false;

            // Called only after both the profile path and the output path have been handed to the
            // control.
            webcamControl.LoadParameter();

            recordButton.Content = "Stop";
        }


        private void StopRecording()
        {
            webcamControl.StopRecording();
            doneButton.IsEnabled = true;
            recordButton.Content = "Record";
        }



        VideoItem recordedVideoItem;
        string OutputFilePath;
        string VideoTitle;
        string applicationDataPath;
     
        ProcessThumbnail processThumbnail;

        private void doneButton_Click(object sender, RoutedEventArgs e)
        {
            // OutputFilePath is only set by StartRecording, so if no recording was started the
            // window just closes without raising the event.
            if (OutputFilePath == null || OutputFilePath == "")
            {
                this.Close();
                return;
            }

            VideoItemEventArgs vie = new VideoItemEventArgs(recordedVideoItem);
            recordedVideoItem = new VideoItem();
            recordedVideoItem.Video = new Videos();

            recordedVideoItem.Video.Title = VideoTitle; 
            recordedVideoItem.Video.VideoPath = OutputFilePath; 
            // The thumbnail pairs with the video by sharing the GUID title: Thumbs\<title>.png
            // beside Videos\<title>.wmv.
            recordedVideoItem.Video.ThumbPath = applicationDataPath + "Thumbs\\" + VideoTitle + ".png"; 

            recordedVideoItem.Tags = new List<string>();
            recordedVideoItem.UploadedTo = new List<string>();
            recordedVideoItem.Video.VideoDate = DateTime.Today;

            // Info is replaced here, so subscribers receive the newly built item together with a
            // new YouTubeVideoInfo and bLocal set to true.
            vie.Info = recordedVideoItem;

            YouTubeVideoInfo yti = new YouTubeVideoInfo();
            vie.YTInfo = yti;
            vie.bLocal = true;
            RecordingCompleteEvent(this, vie);
            this.Close();


        }

        private void WebcamCap_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Runs on every close, including after doneButton_Click; a failure is only
                // reported and the close is not cancelled.
                webcamControl.DeleteGraph();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: could not release webcam\n" + ex.Message);
            }
        }


    }
}
