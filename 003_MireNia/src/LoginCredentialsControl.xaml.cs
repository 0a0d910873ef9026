/*
 * A borderless login window that asks for a user name and password and reports the outcome through
 * DialogResult. Once Loaded fires, WindowSetup looks up the template's close, minimize and
 * maximize buttons and its drag strip and attaches handlers, which hand window moves, minimizing
 * and maximizing to a WindowEvent helper. The OK button refuses empty fields with a warning box.
 * Otherwise it stores the credentials through VideoLinq only when Remember Me is ticked, then sets
 * DialogResult to true.
 */
using System.Windows;
using System.Windows.Controls;
using Google.GData.Client;
using Google.YouTube;
using Google.GData.Extensions;

namespace MireNia
{
    /// <summary>
    /// Interaction logic for LoginCredentialsControl.xaml
    /// </summary>
    public partial class LoginCredentialsControl : Window
    {
        private Button _close = null;
        private Button _minimize = null;
        private Button _maximize = null;
        private System.Windows.Shapes.Rectangle dragTarget = null;

        /// <summary>
        /// Created in WindowSetup, so the caption-button handlers can only use it after Loaded has
        /// run.
        /// </summary>
        private WindowEvent winEvent = null;

        /// <summary>
        /// Template shapes for the maximize glyph; the maximize handler shows or hides maximizeBox2
        /// to switch the icon's look.
        /// </summary>
        private System.Windows.Shapes.Path maximizeBox2 = null;
        private System.Windows.Shapes.Path maximizeBox1 = null;
        private System.Windows.Controls.Canvas maximizeCanvas = null;

        /// <summary>
        /// Template parts exist only after the control template has been applied, which is why this
        /// runs from the Loaded handler and not from the constructor. A missing caption button is
        /// skipped by the null checks, but dragTarget is used without one.
        /// </summary>
        private void WindowSetup()
        {
            winEvent = new WindowEvent();

            _close = (Button)this.Template.FindName("PART_Close", this);
            _minimize = (Button)this.Template.FindName("PART_Minimize", this);
            _maximize = (Button)this.Template.FindName("PART_Maximize", this);

            maximizeBox1 = (System.Windows.Shapes.Path)this.Template.FindName("maximizeBox1", this);
            maximizeBox2 = (System.Windows.Shapes.Path)this.Template.FindName("maximizeBox2", this);
            maximizeCanvas = (System.Windows.Controls.Canvas)this.Template.FindName("maximizeCanvas", this);

            dragTarget = (System.Windows.Shapes.Rectangle)this.Template.FindName("dragTarget", this);
            dragTarget.MouseLeftButtonDown += dragTarget_MouseLeftButtonDown;

            if (null != _close)
            {
                _close.Click += _close_Click;
            }

            if (null != _minimize)
            {
                _minimize.Click += _minimize_Click;
            }

            if (null != _maximize)
            {
                _maximize.Click += _maximize_Click;
            }
        }

        /// <summary>
        /// Switches maximizeBox2 between Hidden and Visible on every call, so two calls restore the
        /// glyph. Both branches set the canvas to 12 by 10, and the window change itself is left to
        /// winEvent.Maximize.
        /// </summary>
        private void _maximize_Click(object sender, RoutedEventArgs e)
        {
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

        private void _minimize_Click(object sender, RoutedEventArgs e)
        {
            winEvent.Minimize(this);
        }

        /// <summary>
        /// A single click on the drag strip starts DragMove, which moves the window while the
        /// button is held down. A double click (ClickCount of 2 or more) acts like the maximize
        /// button.
        /// </summary>
        private void dragTarget_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ClickCount == 1)
            {
                DragMove();
            }
            else if (e.ClickCount > 1)
            {
                // The null sender and event arguments are passed on unused, because
                // _maximize_Click reads neither.
                maximize_Click(null, null);
            }
        }

        private void maximize_Click(object sender, RoutedEventArgs e)
        {
            _maximize_Click(sender, e);
        }

        /// <summary>
        /// Setting DialogResult to false lets a ShowDialog caller see the window as cancelled
        /// before it closes.
        /// </summary>
        private void _close_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void LoginCredentialsControl_Loaded(object sender, RoutedEventArgs e)
        {
            WindowSetup();
        }

        public LoginCredentialsControl()
        {
            // Subscribed before InitializeComponent so the Loaded handler is attached before any
            // template work starts.
            this.Loaded += LoginCredentialsControl_Loaded;
            InitializeComponent();
        }

        /// <summary>
        /// Setting DialogResult on a window shown with ShowDialog also closes it, so no Close call
        /// is needed here.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Only an empty string fails this check. A name or password made only of spaces
            // passes.
            if (UserNameTextBox.Text == "" || PasswordTextBox.Password == "")
            {
                string messageBoxText = "Error: Please enter credentials for your Account";
                string caption = "YouTube Login";
                MessageBoxButton button = MessageBoxButton.OK;
                MessageBoxImage icon = MessageBoxImage.Warning;
                // Display message box
                MessageBox.Show(messageBoxText, caption, button, icon);
            }
            else
            {
                // The credentials are saved only when the box is ticked. Either way the dialog
                // closes with true, so the caller still gets the typed values from the window.
                VideoLinq vl = VideoLinq.GetVideoLinq();
                if (RememberMeCheckBox.IsChecked == true)
                {
                    vl.setLogin(UserNameTextBox.Text, PasswordTextBox.Password);
                }
                
                this.DialogResult = true;
            }
        }
    }
}
