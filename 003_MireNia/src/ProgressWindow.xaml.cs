/*
 * Shows a progress control with a cancel button and hides itself once the inner progress control
 * turns hidden. Callers subscribe to CancelEvent, set ProcessType to name the running job, and
 * reach the progress control through the progress property; pressing cancel raises the event with
 * that ProcessType.
 */
using System.Windows;
using System.Windows.Controls;

namespace MireNia
{
    /// <summary>
    /// Interaction logic for ProgressWindow.xaml
    /// </summary>
    public partial class ProgressWindow : UserControl
    {
        /// <summary>
        /// Backing delegate for CancelEvent; the custom add and remove accessors only forward to
        /// it, so the click handler can invoke it directly.
        /// </summary>
        event CancelEventHandler _cancelEvent;
        string _processType;
        //Cancel Event Handler
        public event CancelEventHandler CancelEvent
        {
            add { _cancelEvent += value; }
            remove { _cancelEvent -= value; }
        }

        //progress property
        public ProgressControl progress
        {
            get { return progressControl; }
            set { progressControl = value; }
        }

        public string ProcessType
        {
            get { return _processType; }
            set { _processType = value; }
        }

        public ProgressWindow()
        {
            InitializeComponent();

            //subscribe to isvisible changed
            progressControl.IsVisibleChanged += new DependencyPropertyChangedEventHandler(progressControl_IsVisibleChanged);
        }

        void progressControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                // Only a change to hidden collapses this window; the progress control becoming
                // visible again does not restore it.
                bool visible = (bool)e.NewValue;
                if (!visible)
                    this.Visibility = Visibility.Collapsed;
            }
            catch { }
        }

        //fire cancel event
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Passes the current ProcessType string, so a handler can tell which job the user
            // asked to cancel.
            _cancelEvent(this, ProcessType);
        }


    }
}
