/*
 * Shows a borderless metadata editor window for one VideoItem, bound through MetadataGrid's
 * DataContext, with its own close, minimize and maximize buttons and a drag area taken from the
 * control template. The template parts are looked up and wired in the Loaded handler, since they
 * exist only once the template has been applied. Edit unlocks the text fields and the save button.
 * Save renames the video and thumbnail files when the title changed, writes tags through VideoLinq
 * and closes with DialogResult true, while Cancel closes with false. EditedVideoItem must be set
 * before Save is clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.IO;

namespace MireNia
{
    /// <summary>
    /// Interaction logic for MetaDataControl.xaml
    /// </summary>
    public partial class MetaDataControl : Window
    {
        #region Fields
        Button _close;
        Button _minimize;
        Button _maximize;
        Rectangle dragTarget;
        WindowEvent winEvent;
        System.Windows.Shapes.Path maximizeBox2;
        System.Windows.Shapes.Path maximizeBox1;
        Canvas maximizeCanvas;
        /// <summary>
        /// Item under edit; assign it through EditedVideoItem so the grid is rebound at the same
        /// time.
        /// </summary>
        VideoItem editedVideoItem;
        #endregion

        public VideoItem EditedVideoItem
        {
            get
            {
                return editedVideoItem;
            }
            set
            {
                editedVideoItem = value;
                // Bindings inside MetadataGrid resolve against this item, so replacing it swaps
                // every displayed field at once.
                MetadataGrid.DataContext = editedVideoItem;
            }
        }
        #region Private Method

        /// <summary>
        /// Must run after the template has been applied, which is why Loaded calls it rather than
        /// the constructor. The three buttons are optional and skipped when absent, but dragTarget
        /// is used without a check and must be present in the template.
        /// </summary>
        private void WindowSetup()
        {
            winEvent = new WindowEvent();

            _close = (Button)Template.FindName("PART_Close", this);
            _minimize = (Button)Template.FindName("PART_Minimize", this);
            _maximize = (Button)Template.FindName("PART_Maximize", this);
            maximizeBox1 = (System.Windows.Shapes.Path)Template.FindName("maximizeBox1", this);
            maximizeBox2 = (System.Windows.Shapes.Path)Template.FindName("maximizeBox2", this);
            maximizeCanvas = (Canvas)Template.FindName("maximizeCanvas", this);
            dragTarget = (Rectangle)Template.FindName("dragTarget", this);

            // title bar dragging and double clicking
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
            // Flips the second box of the maximize glyph between shown and hidden on every click
            // or title-bar double click, then leaves the window itself to WindowEvent.Maximize.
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
            // A single click drags the window; a double click goes to maximize_Click.
            if (e.ClickCount == 1) this.DragMove();
            else if (e.ClickCount > 1) maximize_Click(null, null);
        }

        /// <summary>
        /// Forwards to _maximize_Click, which does not read its arguments, so the double-click path
        /// can pass nulls.
        /// </summary>
        private void maximize_Click(object sender, RoutedEventArgs e)
        {
            _maximize_Click(sender, e);
        }
        private void _close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void MetaDataControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.WindowSetup();
        }
        #endregion
        #region Constructor
        public MetaDataControl()
        {
            // Subscribed before InitializeComponent so WindowSetup runs once the window and its
            // template are loaded.
            this.Loaded += new RoutedEventHandler(MetaDataControl_Loaded);
            InitializeComponent();
        }
        #endregion Constructor

        private void editMetadataButton_Click(object sender, RoutedEventArgs e)
        {
            // Save stays disabled until Edit is pressed, and all five fields are unlocked
            // together.
            saveMetadataButton.IsEnabled = true;
            enableMetadataFields();
        }

        public void enableMetadataFields()
        {
            fileNameTextBox.IsEnabled = true;
            durationTextBox.IsEnabled = true;
            destinationsTextBox.IsEnabled = true;
            titleTextBox.IsEnabled = true;
            tagsTextBox.IsEnabled = true;
        }
        public void disableMetadataFields()
        {
            fileNameTextBox.IsEnabled = false;
            durationTextBox.IsEnabled = false;
            destinationsTextBox.IsEnabled = false;
            titleTextBox.IsEnabled = false;
            tagsTextBox.IsEnabled = false;
        }

        private void saveMetadataButton_Click(object sender, RoutedEventArgs e)
        {
            string newFilePath, newThumbPath;

            //If the file name has been changed on the MetaData Control Rename the file
            if (System.IO.Path.GetFileNameWithoutExtension(editedVideoItem.Video.VideoPath) != this.titleTextBox.Text)
            {
                // The new path keeps the directory of the path shown in fileNameTextBox and takes
                // the title plus .wmv; for example folder\clip.wmv with title trip becomes
                // folder\trip.wmv.
                newFilePath = System.IO.Path.GetDirectoryName(this.fileNameTextBox.Text);
                newFilePath = System.IO.Path.Combine(newFilePath, this.titleTextBox.Text + ".wmv");
                //If the new file name already exists don't allow the change
                if (File.Exists(newFilePath))
                {
                    MessageBox.Show("File name already exists. Please choose a new name");
                    return;
                }

                // The thumbnail keeps its own directory and takes the title plus .png, so it can
                // end up in a different folder from the video.
                newThumbPath = System.IO.Path.GetDirectoryName(editedVideoItem.Video.ThumbPath);
                
                newThumbPath = System.IO.Path.Combine(newThumbPath, this.titleTextBox.Text + ".png");
   
                // A thumbnail already sitting at the new name is removed first. If that delete
                // throws, the save stops before any file is moved and shows the same name-taken
                // message.
                if (File.Exists(newThumbPath))
                {
                    try
                    {
                        File.Delete(newThumbPath);
                    }
                    catch
                    {
                        MessageBox.Show("File name already exists. Please choose a new name");
                        return;
                    }
                }
                // Moves the video from the path in fileNameTextBox, then records the new path in
                // both the text box and the item so later saves compare against it.
                System.IO.File.Move(this.fileNameTextBox.Text, newFilePath);

                this.fileNameTextBox.Text = newFilePath;
                editedVideoItem.Video.VideoPath = newFilePath;

                // The thumbnail is copied rather than moved, so the file under the old name
                // remains while the item points at the copy.
                System.IO.File.Copy(editedVideoItem.Video.ThumbPath, newThumbPath);
                editedVideoItem.Video.ThumbPath = newThumbPath;

                editedVideoItem.Video.Title = this.titleTextBox.Text;
            }  
            // Tags are written whether or not the title changed, and this runs after any rename.
            VideoLinq vidLinq = VideoLinq.GetVideoLinq();

            // Tags are separated by semicolons with surrounding spaces kept; "a; b" gives "a" and
            // " b", and an empty box gives a single empty tag.
            string[] tagsArray = this.tagsTextBox.Text.Split(';');
            List<string> tags = tagsArray.ToList<string>();

            vidLinq.setVideoTags(editedVideoItem.Video,tags);
            vidLinq.UpdateVideoEntry();         
            // Setting DialogResult closes the window and makes ShowDialog return true; this
            // requires the window to have been opened with ShowDialog.
            this.DialogResult = true;
            this.Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Returns false from ShowDialog without touching files or stored tags.
            this.DialogResult = false;
            this.Close();
        }
    }
}
