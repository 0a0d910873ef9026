/*
 * Settings panel that only loads its XAML and collapses itself when the confirm button is clicked.
 */
using System.Windows;
using System.Windows.Controls;

namespace MireNia
{
    /// <summary>
    /// Interaction logic for WebcamSettings.xaml
    /// </summary>
    public partial class WebcamSettings : UserControl
    {
        public WebcamSettings()
        {
            InitializeComponent();
        }

        private void ConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }


    }

}
