using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Google.GData.YouTube;
using Google.GData.Client;
using Google.GData.Extensions.MediaRss;

namespace MireNia
{
    #region ConvertVideo
    /* This class contains methods that are used in support of encoding video
    * * to Windows Media format.
    */

    class ConvertVideo
    {
        /* Declare a WMV Creator object that is used to do the encoding*/
        private WMVCreatorLib.WMVCreatorObj wmvCreatorObj;
        /* Declare a WMV profile that is used to store the encoding parameters*/
        private WMVCreatorLib.WMVProfile wmvProfileObj;
        /* Declare a WMV codec object that is used to store the encoding parameters*/
        private WMVCreatorLib.WMVCodec wmvCodecObj;
        /* Declare a variable that is used to hold the duration of the video source that is
         * * being converted.
        */
        private double videoDuration;
        /// <summary>
        /// Raised from the encoder's completion callback; no subscriber means nothing happens.
        /// </summary>
        public event EventHandler encodeComplete;
        /// <summary>
        /// Raised from the encoder's error callback before an exception is thrown there.
        /// </summary>
        public event EventHandler encodeError;
        private double encodePosition;
        private long startSegment;
        private long endSegment;

        /* Create a property that is used to get and set the video duration
         *  
        */
        public double VideoDuration
        {
            // Reads the duration from the encoder on every get, overwriting any value given to the
            // setter.
            get
            {
                /* Get the duration of the video source that is being encoded.*/
               
                videoDuration = wmvCreatorObj.Duration;
                return videoDuration;
            }
            set
            {
                // The stored value lasts only until the next get or conversion start.
                videoDuration = value;
            }
        }

        public double EncodePosition
        {
            get
            {
                // Polled live from the encoder; callers read it to report progress.
                encodePosition = wmvCreatorObj.Progress;
                return encodePosition;
            }
        }

        /// <summary>
        /// Start point passed to the encoder; negative values become 0 when a conversion starts.
        /// </summary>
        public long StartSegment
        {
            get
            {
                return startSegment;
            }
            set
            {
                startSegment = value;
            }
        }

        /// <summary>
        /// End point passed to the encoder; negative values become 0 when a conversion starts.
        /// </summary>
        public long EndSegment
        {
            get
            {
                return endSegment;
            }
            set
            {
                endSegment = value;
            }
        }

        /* This method creates the WMV Creator object and hooks its completion and error
         * * events, so a conversion reports its end.
        */
        public void Init()
        {
            wmvCreatorObj = new WMVCreatorLib.WMVCreatorObj();
            wmvCreatorObj.OnComplete += new WMVCreatorLib._IWMVCreatorObjEvents_OnCompleteEventHandler(wmvCreatorObj_OnComplete);
            wmvCreatorObj.OnError += new WMVCreatorLib._IWMVCreatorObjEvents_OnErrorEventHandler(wmvCreatorObj_OnError);
        }

        /* This method is used to create a WMV profile. You get the encoder properties and
         * * save the logo and watermark overlay setting to the profile. The WMV profiles and
         * contains all settings for an encoding conversion.
        */
        public void CreateWMVProfile()
        {
            try
            {
                // The profile file is expected under Program
                // Files\Dorbelor\Dorbelor\ProfileGeneratorH.prx.
                string programFiles = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
                programFiles = programFiles + "\\Dorbelor\\Dorbelor\\";
                string filePath = programFiles + "ProfileGeneratorH.prx";

                /* Get the object that stores the conversion profile.*/
                wmvProfileObj = wmvCreatorObj.ConversionProfile;
                /* Load the profile from file*/
                if (!System.IO.File.Exists(filePath))
                {
                    // With no profile file the method shows a message and returns, leaving the
                    // encoder's current profile untouched.
                    System.Windows.Forms.MessageBox.Show("Could not find profile file at:\n" + filePath);
                    return;
                }
                
                // Loaded settings are then overridden by the fixed values below, so only fields
                // not set here come from the file.
                wmvProfileObj.LoadProfileFromFile(filePath);
                wmvCreatorObj.OverlayLogo = 0;
                // Width and height 0 are given to the encoder as is.
                wmvProfileObj.VideoWidth = 0;
                wmvProfileObj.VideoHeight = 0;
                wmvProfileObj.Framerate = 29.97;
                // 3,000,000 bits per second of video at 29.97 frames per second gives about
                // 100,100 bits per frame.
                wmvProfileObj.VideoBitrate = 3000000;
               
                wmvProfileObj.NumAudioChannels = 2;
                wmvProfileObj.AudioBitsPerSample = 16;
                // 44.1 kHz, 16-bit stereo is 1,411,200 bits per second raw, compressed to a 64,000
                // bit per second audio stream.
                wmvProfileObj.AudioSamplingRate = 44100;
                wmvProfileObj.AudioBitrate = 64000;
                // Constant bitrate keeps the video at the 3 Mbps set above.
                wmvProfileObj.VBR = false;
                wmvProfileObj.Seekable = true;

                /* Assign the encoding profile to the WMV Creator object*/
                wmvCreatorObj.ConversionProfile = wmvProfileObj;
                // The settings are applied after the profile is assigned back to the encoder.
                wmvProfileObj.ApplyProfileSettings();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error creating wmv profile\n" + ex.Message);
            }
        }


        /* This method encodes the input video to the specified settings. It requires an input
         * * and a output file to be selected. Only WMV output formats are supported.
        */
        public void ConvertToWMV(string inputPath, string outputPath)
        {
            try
            {
                 // Input and output must both be set before the start and end points are given and
                 // conversion starts.
                 wmvCreatorObj.InputFile = inputPath;

                 wmvCreatorObj.OutputFile = outputPath;

                /* If  the start segment time  is less than 0 set it to 0.*/
                if (startSegment < 0)
                    startSegment = 0;
                /* If  the end segment time  is less than 0 set it to 0.*/
                if (endSegment < 0)
                    endSegment = 0;

                // Negative points are clamped to 0 first; values of 0 are passed through as they
                // are.
                wmvCreatorObj.SetStartAndEndPoints(startSegment, endSegment);

                /* Start the encoding process*/
                wmvCreatorObj.StartConversion();

                /* Hold the video duration in a variable.*/
                videoDuration = wmvCreatorObj.Duration;

            }
            catch (Exception ex)
            {
                // Any failure, including a bad path, is shown to the user and not rethrown.
                System.Windows.Forms.MessageBox.Show("Error Converting to Windows Media\n" + ex.Message);
            }

        }

        public void StopConversion()
        {
            try
            {
                // Errors while stopping are shown to the user and not rethrown.
                wmvCreatorObj.StopConversion();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error could not stop encoding\n" + ex.Message);
            }
        }


        /// <summary>
        /// The exception is thrown only when someone subscribes to encodeError, and only after the
        /// event has run.
        /// </summary>
        void wmvCreatorObj_OnError(int Number, string Message)
        {
            if (encodeError != null)
            {
                encodeError(this, new EventArgs());
                throw new Exception("Encode Failed");
            }
        }

        /*
         * If the video conversion was a success then raise the complete event.
        */
        void wmvCreatorObj_OnComplete()
        {
            // Completion is reported only to subscribers; nothing is stored on this object.
            if (encodeComplete != null)
            {
                encodeComplete(this, new EventArgs());
            }
        }
    }
    #endregion WMVConverter
 }
