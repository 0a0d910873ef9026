/*
 * Shows a borderless confirmation window whose title-bar buttons and drag area come from named
 * parts of its control template. Those parts are looked up and wired once the window has loaded.
 * Maximize requests go through a WindowEvent object that keeps the bounds to restore. The Yes
 * button sets a true dialog result, then notifies subscribers of TrimVideoEvent before the window
 * closes.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.IO;

namespace MireNia
{
    /// <summary>
    /// Interaction logic for TrimVideoMessageDialog.xaml
    /// </summary>
    public partial class TrimVideoMessageDialog : Window
    {
        #region Private Members

        /// <summary>
        /// Backing delegate for TrimVideoEvent; it stays null until someone subscribes, and only
        /// YesButton_Click invokes it.
        /// </summary>
        private EventHandler m_TrimVideoEvent;
        private Button _close;
        private Button _minimize;
        private Button _maximize;
        private System.Windows.Shapes.Rectangle dragTarget;
        /// <summary>
        /// Holds the saved location and size between maximize toggles; it is created in
        /// WindowSetup, so it is null until the window has loaded.
        /// </summary>
        private WindowEvent winEvent;

        System.Windows.Shapes.Path maximizeBox2;
        System.Windows.Shapes.Path maximizeBox1;
        Canvas maximizeCanvas;

        #endregion
      
        #region Public Members

        public event EventHandler TrimVideoEvent
        {
            add { m_TrimVideoEvent += value; }
            remove { m_TrimVideoEvent -= value; }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Template.FindName only finds parts once the template is applied, which is why this runs
        /// from the Loaded handler. The three buttons are null-checked, but dragTarget,
        /// maximizeBox2 and maximizeCanvas are used directly, so the template has to define them.
        /// </summary>
        void WindowSetup()
        {
            winEvent = new WindowEvent();
            _close = (Button)Template.FindName("PART_Close", this);
            _minimize = (Button)Template.FindName("PART_Minimize", this);
            _maximize = (Button)Template.FindName("PART_Maximize", this);

            maximizeBox1 = (System.Windows.Shapes.Path)Template.FindName("maximizeBox1", this);
            maximizeBox2 = (System.Windows.Shapes.Path)Template.FindName("maximizeBox2", this);
            maximizeCanvas = (Canvas)Template.FindName("maximizeCanvas", this);
            dragTarget = (System.Windows.Shapes.Rectangle)(Template.FindName("dragTarget", this));

            dragTarget.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(dragTarget_MouseLeftButtonDown);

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

        #region Window Event Handlers

        private void _maximize_Click(object sender, RoutedEventArgs e)
        {
            // maximizeBox2 is shown or hidden on each toggle so the icon follows the state;
            // winEvent then does the actual resize, and its own flag decides whether to enlarge or
            // restore.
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

        private void dragTarget_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A single press starts a native window drag; a double press (ClickCount 2 or more)
            // goes through the same maximize toggle as the title-bar button.
            if (e.ClickCount == 1)
            {
                DragMove();
            }
            else if (e.ClickCount > 1)
            {
                this.maximize_Click(null, null);
            }
        }

        private void maximize_Click(object sender, RoutedEventArgs e)
        {
            _maximize_Click(sender, e);
        }

        private void _close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion
        
        #region Control Event Handlers


        private void TrimVideoMessageDialog_Loaded(object sender, RoutedEventArgs e)
        {
            WindowSetup();
        }
         
        #endregion

        #endregion

     
        public TrimVideoMessageDialog()
        {          
            // Loaded is hooked before InitializeComponent so the template parts are wired up by
            // the time the window is first shown.
            Loaded += new RoutedEventHandler(TrimVideoMessageDialog_Loaded);

            InitializeComponent();
        }

        private void YesButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult makes ShowDialog return true; subscribers run synchronously
            // with the click's arguments before Close is called.
            DialogResult = true;
            if (m_TrimVideoEvent != null)
            {
                m_TrimVideoEvent(this, e);
            }

            Close();
        }

       
    }
}
