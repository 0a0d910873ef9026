/*
 * Runs a native thumbnail capture for one video file on a background thread and afterwards raises
 * Stopped through a ThreadBarrier post. Start launches the thread, and ProcessIt calls
 * CaptureThumbnail with the input and output paths passed as ANSI strings. A nonzero result is
 * reported in a message box, but completion is still signalled. If the call throws, only an error
 * message is shown and Stopped is not raised. GetVideoDuration is a separate pass-through to the
 * native GetVideoLength.
 */
using System;
using System.Threading;
using System.Drawing.Imaging;
using System.IO;
using MelveBex.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace MireNia
{
    /// <summary>
    /// Thumbnail generator class
    /// </summary>
    class ProcessThumbnail
    {
        #region Fields
        private ThreadBarrier _threadBarrier;
        private string strInputFilePath = "";
        private string strOutputFilePath = "";
        private bool _isStopRequested;
        private Random _random;
        #endregion

        #region Unmanaged Code
        [DllImport(@".\FramecasterThumbnail.dll")]
        public static extern int CaptureThumbnail([MarshalAs(UnmanagedType.LPStr)]String strFilePath, [MarshalAs(UnmanagedType.LPStr)]String outputfile);

        [DllImport(@".\FramecasterThumbnail.dll")]
        public static extern long GetVideoLength([MarshalAs(UnmanagedType.LPStr)]String szVideoFilePath);
        #endregion

        #region Events
        public event EventHandler Stopped;
        #endregion

        private string appdirectory = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);

        #region Constructor
        public ProcessThumbnail(string videoFilePath, string outputFilePath)
        {
            strInputFilePath = videoFilePath;
            strOutputFilePath = outputFilePath;

            _threadBarrier = new ThreadBarrier();

            _isStopRequested = false;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Starts the process
        /// </summary>
        public void Start()
        {
            Thread thread = new Thread(new ThreadStart(ProcessIt));
            // As a background thread it does not keep the process running when the application
            // exits.
            thread.IsBackground = true;
            thread.Start();
        }

        private void ProcessIt()
        {
            try
            {
                int hr = CaptureThumbnail(strInputFilePath, strOutputFilePath);
                // Zero is success; any other code is shown to the user, and completion is still
                // signalled below.
                if (hr != 0)    //S_OK     = 0x00000000
                {
                    MessageBox.Show(String.Format("Error processing Thumbnail. Using default\n Error: {0}", hr));
                }

                job_ThumbnailDone(this, new EventArgs());
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error Capturing Thumbnail\n" + ex.Message);
            }
        }

        private void job_ThumbnailDone(object sender, EventArgs e)
        {
            // Stopped is raised by way of _threadBarrier.Post rather than by calling OnStopped
            // directly on this worker thread.
            _threadBarrier.Post<EventArgs>(OnStopped, EventArgs.Empty);
        }

        /// <summary>
        /// Request that the thread stop
        /// </summary>
        public void RequestStop()
        {
            _isStopRequested = true;
        }

        private float Rand(float max)
        {
            return (float)_random.NextDouble() * max;
        }

        protected virtual void OnStopped(EventArgs e)
        {
            // Copying the delegate first means a handler removed after the null check cannot lead
            // to a call through null.
            EventHandler handler = Stopped;
            if (handler != null)
                handler(this, e);
        }

        public long GetVideoDuration(string strInputFilePath)
        {
            return GetVideoLength(strInputFilePath);
        }

        #endregion
    }
}
