/*
 * Help panel for importing videos. On Loaded it fills in the title and builds the help text from
 * inline runs and line breaks. The FAQ button opens a web page in the default browser, and Back
 * collapses the panel.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace MireNia
{
    public partial class ImportVideoHelp : UserControl
    {
        public ImportVideoHelp()
        {
            this.Loaded += new RoutedEventHandler(ImportVideoHelp_Loaded);
            InitializeComponent();
        }

        void ImportVideoHelp_Loaded(object sender, RoutedEventArgs e)
        {
            titleTextBlock.Text = "Importing videos from your computer";
            titleTextBlock.TextDecorations = TextDecorations.Underline;

            // The inlines are cleared before rebuilding because Loaded can fire again when the
            // control re-enters the visual tree, which would otherwise append the text twice.
            helpTextBlock.Text = "";
            helpTextBlock.Inlines.Clear();

            helpTextBlock.Inlines.Add("To import videos from your computer, click the Import button, browse to find the video and click Open.");

            helpTextBlock.Inlines.Add(new LineBreak());
            helpTextBlock.Inlines.Add(new LineBreak());

            helpTextBlock.Inlines.Add("When the Clip Info window appears, give your video a Title and type in any keywords under Tags to give your video a description.");

            helpTextBlock.Inlines.Add(new LineBreak());
            helpTextBlock.Inlines.Add(new LineBreak());

            helpTextBlock.Inlines.Add("When your video finishes importing it will appear on the Dorbelor main interface ready to play, edit and upload.");
        }

        private void FAQButton_Click(object sender, RoutedEventArgs e)
        {
            string url = "http://www.videoapp.example/faq.aspx";

            try
            {
                // Process.Start hands the URL to the shell, which opens it in the default browser.
                Process.Start(url);
            }
            catch (Win32Exception ex)
            {
                // A Win32Exception with this one error code shows its own message; any other code
                // gets a generic text.
                if (ex.ErrorCode == -2147467259)
                    MessageBox.Show(ex.Message);
                else
                    MessageBox.Show("Error opening browser");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {

        }

        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            // Back only collapses this control; nothing here shows it again.
            this.Visibility = Visibility.Collapsed;
        }
    }
}
