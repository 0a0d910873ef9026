/*
 * A borderless-style confirmation dialog that asks whether to delete and reports the answer
 * through DialogResult: Yes sets it to true and Cancel to false before closing, so a caller using
 * ShowDialog receives that value. The constructor subscribes to Loaded before InitializeComponent,
 * and the Loaded handler runs WindowSetup, which looks up the template's title-bar buttons and
 * drag rectangle and wires them to close, minimize, maximize and drag the window.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Input;

namespace MireNia
{
    /// <summary>
    /// Interaction logic for DeleteConfirmationWindow.xaml
    /// </summary>
    public partial class DeleteConfirmationWindow : Window
    {
        private Button _close;
        private Button _minimize;
        private Button _maximize;

        private Rectangle dragTarget;
        private WindowEvent winEvent;
        private System.Windows.Shapes.Path maximizeBox2;
        private System.Windows.Shapes.Path maximizeBox1;
        private Canvas maximizeCanvas;

        /// <summary>
        /// Runs from Loaded because template parts can be found by name only after the template is
        /// applied; each button is wired only if found, but dragTarget is subscribed without a null
        /// check, so a template lacking "dragTarget" makes this throw.
        /// </summary>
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

        /// <summary>
        /// Flips the second box path of the maximize icon on every click, independent of the actual
        /// window state, and sets the canvas to 12 by 10 in both branches before handing the window
        /// to winEvent.Maximize.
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
        /// A single press starts a drag; a second press (ClickCount 2 or more) toggles maximize
        /// through the same path as the button, passing null sender and args, which the handler
        /// ignores.
        /// </summary>
        private void dragTarget_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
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

        private void DeleteConfirmationWindow_Loaded(object sender, RoutedEventArgs e)
        {
            WindowSetup();
        }


        /// <summary>
        /// Loaded is hooked first; the handler fires only once the window is shown, so WindowSetup
        /// always runs after InitializeComponent.
        /// </summary>
        public DeleteConfirmationWindow()
        {
            this.Loaded += new RoutedEventHandler(DeleteConfirmationWindow_Loaded);
            InitializeComponent();
          
        }


        // Handles the cancel button.
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // False from Cancel and true from Yes become the return value of ShowDialog for the
            // caller.
            this.DialogResult = false;
            this.Close();
        }

        private void YesButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }
    }
}
