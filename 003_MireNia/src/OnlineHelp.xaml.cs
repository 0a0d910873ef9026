/*
 * A help panel that, when loaded, fills its title and body text with instructions for uploading
 * and viewing videos on social accounts. A FAQ button opens a web page through the shell and
 * reports any failure in a message box, while the Next and Back buttons both simply hide the
 * panel.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Diagnostics;

namespace MireNia
{
    /// <summary>
    /// Interaction logic for OnlineHelp.xaml
    /// </summary>
    public partial class OnlineHelp : UserControl
    {
        public OnlineHelp()
        {
            this.Loaded += new RoutedEventHandler(ImportVideoHelp_Loaded);
            InitializeComponent();
        }

        /// <summary>
        /// Text and Inlines are cleared first, so running this again when the control reloads
        /// rebuilds the body instead of appending a second copy; each pair of LineBreaks leaves a
        /// blank line between paragraphs.
        /// </summary>
        void ImportVideoHelp_Loaded(object sender, RoutedEventArgs e)
        {
            titleTextBlock.Text = "Accessing YouTube and Facebook";
            titleTextBlock.TextDecorations = System.Windows.TextDecorations.Underline;
            helpTextBlock.Text = "";
            helpTextBlock.Inlines.Clear();
             helpTextBlock.Inlines.Add("Dorbelor allows you to manage your videos on your social accounts.");
             helpTextBlock.Inlines.Add(new LineBreak());
             helpTextBlock.Inlines.Add(new LineBreak());
             helpTextBlock.Inlines.Add("To upload a video from Dorbelor, mouse over the video thumbnail and click the blue button with the arrow for options. A menu will appear and select if you want to send to Facebook or YouTube and your video will begin uploading. (Note: for Facebook, be sure to accept the Dorbelor permissions to allow the application to access your account.)");
             helpTextBlock.Inlines.Add(new LineBreak());
             helpTextBlock.Inlines.Add(new LineBreak());
             helpTextBlock.Inlines.Add("To view videos that are uploaded, click on the Facebook and YouTube button and login.");
        }

        /// <summary>
        /// Process.Start on a URL hands it to the shell's default handler; a Win32Exception with
        /// that one error code shows its own message, other Win32 errors a generic one, and any
        /// other exception its message.
        /// </summary>
        private void FAQButton_Click(object sender, RoutedEventArgs e)
        {
            string targetUrl = "http://www.videoapp.example/faq.aspx";

            try
            {
                Process.Start(targetUrl);
            }
            catch (System.ComponentModel.Win32Exception noBrowser)
            {
                if (noBrowser.ErrorCode == -2147467259)
                    MessageBox.Show(noBrowser.Message);
                else
                    MessageBox.Show("Error opening browser");
            }
            catch (Exception other)
            {
                MessageBox.Show(other.Message);
            }

        }

        /// <summary>
        /// Both Next and Back only hide the panel; Hidden keeps its layout space, unlike Collapsed.
        /// </summary>
        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
        }

        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
        }
    }
}
