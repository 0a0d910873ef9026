/*
 * A custom-chrome dialog that collects the title and tags for a video being imported, with its
 * form bound to a VideoItem through DataContext. On save it rejects titles already in the database
 * and clears leftover .wmv/.png files of that name from the application's Videos and Thumbs
 * folders. It then fills in the video and thumbnail paths and raises ImportVideoEvent, so a
 * handler can read TargetVideoPath and ThumbnailPath before the dialog returns true. Template
 * parts such as the close button and the drag area are looked up once the window has loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace MireNia
{
    /// <summary>
    /// Interaction logic for ImportVideoMetadataControl.xaml
    /// </summary>
    public partial class ImportVideoMetadataControl : Window
    {
        private Button _close;
        private Button _minimize;
        private Button _maximize;
        private Rectangle dragTarget;
        private WindowEvent winEvent;
        private System.Windows.Shapes.Path maximizeBox2;
        private System.Windows.Shapes.Path maximizeBox1;
        private Canvas maximizeCanvas;

        private VideoItem newVideoItem;
        /// <summary>
        /// Replacing the item also resets DataContext, so the form's bindings follow the new object
        /// instead of the one built in the constructor.
        /// </summary>
        public VideoItem NewVideoItem
        {
            set 
            { 
                newVideoItem = value;
                this.DataContext = newVideoItem;
            }
            get 
            { 
                return newVideoItem; 
            }
        }

        EventHandler importVideoEvent;
        /// <summary>
        /// Explicit add/remove over the private delegate importVideoEvent, so only this class can raise the
        /// event.
        /// </summary>
        public event EventHandler ImportVideoEvent
        {
            add { importVideoEvent += value; }
            remove { importVideoEvent -= value; }
        }

        public ImportVideoMetadataControl()
        {
            // WindowSetup runs from Loaded because the template parts only exist once the template
            // has been applied.
            this.Loaded += new RoutedEventHandler(ImportVideoMetadataControl_Loaded);
            InitializeComponent();
            // Start with an empty item whose Video, Tags and UploadedTo are non-null and whose
            // date is today, so the bindings have objects to work on.
            newVideoItem = new VideoItem();
            newVideoItem.Video = new Videos();
            newVideoItem.Tags = new List<string>();
            newVideoItem.UploadedTo = new List<string>();
            newVideoItem.Video.VideoDate = DateTime.Today;

            this.DataContext = newVideoItem;

            applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Both folders end with a backslash and sit under the roaming AppData folder;
            // saveMetadataButton_Click combines them with <title>.wmv and <title>.png.
            videosFolder = System.IO.Path.Combine(applicationDataPath, "Dorbelor\\Videos\\");
            thumbFolder = System.IO.Path.Combine(applicationDataPath, "Dorbelor\\Thumbs\\");
        }

        string applicationDataPath;
        string videosFolder;
        string thumbFolder;
        string targetVideoPath;
        string sourceVideoPath;
        string thumbnailPath;

        public string VideosFolder
        {
            get { return videosFolder; }
            set { videosFolder = value; }
        }

        public string TargetVideoPath
        {
            get { return targetVideoPath; }
            set { targetVideoPath = value; }
        }

        public string SourceVideoPath
        {
            get { return sourceVideoPath; }
            set { sourceVideoPath = value; }
        }

        public string ThumbnailPath
        {
            get { return thumbnailPath; }
            set { thumbnailPath = value; }
        }

        private void WindowSetup()
        {
            winEvent = new WindowEvent();
            _close = (Button)this.Template.FindName("PART_Close", this);
            _minimize = (Button)this.Template.FindName("PART_Minimize", this);
            _maximize = (Button)this.Template.FindName("PART_Maximize", this);

            maximizeBox1 = (System.Windows.Shapes.Path)this.Template.FindName("maximizeBox1", this);
            maximizeBox2 = (System.Windows.Shapes.Path)this.Template.FindName("maximizeBox2", this);
            maximizeCanvas = (Canvas)this.Template.FindName("maximizeCanvas", this);

            dragTarget = (Rectangle)this.Template.FindName("dragTarget", this);
            // The drag rectangle stands in for a title bar: one click drags the window and a
            // double click toggles maximize.
            dragTarget.MouseLeftButtonDown += new MouseButtonEventHandler(dragTarget_MouseLeftButtonDown);
            if (null != _close)
            {
                _close.Click += new RoutedEventHandler(_close_Click);
            }
        }

        private void _maximize_Click(object sender, RoutedEventArgs e)
        {
            // Flipping maximizeBox2's visibility switches the glyph between its two looks on each
            // call, while both branches leave the canvas at 12 by 10. The actual resize is left to
            // WindowEvent.Maximize.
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
            // DragMove only works while the left button is held, which is why it runs inside the
            // button-down handler; a ClickCount of 2 or more goes to the maximize toggle instead.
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
            // Setting DialogResult to false tells a ShowDialog caller the import was abandoned.
            this.DialogResult = false;
            this.Close();
        }

        private void ImportVideoMetadataControl_Loaded(object sender, RoutedEventArgs e)
        {

            WindowSetup();

        }

        private void saveMetadataButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                VideoLinq db = VideoLinq.GetVideoLinq();

                ///Make sure the video doesn't already exist
                VideoItem vi = db.getVideoForTitle(newVideoItem.Video.Title);
                // A non-null Video on the returned item is taken to mean the title is already
                // stored, and the method returns before touching any file.
                if (vi.Video != null)
                {
                    MessageBox.Show("Video title already exists. Please choose a different one");
                    return;
                }
                // When no database entry has that title, a leftover .wmv of the same name is
                // deleted. If File.Delete throws, for example because the file is in use, the user
                // is asked for another name.
                string videoTestFile = System.IO.Path.Combine(videosFolder, newVideoItem.Video.Title + ".wmv");
                if (File.Exists(videoTestFile))
                {
                    try { File.Delete(videoTestFile); }
                    catch
                    {
                        MessageBox.Show("File name already exists. Please choose a new name");
                        return;
                    }
                }
                // The same handling applies to a leftover thumbnail in the Thumbs folder.
                string thumbTestFile = System.IO.Path.Combine(thumbFolder, newVideoItem.Video.Title + ".png");
                if (File.Exists(thumbTestFile))
                {
                    try { File.Delete(thumbTestFile); }
                    catch
                    {
                        MessageBox.Show("File name already exists. Please choose a new name");
                        return;
                    }
                }

                newVideoItem.Video.Uploaded = false;
                newVideoItem.ParseAndGetTagList();

                newVideoItem.Video.Duration = 3.5;
                // Paths use the text box content directly, e.g. title "Trip" gives
                // <Videos>\Trip.wmv and <Thumbs>\Trip.png; the title is then copied onto the item
                // so all three match.
                targetVideoPath = System.IO.Path.Combine(videosFolder, titleTextBox.Text + ".wmv");
                newVideoItem.Video.VideoPath = targetVideoPath;
                newVideoItem.Video.ThumbPath = System.IO.Path.Combine(thumbFolder, titleTextBox.Text + ".png");
                thumbnailPath = newVideoItem.Video.ThumbPath;

                newVideoItem.Video.Title = titleTextBox.Text;
                // The dialog is hidden before the event fires, so it is off screen while handlers
                // run, and the path properties are already set for them to read.
                Visibility = Visibility.Hidden;

                if (importVideoEvent != null)
                    importVideoEvent(this, e);
                // Setting DialogResult to true closes the dialog and makes ShowDialog return true.
                // The catch sets false instead, so any exception above, including one from a
                // handler, ends the dialog as cancelled after the message.
                this.DialogResult = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error Saving Metadata" + "\n" + ex.Message);
                this.DialogResult = false;
            }

        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
