/*
 * Window for viewing and editing a YouTube video's metadata, with the same custom chrome handling
 * as the login window: WindowSetup runs on Loaded to wire the template's close, minimize, maximize
 * and drag parts. Assigning EditedVideoItem makes it the data context of the metadata grid. The
 * Edit and Save buttons toggle each other and switch the title and tags boxes between editable and
 * read-only.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace MireNia
{
    public partial class YouTubeMetadataControl : Window
    {
        #region Window Setup

        private WindowEvent winEvent;

        private Button _close;
        private Button _minimize;
        private Button _maximize;

        private Path maximizeBox2;
        private Path maximizeBox1;
        private Canvas maximizeCanvas;
        private Rectangle dragTarget;

        /// <summary>
        /// Provide functionality to the custom chrome assets in MainWindow's default style
        /// </summary>
        private void WindowSetup()
        {
            winEvent = new WindowEvent();
            _close = (Button)this.Template.FindName("PART_Close", this);
            _minimize = (Button)this.Template.FindName("PART_Minimize", this);
            _maximize = (Button)this.Template.FindName("PART_Maximize", this);

            maximizeBox1 = (Path)this.Template.FindName("maximizeBox1", this);
            maximizeBox2 = (Path)this.Template.FindName("maximizeBox2", this);
            maximizeCanvas = (Canvas)this.Template.FindName("maximizeCanvas", this);
            dragTarget = (Rectangle)this.Template.FindName("dragTarget", this);
            // Unlike the buttons, dragTarget is not null-checked, so the template must contain a
            // rectangle with that name.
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

        }

        private void _maximize_Click(object sender, RoutedEventArgs e)
        {
            // Each click flips the second box path's visibility, switching the maximize icon
            // between its two looks before the window state is changed.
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
            // One press drags the window; a double click routes to the maximize handler with null
            // arguments, which it does not read.
            if (e.ClickCount == 1)
            {
                this.DragMove();
            }
            else if (e.ClickCount > 1)
            {
                maximize_Click(null, null);
            }
        }

        private void maximize_Click(object sender, RoutedEventArgs e)
        {
            _maximize_Click(sender, e);
        }

        private void _close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion

        public YouTubeVideoInfo EditedVideoItem
        {
            get { return editedVideoItem; }
            set
            {
                editedVideoItem = value;
                // The grid's bindings resolve against this item; MetadataGrid exists once
                // InitializeComponent has run in the constructor, so the property can be set any
                // time after construction.
                MetadataGrid.DataContext = editedVideoItem;
            }
        }

        private YouTubeVideoInfo editedVideoItem;

        private void YouTubeMetadataControl_Loaded(object sender, RoutedEventArgs e)
        {
            WindowSetup();
        }


        public YouTubeMetadataControl()
        {
            this.Loaded += new RoutedEventHandler(YouTubeMetadataControl_Loaded);
            InitializeComponent();
        }

        private void editMetadataButton_Click(object sender, RoutedEventArgs e)
        {
            // Edit and Save are kept mutually exclusive: Edit turns itself off and Save on before
            // the fields are opened.
            editMetadataButton.IsEnabled = false;
            saveMetadataButton.IsEnabled = true;
            enableMetadataFields();
        }

        public void enableMetadataFields()
        {
            // Only title and tags become editable; file name and duration stay as they were.
            titleTextBox.IsEnabled = true;
            tagsTextBox.IsEnabled = true;
        }

        public void disableMetadataFields()
        {
            // All four fields are disabled, including file name and duration, which editing never
            // enables.
            fileNameTextBox.IsEnabled = false;
            durationTextBox.IsEnabled = false;
            titleTextBox.IsEnabled = false;
            tagsTextBox.IsEnabled = false;
        }

        private void saveMetadataButton_Click(object sender, RoutedEventArgs e)
        {
            // Save copies no values itself; it only returns the controls to read-only and lets
            // Edit be pressed again.
            editMetadataButton.IsEnabled = true;
            disableMetadataFields();
            saveMetadataButton.IsEnabled = false;
        }

    }
}
