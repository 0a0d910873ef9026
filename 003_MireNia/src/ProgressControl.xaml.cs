/*
 * A progress display drawn from named bar elements part0 to part9, plus an event-argument type
 * that carries the details of a trim job. ProgressControl has two modes chosen by IsIndeterminate:
 * true runs the looping storyboard "ani1", and false stops it and shows bars for Value through
 * setButton. The Value and IsIndeterminate setters redraw straight away, while the Loaded handler
 * applies whichever mode was set before the resources were ready. TrimEventArgs bundles a
 * segment's start and end, the input file path, the progress control to update and the player
 * window involved.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace MireNia
{
    /// <summary>
    /// Carries one trim request: the segment bounds as longs, the file path, and the progress
    /// control and player window the handler can report to.
    /// </summary>
    public class TrimEventArgs : EventArgs
    {
        private long start;
        private long end;
        private string filePath;
        private ProgressControl trimProgressControl;
        private VideoPlayer playerWindow;

        public long Start
        {
            get { return start; }
            set { start = value; }
        }
        public long End
        {
            get { return end; }
            set { end = value; }
        }
        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }
        public ProgressControl TrimProgressControl
        {
            get { return trimProgressControl; }
            set { trimProgressControl = value; }
        }
        public VideoPlayer PlayerWindow
        {
            get { return playerWindow; }
            set { playerWindow = value; }
        }

        public TrimEventArgs(long segmentStart, long segmentEnd, string inputFilePath, ProgressControl progressControl, VideoPlayer trimPlayerWindow)
        {
            this.start = segmentStart;
            this.end = segmentEnd;
            this.filePath = inputFilePath;
            this.trimProgressControl = progressControl;
            this.playerWindow = trimPlayerWindow;
        }
    }
    
    /// <summary>
    /// Interaction logic for ProgressControl.xaml
    /// </summary>
    public partial class ProgressControl : UserControl
    {
        /// <summary>
        /// Storyboard taken from the control's resources; it is read again before each use because
        /// a setter can run before Loaded.
        /// </summary>
        private Storyboard ani1;
        /// <summary>
        /// Records whether the storyboard was last started (true) or stopped (false).
        /// </summary>
        bool isStart;

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(int), typeof(ProgressControl), new UIPropertyMetadata(0));

        public ProgressControl()
        {
            InitializeComponent();
            isStart = false;

            this.Loaded += ProgressControl_Loaded;
        }

        /// <summary>
        /// Runs once the control is in the tree, applying whichever mode IsIndeterminate holds at
        /// that point, so values set in XAML are drawn once the resources can be read.
        /// </summary>
        void ProgressControl_Loaded(object sender, RoutedEventArgs e)
        {
            ani1 = (Storyboard)this.Resources["ani1"];
            if (IsIndeterminate)
            {
                isStart = true;
                ani1.Begin();
            }
            else
            {
                isStart = false;
                ani1.Stop();
                setButton(Value);
            }
        }

        /// <summary>
        /// Collapses every bar, then shows them by threshold. Example: 45 shows part0 (at 0 or
        /// more), part1 (20), part2 (30) and part3 (40), while part4 to part9 stay collapsed. 10
        /// shows only part0, 100 or more shows all ten, and any negative value leaves all of them
        /// hidden.
        /// </summary>
        private void setButton(double value)
        {
            part1.Visibility = System.Windows.Visibility.Collapsed;
            part1.Visibility = System.Windows.Visibility.Collapsed;
            part2.Visibility = System.Windows.Visibility.Collapsed;
            part3.Visibility = System.Windows.Visibility.Collapsed;
            part4.Visibility = System.Windows.Visibility.Collapsed;
            part5.Visibility = System.Windows.Visibility.Collapsed;
            part6.Visibility = System.Windows.Visibility.Collapsed;
            part7.Visibility = System.Windows.Visibility.Collapsed;
            part8.Visibility = System.Windows.Visibility.Collapsed;
            part9.Visibility = System.Windows.Visibility.Collapsed;
            part0.Visibility = System.Windows.Visibility.Collapsed;

            // part9 is made visible only in this branch, so it appears only at 100 or more.
            if (value >= 100)
            {
                part1.Visibility = System.Windows.Visibility.Visible;
                part2.Visibility = System.Windows.Visibility.Visible;
                part3.Visibility = System.Windows.Visibility.Visible;
                part4.Visibility = System.Windows.Visibility.Visible;
                part5.Visibility = System.Windows.Visibility.Visible;
                part6.Visibility = System.Windows.Visibility.Visible;
                part7.Visibility = System.Windows.Visibility.Visible;
                part8.Visibility = System.Windows.Visibility.Visible;
                part9.Visibility = System.Windows.Visibility.Visible;
                part0.Visibility = System.Windows.Visibility.Visible;
            }
            if (value >= 90)
            {
                part8.Visibility = System.Windows.Visibility.Visible;
            }
            if (value >= 80)
            {
                part7.Visibility = System.Windows.Visibility.Visible;
            }
            if (value >= 70)
            {
                part6.Visibility = System.Windows.Visibility.Visible;
            }
            if (value >= 60)
            {
                part5.Visibility = System.Windows.Visibility.Visible;
            }
            if (value >= 50)
            {
                part4.Visibility = System.Windows.Visibility.Visible;
            }
            if (value >= 40)
            {
                part3.Visibility = System.Windows.Visibility.Visible;
            }
            if (value >= 30)
            {
                part2.Visibility = System.Windows.Visibility.Visible;
            }
            if (value >= 20)
            {
                part1.Visibility = System.Windows.Visibility.Visible;
            }
            if (value >= 0)
            {
                part0.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private int _value;

        /// <summary>
        /// The getter reads the dependency property, but only this setter redraws the bars. A value
        /// written with SetValue directly, as a binding does, reaches the property without calling
        /// setButton.
        /// </summary>
        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set
            {
                this.SetValue(ValueProperty, value);
                _value = value;
                setButton(value);
            }
        }

        /// <summary>
        /// True starts the storyboard. False stops it and redraws the bars from Value so the static
        /// display returns. The storyboard is fetched here too, as this can run before Loaded.
        /// </summary>
        private void startAnimation(bool value)
        {
            ani1 = (Storyboard)this.Resources["ani1"];
            if (value)
            {
                isStart = true;
                ani1.Begin();
            }
            else
            {
                isStart = false;
                ani1.Stop();
                setButton(Value);
            }
        }

        public static readonly DependencyProperty IsIndeterminateProperty = DependencyProperty.Register("IsIndeterminate", typeof(bool), typeof(ProgressControl), new UIPropertyMetadata(false));

        /// <summary>
        /// The setter stores the flag and starts or stops the storyboard at once, so switching
        /// modes at run time takes effect without waiting for Loaded.
        /// </summary>
        public bool IsIndeterminate
        {
            get { return (bool)GetValue(IsIndeterminateProperty); }
            set
            {
                this.SetValue(IsIndeterminateProperty, value);
                startAnimation(value);
            }
        }
    }
}
