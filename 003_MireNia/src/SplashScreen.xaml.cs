/*
 * Drives a welcome screen with three help panels, import, webcam and online, that are stepped
 * through with Next and Back buttons in that order. Every Show method makes one panel visible and
 * collapses the other two, so at most one help panel is shown at a time. Closing the screen also
 * stores or removes a "NeverShowSplashAgain" tag through VideoLinq so the saved setting matches
 * the check box.
 */
using System.Windows;
using System.Windows.Controls;

namespace MireNia
{
    /// <summary>
    /// Interaction logic for SplashScreen.xaml
    /// </summary>
    public partial class SplashScreen : UserControl
    {
        public SplashScreen()
        {
            InitializeComponent();

            // Wires the Next and Back buttons inside the help panels: import Back returns to the
            // splash itself, and online has only a Back button because it is the last panel.
            ImportHelpScreen.NextButton.Click += new RoutedEventHandler(NextWebcamButton_Click);
            ImportHelpScreen.BackButton.Click += new RoutedEventHandler(BackSplashButton_Click);
            WebcamHelpScreen.BackButton.Click += new RoutedEventHandler(BackImportButton_Click);
            WebcamHelpScreen.NextButton.Click += new RoutedEventHandler(NextOnlineButton_Click);
            OnlineHelpScreen.BackButton.Click += new RoutedEventHandler(BackWebcamButton_Click);
        }





        private void BackWebcamButton_Click(object sender, RoutedEventArgs e)
        {
            ShowWebcamHelp();
        }



        private void NextOnlineButton_Click(object sender, RoutedEventArgs e)
        {

            ShowOnlineHelp();
        }

        private void BackImportButton_Click(object sender, RoutedEventArgs e)
        {
            ShowImportHelp(); 
        }

        private void BackSplashButton_Click(object sender, RoutedEventArgs e)
        {
            HideAllHelp(); 
        }

        private void NextWebcamButton_Click(object sender, RoutedEventArgs e)
        {
            ShowWebcamHelp();
        }


        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Collapsed;

            VideoLinq linq = VideoLinq.GetVideoLinq();

            // IsChecked is a nullable bool, so an indeterminate box (null) is handled like
            // unchecked and takes the else branch.
            if (NeverDisplayCheckBox.IsChecked == true)
            {
                // Checks for the tag first so that closing again with the box still checked does
                // not store a second copy.
                if (linq.isNeverShowSplash() == false)
                {
                    Tags tag = new Tags();
                    tag.TagID = "NeverShowSplashAgain";
                    linq.setTag(tag);
                }
            }
            else
            {
                if (linq.isNeverShowSplash() == true)
                {
                    // Unchecking the box removes the stored tag, so the splash setting is
                    // reversed.
                    linq.deleteWelcomeTag();
                }
            }
            // Only the import panel is collapsed here; webcam or online help keeps its current
            // visibility.
            ImportHelpScreen.Visibility = Visibility.Collapsed;
        }




        //HELP methods
        private void HideAllHelp()
        {
            // Collapses all three panels, which leaves the splash content underneath visible.
            WebcamHelpScreen.Visibility = Visibility.Collapsed;
            ImportHelpScreen.Visibility = Visibility.Collapsed;
            OnlineHelpScreen.Visibility = Visibility.Collapsed;

        }

        private void ShowWebcamHelp()
        {
            WebcamHelpScreen.Visibility = Visibility.Visible;
            ImportHelpScreen.Visibility = Visibility.Collapsed;
            OnlineHelpScreen.Visibility = Visibility.Collapsed; 

        }

        private void ShowImportHelp()
        {
            ImportHelpScreen.Visibility = Visibility.Visible;
            WebcamHelpScreen.Visibility = Visibility.Collapsed;
            OnlineHelpScreen.Visibility = Visibility.Collapsed; 
        }

        private void ShowOnlineHelp()
        {
            WebcamHelpScreen.Visibility = Visibility.Collapsed;
            ImportHelpScreen.Visibility = Visibility.Collapsed;
            OnlineHelpScreen.Visibility = Visibility.Visible; 

        }
        private void ImportHelpButton_Click(object sender, RoutedEventArgs e)
        {
            ShowImportHelp(); 
        }

        private void WebcamHelp_Click(object sender, RoutedEventArgs e)
        {
            ShowWebcamHelp(); 
        }

        private void OnLineHelp_Click(object sender, RoutedEventArgs e)
        {
            ShowOnlineHelp();

        }


    }
}
