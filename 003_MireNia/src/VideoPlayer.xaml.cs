/*
 * Plays a single video clip in a window with its own caption buttons, and lets the user mark a
 * segment with start and end sliders before handing that segment on for trimming. The Loaded
 * handler runs WindowSetup, which hooks up the template's caption buttons and the player control's
 * sliders. MediaOpened then sizes the position slider to the clip, creates the tick timer that
 * keeps the slider and the time text in step with playback, and enables the controls. StartTrim
 * and EndTrim hold the segment in ticks; the trim slider handlers, SetInPoint/SetOutPoint and the
 * Trim button all read or write them, and the Trim button raises TrimEvent. Full screen mode
 * enlarges the video and fades the controls in and out, using fadeTimer and secondCount, and
 * openVideo must be called before any of this has a clip to work on.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;
namespace MireNia
{
    /// <summary>
    /// Interaction logic for VideoPlayer.xaml
    /// </summary>
    public partial class VideoPlayer : Window
    {
        /// <summary>
        /// Caption buttons found by name in the window template during WindowSetup; each click
        /// handler is attached only when its part was found.
        /// </summary>
        Button _close;
        Button _minimize;
        Button _maximize;
        Rectangle dragTarget;
        /// <summary>
        /// Minimize and maximize requests from the caption buttons and the drag strip are passed to
        /// this object along with the window.
        /// </summary>
        WindowEvent winEvent;
        /// <summary>
        /// _maximize_Click shows or hides maximizeBox2 on each click to switch the look of the
        /// maximize icon.
        /// </summary>
        Path maximizeBox2;
        Path maximizeBox1;
        Canvas maximizeCanvas;
        /// <summary>
        /// Occurs when the player is closed 
        /// </summary>
        public event EventHandler ClosedEvent;
        /// <summary>
        /// Occurs when trim cancel button is performed
        /// </summary>
        public event CancelEventHandler CancelEvent;
        /// <summary>
        /// Occurs when trim edit button is performed 
        /// </summary>
        public event TrimEventHandler TrimEvent;
        /// <summary>
        /// Created anew each time a clip is first set up in MediaOpened. The play, slider and trim
        /// handlers call its methods, so they rely on a clip having been opened; playerControl
        /// stays disabled until then.
        /// </summary>
        DispatcherTimer timer;
        double videoLength;
        static bool IsExpanded=false;
        string videoUrl = string.Empty;
        bool IsPlaying = false;
        bool isWindowResizing = false;
        bool fullScreen=false;
        bool isFullScreen = false;
        /// <summary>
        /// Segment bounds in ticks (100 ns units), for example 1,500 ms is 15,000,000 ticks. The
        /// trim slider handlers recompute both bounds together, while SetInPoint and SetOutPoint
        /// each set one of them.
        /// </summary>
        long StartTrim;
        long EndTrim;
        /// <summary>
        /// Ticks once a second while the window is full screen; secondCount counts the ticks since
        /// the controls last faded in.
        /// </summary>
        DispatcherTimer fadeTimer;
        int secondCount = 0;

        /// <summary>
        /// Signature of TrimEvent; the arguments carry the segment, the clip's local path, the
        /// progress control and this window.
        /// </summary>
        public delegate void TrimEventHandler(object sender, TrimEventArgs te);

        /// <summary>
        /// performs window setup
        /// </summary>
        private void WindowSetup()
        {
            // Runs from the Loaded handler because Template.FindName only finds parts after the
            // template has been applied, which has happened by Loaded.
            winEvent = new WindowEvent();
            _close = (Button)Template.FindName("PART_Close", this);
            _minimize = (Button)Template.FindName("PART_Minimize", this);
            _maximize = (Button)Template.FindName("PART_Maximize", this);
            maximizeBox1 = (Path)Template.FindName("maximizeBox1", this);
            maximizeBox2 = (Path)Template.FindName("maximizeBox2", this);
            maximizeCanvas = (Canvas)Template.FindName("maximizeCanvas", this);
            dragTarget = (Rectangle)Template.FindName("dragTarget", this);
            dragTarget.MouseLeftButtonDown += new MouseButtonEventHandler(dragTarget_MouseLeftButtonDown);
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

            #region Player Handlers

            playerControl.PlayButton.Click += new RoutedEventHandler(PlayButton_Click);
            playerControl.FullScreenButton.Click += new RoutedEventHandler(FullScreenButton_Click);
          
            // The position slider's thumb is reached through PART_Track in the slider's template,
            // so these handlers react to the user pressing and dragging the thumb rather than to
            // every value change.
            Thumb thumb = (playerControl.PositionSlider.Template.FindName("PART_Track", playerControl.PositionSlider) as Track).Thumb;
            thumb.MouseEnter += new MouseEventHandler(thumb_MouseEnter);
            thumb.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(thumb_PreviewMouseLeftButtonDown);
            thumb.DragCompleted += new DragCompletedEventHandler(thumb_DragCompleted);
            #region Trim Start Slider

            // The start and end sliders hold percentages of the clip length, 0 to 100, so these
            // defaults select the whole clip.
            playerControl.StartSlider.Value = 0;
            Thumb startThumb = (playerControl.StartSlider.Template.FindName("PART_Track", playerControl.StartSlider) as Track).Thumb;
            startThumb.DragCompleted += new DragCompletedEventHandler(startThumb_DragCompleted);
            #endregion
            #region Trim End Slider

            playerControl.EndSlider.Value = 100;
            Thumb endThumb = (playerControl.EndSlider.Template.FindName("PART_Track", playerControl.EndSlider) as Track).Thumb;
            endThumb.DragCompleted += new DragCompletedEventHandler(endThumb_DragCompleted);

            #endregion
            // With a one second interval and the secondCount > 2 check in fadeTimer_Tick, the
            // controls fade out on the third tick, about three seconds after the last fade in.
            fadeTimer = new DispatcherTimer();
            fadeTimer.Interval = TimeSpan.FromMilliseconds(1000);
            fadeTimer.Tick += new EventHandler(fadeTimer_Tick);
            // The whole control strip stays disabled until previewPlayer_MediaOpened enables it
            // for a loaded clip.
            playerControl.IsEnabled = false;
            #endregion
        }
        #region Window buttons and field events
        void _maximize_Click(object sender, RoutedEventArgs e)
        {
            // The second box of the icon is flipped on each click, and winEvent.Maximize is called
            // in both branches.
            if (maximizeBox2.Visibility == System.Windows.Visibility.Hidden)
            {
                maximizeBox2.Visibility = System.Windows.Visibility.Visible;
                maximizeCanvas.Width = 12;
                maximizeCanvas.Height = 10;
            }
            else
            {
                maximizeBox2.Visibility = System.Windows.Visibility.Hidden;
                maximizeCanvas.Width = 12;
                maximizeCanvas.Height = 10;
            }
            winEvent.Maximize(this);
        }
        void _minimize_Click(object sender, RoutedEventArgs e)
        {
            winEvent.Minimize(this);
        }
        void dragTarget_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A single click starts a window drag; a double click goes through maximize_Click,
            // which toggles the icon and calls winEvent.Maximize. The null arguments are fine
            // because _maximize_Click does not read them.
            if (e.ClickCount == 1)
            {
                this.DragMove();
            }
            else if (e.ClickCount > 1)
            {
                maximize_Click(null, null);
            }
        }
        void maximize_Click(object sender, RoutedEventArgs e)
        {
            _maximize_Click(sender, e);
        }
        void _close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        void VideoPlayer_Loaded(object sender, RoutedEventArgs e)
        {
            // Play stays disabled after setup until MediaOpened has a clip ready.
            WindowSetup();
            playerControl.PlayButton.IsEnabled = false;
        }
        #endregion
      
        public VideoPlayer()
        {
            // Loaded is hooked before InitializeComponent. The position slider is disabled until a
            // clip opens, and the progress control's visibility is watched so that hiding it
            // closes this window.
            this.Loaded += new RoutedEventHandler(VideoPlayer_Loaded);
            InitializeComponent();
            playerControl.PositionSlider.IsEnabled = false;
            trimProgressControl.IsVisibleChanged += new DependencyPropertyChangedEventHandler(trimProgressControl_IsVisibleChanged);
        }
        /// <summary>
        /// if trimming progress dialog visibility changes to false
        /// window closes 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
         void trimProgressControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                // Any exception from the cast or from Close is caught and dropped, so the
                // visibility change itself does not fail.
                bool visible = (bool)e.NewValue;
                if (!visible)
                    this.Close();
            }
            catch { }
        }
        #region Play Media
        /// <summary>
        /// Event Handler to stop the playing when the position slider is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void thumb_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Pressing the thumb pauses playback, unchecks Play and moves the video to the
            // slider's current value.
            IsPlaying = false;
            previewPlayer.Pause();
            playerControl.PlayButton.IsChecked = false;
            // The timer is stopped while the thumb is held so timer_Tick does not pull the slider
            // back to the playing position during a drag.
            timer.Stop();
            // Slider values are milliseconds because MediaOpened sets Maximum to the clip's
            // TotalMilliseconds. The int cast truncates, so 12,345.9 becomes a 12,345 ms position.
            int position = (int)playerControl.PositionSlider.Value;
            TimeSpan newposition = new TimeSpan(0, 0, 0, 0, position);
            previewPlayer.Position = newposition;
        }
        /// <summary>
        /// Event Handler to start the playing on clicking of PlayButton
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void PlayButton_Click(object sender, RoutedEventArgs e)
        {
            PlayStopVideo();
            // Marks the click handled so it goes no further along its route.
            e.Handled = true;
        }
        /// <summary>
        /// Function to play/stop the media element
        /// </summary>
        void PlayStopVideo()
        {
            // IsPlaying alone decides which way the toggle goes; other handlers set it to false
            // whenever they pause, so the next click plays again.
            if (IsPlaying)
            {
                IsPlaying = false;
                previewPlayer.Pause();
                playerControl.PlayButton.IsChecked = false; ;
                timer.Stop();
            }
            else
            {
                IsPlaying = true;
                previewPlayer.Play();
                playerControl.PlayButton.IsChecked = true;
                timer.Start();
            }
        }
        /// <summary>
        /// Sets the end time for the window being resized
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void endThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // EndSlider's percentage becomes the end of the highlighted selection in milliseconds:
            // 75 on a 200,000 ms clip gives 150,000 ms. Both trim bounds are then recomputed in
            // ticks, for example 75 × 10,000 × 200,000 / 100 = 1,500,000,000 ticks, which is 150
            // s.
            playerControl.PositionSlider.SelectionEnd = playerControl.EndSlider.Value * previewPlayer.NaturalDuration.TimeSpan.TotalMilliseconds / 100;
            StartTrim = Convert.ToInt64(playerControl.StartSlider.Value * TimeSpan.TicksPerMillisecond * previewPlayer.NaturalDuration.TimeSpan.TotalMilliseconds / 100);
            EndTrim = Convert.ToInt64(playerControl.EndSlider.Value * TimeSpan.TicksPerMillisecond * previewPlayer.NaturalDuration.TimeSpan.TotalMilliseconds / 100);
            // After either trim drag, the player and the position slider move to the segment's
            // start, not to the point that was dragged, so the preview begins at the start of the
            // segment.
            double newposition = playerControl.StartSlider.Value * previewPlayer.NaturalDuration.TimeSpan.TotalMilliseconds / 100;
            previewPlayer.Position = new TimeSpan(0, 0, 0, 0, (int)newposition);
            playerControl.PositionSlider.Value = newposition;
            // Play followed by Pause shows the frame at the new position; the button, the timer
            // and IsPlaying are then all left in the paused state.
            previewPlayer.Play();
            playerControl.PlayButton.IsChecked = false;
            previewPlayer.Pause();
            timer.Stop();
            IsPlaying = false;
        }
        /// <summary>
        /// Sets the start time for the window being resized
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void startThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // The same steps as endThumb_DragCompleted, except this one moves SelectionStart, so
            // the position slider highlights the chosen segment between the two handlers.
            playerControl.PositionSlider.SelectionStart = playerControl.StartSlider.Value * previewPlayer.NaturalDuration.TimeSpan.TotalMilliseconds / 100;
            StartTrim = Convert.ToInt64(playerControl.StartSlider.Value * TimeSpan.TicksPerMillisecond * previewPlayer.NaturalDuration.TimeSpan.TotalMilliseconds / 100);
            EndTrim = Convert.ToInt64(playerControl.EndSlider.Value * TimeSpan.TicksPerMillisecond * previewPlayer.NaturalDuration.TimeSpan.TotalMilliseconds / 100);
            double newposition = playerControl.StartSlider.Value * previewPlayer.NaturalDuration.TimeSpan.TotalMilliseconds / 100;
            previewPlayer.Position = new TimeSpan(0, 0, 0, 0, (int)newposition);
            playerControl.PositionSlider.Value = newposition;
            previewPlayer.Play();
            playerControl.PlayButton.IsChecked = false;
            previewPlayer.Pause();
            timer.Stop();
            IsPlaying = false;
        }
        #endregion
        /// <summary>
        /// Opens the source and Starts the timer for playing the video
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void previewPlayer_MediaOpened(object sender, RoutedEventArgs e)
        {
            // Changing the size for full screen or back sets isWindowResizing; only openVideo
            // clears it. Until then a later MediaOpened skips this setup, so the timer and the
            // volume handler are not created or attached a second time.
            if (!isWindowResizing)
            {
                // Without a known duration, Maximum and the trim bounds keep whatever values they
                // had before.
                if (previewPlayer.NaturalDuration.HasTimeSpan)
                {
                    playerControl.PositionSlider.Maximum = previewPlayer.NaturalDuration.TimeSpan.TotalMilliseconds;
                    StartTrim = 0;
                    // The whole clip is selected in ticks: a 90,000 ms clip gives an EndTrim of
                    // 900,000,000.
                    EndTrim = Convert.ToInt64(previewPlayer.NaturalDuration.TimeSpan.TotalMilliseconds * TimeSpan.TicksPerMillisecond);
                    // The time text is set here only for clips longer than 15 minutes; for other
                    // clips it first appears on a timer tick. Minutes and Seconds are TimeSpan
                    // components, so a clip of 1:15:30 reads 15:30.
                    if (previewPlayer.NaturalDuration.TimeSpan.TotalMinutes > 15)
                    {
                        playerControl.DurationTextBlock.Text = "00:00/" + previewPlayer.NaturalDuration.TimeSpan.Minutes.ToString("00") + ":" + previewPlayer.NaturalDuration.TimeSpan.Seconds.ToString("00");
                    }
                }
                // Whether the slider can be used follows the player element's IsLoaded state.
                playerControl.PositionSlider.IsEnabled = previewPlayer.IsLoaded;
                // The previous clip's timer is stopped before it is replaced.
                if (timer != null)
                    timer.Stop();
                // With a 1 ms interval the timer ticks as often as the dispatcher allows, so the
                // slider and the text follow playback closely.
                timer = new DispatcherTimer();
                timer.Interval = TimeSpan.FromMilliseconds(1);
                timer.Tick += new EventHandler(timer_Tick);
                // Play, then starting the timer, then Pause leaves the first frame on screen with
                // the clip paused. The timer keeps running, so the slider keeps tracking the
                // position.
                previewPlayer.Play();
                timer.Start();
                previewPlayer.Pause();
                // The handler is removed before it is added, so it stays attached only once when a
                // new clip is set up. Setting 0.5 runs it if the slider was not already at 0.5,
                // giving a volume of log10(5) ≈ 0.70.
                this.playerControl.volume.ValueChanged -= new RoutedPropertyChangedEventHandler<Double>(volume_ValueChanged);
                this.playerControl.volume.ValueChanged += new RoutedPropertyChangedEventHandler<Double>(volume_ValueChanged);
                this.playerControl.volume.Value = 0.5;
                playerControl.IsEnabled = true;
                playerControl.PlayButton.IsEnabled = true;
            }
        }
        /// <summary>
        /// Changes the position of the media element ,when the position slider value changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void sliderTime_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Any change to the slider value pauses the player and moves it to that millisecond.
            previewPlayer.Pause();
            IsPlaying = false;
            int position = (int)playerControl.PositionSlider.Value;
            TimeSpan newposition = new TimeSpan(0, 0, 0, 0, position);
            previewPlayer.Position = newposition;
            // Builds "mm:ss/mm:ss": a position of 83,500 ms on a 200,000 ms clip reads
            // 01:23/03:20.
            playerControl.DurationTextBlock.Text = newposition.Minutes.ToString("00") + ":" + newposition.Seconds.ToString("00") + "/" + previewPlayer.NaturalDuration.TimeSpan.Minutes.ToString("00") + ":" + previewPlayer.NaturalDuration.TimeSpan.Seconds.ToString("00");
        }
        /// <summary>
        /// Event Handler for the timer tick event ,changes the position slider value as per the current position and also sets the text
        /// for the duration label
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void timer_Tick(object sender, EventArgs e)
        {
            // Each tick sets the slider to the player's position in milliseconds.
            playerControl.PositionSlider.Value = previewPlayer.Position.TotalMilliseconds;
            if (previewPlayer.NaturalDuration.HasTimeSpan)
            {
               
                // Playback stops once it reaches the end point, given as the percentage on
                // EndSlider converted to milliseconds. This keeps the preview inside the chosen
                // segment. IsPlaying is reset too, so the next PlayStopVideo call plays again.
                if (previewPlayer.Position.TotalMilliseconds >= playerControl.EndSlider.Value * previewPlayer.NaturalDuration.TimeSpan.TotalMilliseconds / 100)
                {
                    IsPlaying = false;
                    previewPlayer.Pause();
                    timer.Stop();
                    playerControl.PlayButton.IsChecked = false;
                }
                // The text shows the current position over the total length in the same
                // mm:ss/mm:ss form as the slider handlers.
                playerControl.DurationTextBlock.Text = previewPlayer.Position.Minutes.ToString("00") + ":" + previewPlayer.Position.Seconds.ToString("00") + "/" + previewPlayer.NaturalDuration.TimeSpan.Minutes.ToString("00") + ":" + previewPlayer.NaturalDuration.TimeSpan.Seconds.ToString("00");
            }
        }
       
        void previewPlayer_MediaEnded(object sender, RoutedEventArgs e)
        {
            // Stop returns the player to the start, and the slider is reset to 0 to match.
            previewPlayer.Stop();
            playerControl.PlayButton.IsChecked = false;
            IsPlaying = false;
            playerControl.PositionSlider.Value = 0;
        }
        /// <summary>
        /// Event Handler for the Sliders mouse enter event.
        /// Changes the current position slider value as per the mouse position
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void thumb_MouseEnter(object sender, MouseEventArgs e)
        {
            // Only acts when the pointer enters the thumb with the left button already held and
            // nothing has captured the mouse.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (e.MouseDevice.Captured == null)
                {
                    // A MouseLeftButtonDown raised on the thumb lets it begin dragging, as if the
                    // press had started on it.
                    MouseButtonEventArgs args = new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, MouseButton.Left);
                    args.RoutedEvent = UIElement.MouseLeftButtonDownEvent;
                    (sender as Thumb).RaiseEvent(args);
                    int position = (int)playerControl.PositionSlider.Value;
                    TimeSpan newposition = new TimeSpan(0, 0, 0, 0, position);
                    previewPlayer.Position = newposition;
                    // Play then Pause shows the frame at the new position and stays paused.
                    previewPlayer.Play();
                    previewPlayer.Pause();
                }
            }
        }
        /// <summary>
        /// Opens the video at the current position
        /// </summary>
        /// <param name="source"></param>
        public void openVideo(Uri source)
        {
            // Any earlier media is closed before the new source is set.
            if (previewPlayer.IsInitialized)
            {
                previewPlayer.Close();
            }
            // Any earlier media is closed first, so the new source opens fresh and raises
            // MediaOpened again, which sets it up even after a full screen change.
            isWindowResizing = false;
            previewPlayer.Source = source;
            previewPlayer.Pause();
            // The placeholder image is hidden once a clip has been assigned.
            playerImage.Visibility = System.Windows.Visibility.Hidden;
        }
        void previewPlayer_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            // Only the error message is shown; for a first clip the controls stay disabled, since
            // MediaOpened never runs to enable them.
            MessageBox.Show(e.ErrorException.Message);
        }
      
        /// <summary>
        /// Changes the position of the media element when the position slider is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void thumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // The play button is unchecked and the text updated; IsPlaying was already cleared
            // when the thumb was pressed.
            int position = (int)playerControl.PositionSlider.Value;
            TimeSpan newposition = new TimeSpan(0, 0, 0, 0, position);
            previewPlayer.Position = newposition;
            playerControl.PlayButton.IsChecked = false;
            playerControl.DurationTextBlock.Text = newposition.Minutes.ToString("00") + ":" + newposition.Seconds.ToString("00") + "/" + previewPlayer.NaturalDuration.TimeSpan.Minutes.ToString("00") + ":" + previewPlayer.NaturalDuration.TimeSpan.Seconds.ToString("00");
        }

        /// <summary>
        /// Empty handlers; they do nothing with the event.
        /// </summary>
        void SetOutButton_MouseDown(object sender, MouseButtonEventArgs e)
        { }
        void SetInButton_MouseDown(object sender, MouseButtonEventArgs e)
        { }
        /// <summary>
        /// Sets the in point for the window being resized
        /// </summary>
        /// <param name="start"></param>
        public void SetInPoint(double start)
        {
            // Takes milliseconds. Convert.ToInt64 rounds to the nearest whole number, with halves
            // going to the even one, before the value is scaled to ticks: 1,234.5 becomes 1,234,
            // which is 12,340,000 ticks, and 1,235.5 becomes 1,236. The next trim slider drag
            // recomputes and replaces this value.
            StartTrim = Convert.ToInt64(start)*TimeSpan.TicksPerMillisecond;
        }
        /// <summary>
        /// Sets the out point for the window being resized
        /// </summary>
        /// <param name="end"></param>
        public void SetOutPoint(double end)
        {
            // Same conversion as SetInPoint: milliseconds are rounded to an integer and multiplied
            // by 10,000 ticks per millisecond.
            EndTrim = Convert.ToInt64(end) * TimeSpan.TicksPerMillisecond;
        }
       
        #region Player controls
        /// <summary>
        /// Restores the player from full screen when Escape is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void previewPlayer_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape puts back the windowed layout from full screen, restoring the same size,
            // position and buttons as the full screen button's exit path.
            if (e.Key == Key.Escape)
            {
                // The playback position is taken from the slider before the layout changes and
                // applied again after.
                int position = (int)playerControl.PositionSlider.Value;
                TimeSpan newposition = new TimeSpan(0, 0, 0, 0, position);
                IntPtr controlHandle = new System.Windows.Interop.WindowInteropHelper(this).Handle;
                double screenwidth = 0.0;
                double screenheight = 0.0;
                // Screen.FromHandle picks the monitor that holds this window. Its size comes from
                // SystemParameters on the primary screen and from Bounds on any other screen.
                System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromHandle(controlHandle);
                if (screen.Primary)
                {
                    screenheight = System.Windows.SystemParameters.PrimaryScreenHeight;
                    screenwidth = System.Windows.SystemParameters.PrimaryScreenWidth;
                }
                else
                {
                    System.Drawing.Rectangle rect = screen.Bounds;
                    screenwidth = rect.Width;
                    screenheight = rect.Height;
                }
                // isFullScreen is cleared before FadeIn, so FadeIn does not start fadeTimer again,
                // and the timer is stopped further down as well.
                isFullScreen = false;
                FadeIn();
                this.WindowState = System.Windows.WindowState.Normal;
                this.Background = Brushes.White;
                PlayerRectangle.Visibility = System.Windows.Visibility.Visible;
                // The windowed player is a fixed 657 × 368, with previewControl placed on the
                // canvas at (0, 245).
                previewPlayer.Height = 368;
                previewPlayer.Width = 657;
                previewPlayer.Margin = new Thickness(0.25, -1, 0, 0);
                previewPlayer.HorizontalAlignment = HorizontalAlignment.Center;
                previewPlayer.VerticalAlignment = VerticalAlignment.Top;
                previewPlayer.Position = newposition;
                previewPlayer.Stretch = Stretch.Uniform;
                isWindowResizing = true;
                Canvas.SetLeft(previewControl, 0);
                Canvas.SetTop(previewControl, 245);
                playerControl.Margin = new Thickness(0, 0, 0, 0);
                fadeTimer.Stop();
                fadeTimer.IsEnabled = false;
                this.TrimVideoButton.Visibility = System.Windows.Visibility.Visible;
                this.CancelButton.Visibility = System.Windows.Visibility.Visible;
                // Removing handlers works with new delegates because they match the same method on
                // this instance; with them gone, mouse movement no longer fades the controls in
                // windowed mode.
                previewPlayer.MouseLeave -= new MouseEventHandler(previewPlayer_MouseLeave);
                previewPlayer.MouseEnter -= new MouseEventHandler(previewPlayer_MouseEnter);
                previewPlayer.MouseMove -= new MouseEventHandler(previewPlayer_MouseMove);
                e.Handled = true;
            }
        }
        /// <summary>
        /// Event handler for the full screen button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void FullScreenButton_Click(object sender, RoutedEventArgs e)
        {
            // The playback position is read from the slider first so it can be put back after the
            // layout is resized.
            int position = (int)playerControl.PositionSlider.Value;
            TimeSpan newposition = new TimeSpan(0, 0, 0, 0, position);
            IntPtr controlHandle = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            double screenwidth = 0.0;
            double screenheight = 0.0;
            System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromHandle(controlHandle);
            if (screen.Primary)
            {
                screenheight = SystemParameters.PrimaryScreenHeight;
                screenwidth = SystemParameters.PrimaryScreenWidth;
            }
            else
            {
                System.Drawing.Rectangle rect = screen.Bounds;
                screenwidth = rect.Width;
                screenheight = rect.Height;
            }
            // isFullScreen decides which way the button goes: entering full screen or leaving it.
            if (!isFullScreen)
            {
                this.WindowStyle = System.Windows.WindowStyle.None;
                this.WindowState = System.Windows.WindowState.Maximized;
                this.Background = Brushes.Black;
                PlayerRectangle.Visibility = System.Windows.Visibility.Hidden;
                previewPlayer.Height = screenheight;
                previewPlayer.Width = screenwidth;
                previewPlayer.Stretch = Stretch.Uniform;
                // The left margin moves the enlarged player across so it sits over the screen: on
                // a 1920 wide screen it is -960 + 328 = -632.
                previewPlayer.Margin = new Thickness(-screenwidth / 2 + (656 / 2), 0, 0, 0);
                previewPlayer.HorizontalAlignment = HorizontalAlignment.Center;
                previewPlayer.VerticalAlignment = VerticalAlignment.Center;
                previewPlayer.Position = newposition;
                isWindowResizing = true;
                isFullScreen = true;

                // The control strip is pushed down by the screen height minus 440, which is 640 on
                // a 1080 high screen.
                playerControl.Margin = new Thickness(0, screenheight - 440, 0, 0);
                this.TrimVideoButton.Visibility = System.Windows.Visibility.Hidden;
                this.CancelButton.Visibility = System.Windows.Visibility.Hidden;
                // The fade handlers are attached only in full screen and removed again on the way
                // out, so each entry adds them a single time.
                previewPlayer.MouseMove += new MouseEventHandler(previewPlayer_MouseMove);
                previewPlayer.MouseEnter += new MouseEventHandler(previewPlayer_MouseEnter);
                previewPlayer.MouseLeave += new MouseEventHandler(previewPlayer_MouseLeave);
            }
            else
            {
                // The flag is cleared before FadeIn, so the fade timer is not started again; the
                // timer is then stopped, and the controls end fully opaque.
                isFullScreen = false;
                FadeIn();
                fadeTimer.Stop();
                fadeTimer.IsEnabled = false;
                this.WindowStyle = System.Windows.WindowStyle.SingleBorderWindow;
                this.WindowState = System.Windows.WindowState.Normal;
                this.Background = Brushes.White;
                PlayerRectangle.Visibility = System.Windows.Visibility.Visible;
                previewPlayer.Height = 368;
                previewPlayer.Width = 657;
                previewPlayer.Margin = new Thickness(0.25, -1, 0, 0);
                previewPlayer.HorizontalAlignment = HorizontalAlignment.Center;
                previewPlayer.VerticalAlignment = VerticalAlignment.Top;
                previewPlayer.Position = newposition;
                previewPlayer.Stretch = Stretch.Uniform;
                isWindowResizing = true;
                Canvas.SetLeft(previewControl, 0);
                Canvas.SetTop(previewControl, 245);
                playerControl.Margin = new Thickness(0, 0, 0, 0);
                this.TrimVideoButton.Visibility = System.Windows.Visibility.Visible;
                this.CancelButton.Visibility = System.Windows.Visibility.Visible;
                previewPlayer.MouseLeave -= new MouseEventHandler(previewPlayer_MouseLeave);
                previewPlayer.MouseEnter -= new MouseEventHandler(previewPlayer_MouseEnter);
                previewPlayer.MouseMove -= new MouseEventHandler(previewPlayer_MouseMove);
                playerControl.Opacity = 1;
            }
        }
        /// <summary>
        /// Player mouse move event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void previewPlayer_MouseMove(object sender, MouseEventArgs e)
        {
            // Only reacts once the controls have faded out, when secondCount has reached 3 and the
            // timer is stopped. Movement while the controls are showing does not restart the
            // countdown.
            if (secondCount > 2)
            {
                secondCount = 0;
                FadeIn();
            }
        }
        /// <summary>
        /// Player mouse leave event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void previewPlayer_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the player fades the controls out at once, whatever the countdown stands at.
            FadeOut();
        }
        /// <summary>
        /// Player mouse enter event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void previewPlayer_MouseEnter(object sender, MouseEventArgs e)
        {
            // Entering the player fades the controls in and, in full screen, restarts the
            // three-tick countdown.
            FadeIn();
        }
        void VolumeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
           
        }
        void volume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Maps the slider value logarithmically: 0.5 gives log10(5) ≈ 0.70, 1.0 gives 1.0 and
            // 0.1 gives 0.
            previewPlayer.Volume = (Math.Log10(e.NewValue * 10));
        }
        #endregion
        
        /// <summary>
        /// Performs the trimming for the video on Trim button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void EditVideoButton_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when no TrimEvent handler is attached. An empty segment is refused with
            // a message and raises no event.
            if (TrimEvent != null)
            {
                    previewPlayer.Pause();
                    if(StartTrim==EndTrim)
                    {
                        MessageBox.Show("Start and End points are equal. Please select a segment");
                        return;
                    }
                    // Reversed bounds are swapped, so a start of 5 s and an end of 2 s become
                    // 20,000,000 to 50,000,000 ticks.
                    if (StartTrim > EndTrim)
                    {
                        long temp = StartTrim;
                        StartTrim = EndTrim;
                        EndTrim = temp;
                    }
                    
                    // The progress control is passed to the handler; hiding it later closes this
                    // window through trimProgressControl_IsVisibleChanged.
                    TrimEventArgs tevent = new TrimEventArgs(StartTrim, EndTrim, previewPlayer.Source.LocalPath,this.trimProgressControl,this);
                    TrimEvent(this, tevent);
            }
        }
        void UploadVideoButton_Click(object sender, RoutedEventArgs e)
        {
            // Integer division gives whole minutes, so a 20 min 59 s segment counts as 20 and goes
            // to the upload dialog, while 21 minutes shows the trim message.
            long length = ((EndTrim - StartTrim) / TimeSpan.TicksPerMinute);
            if (length > 20)
            {
                TrimVideoMessageDialog dlg = new TrimVideoMessageDialog();
                bool? result = dlg.ShowDialog();
                if (result == true)
                {
                    // When the message dialog is confirmed, the trim sliders are shown so a
                    // shorter segment can be picked.
                    this.playerControl.StartSlider.Visibility = System.Windows.Visibility.Visible;
                    this.playerControl.EndSlider.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else
            {
                // Segments of up to 20 whole minutes open the upload destination dialog.
                UploadDestinationControl udc = new UploadDestinationControl();
                bool? result = udc.ShowDialog();
                if (result == true)
                {
                }
            }
        }
        /// <summary>
        /// Cancels the trimming on Cancel Button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Subscribers are told of the cancel with the text "trim" before the window closes.
            CancelEvent(this,"trim");
            this.Close();
        }
        /// <summary>
        /// Provides a fadein animation for the player controls
        /// </summary>
        void FadeIn()
        {
            // Each call builds a new one second storyboard that animates playerControl's Opacity
            // from 0 to 1. Begin(this) finds the control by name in this window's name scope.
            Storyboard playButtonFadeIn = new Storyboard();
            TimeSpan duration = new TimeSpan(0, 0, 1);
            DoubleAnimation animFadeIn = new DoubleAnimation();
            animFadeIn.From = 0.0;
            animFadeIn.To = 1.0;
            animFadeIn.Duration = new Duration(duration);
            Storyboard.SetTargetName(animFadeIn, playerControl.Name);
            Storyboard.SetTargetProperty(animFadeIn, new PropertyPath(FrameworkElement.OpacityProperty));
            playButtonFadeIn.Children.Add(animFadeIn);
            playButtonFadeIn.Begin(this);
            // In full screen the countdown is restarted, so the controls fade out again after
            // about three seconds.
            if (isFullScreen)
            {
                fadeTimer.IsEnabled = true;
             
                fadeTimer.Start();
                secondCount = 0;
            }
        }
        /// <summary>
        /// Timer Tick event handler to for the fadeout animation after 2 seconds
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void fadeTimer_Tick(object sender, EventArgs e)
        {
            // Counts seconds since the last fade in; on the third tick the timer stops and the
            // controls fade out, leaving secondCount at 3 for previewPlayer_MouseMove to check.
            secondCount++;
            if (secondCount > 2)
            {
                fadeTimer.Stop();
                fadeTimer.IsEnabled = false;
                FadeOut();
            }
        }
        /// <summary>
        /// Provides a fadeout animation for the player controls
        /// </summary>
        void FadeOut()
        {
            // Mirror of FadeIn, animating Opacity from 1 to 0 over one second, without touching
            // fadeTimer.
            Storyboard playButtonFadeOut = new Storyboard();
            TimeSpan duration = new TimeSpan(0, 0, 1);
            DoubleAnimation animFadeOut = new DoubleAnimation();
            animFadeOut.From = 1.0;
            animFadeOut.To = 0.0;
            animFadeOut.Duration = new Duration(duration);
            Storyboard.SetTargetName(animFadeOut, playerControl.Name);
            Storyboard.SetTargetProperty(animFadeOut, new PropertyPath(FrameworkElement.OpacityProperty));
            playButtonFadeOut.Children.Add(animFadeOut);
            playButtonFadeOut.Begin(this);
        }
    }
}
