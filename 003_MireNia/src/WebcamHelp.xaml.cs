/*
 * A help panel for webcam recording. When loaded, it fills in a title and a three-paragraph
 * instruction text. It also offers a FAQ link opened in the default browser and hides itself when
 * Next or Back is clicked.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Diagnostics;

namespace MireNia
{
    /// <summary>
    /// Interaction logic for WebcamHelp.xaml
    /// </summary>
    public partial class WebcamHelp : UserControl
    {
        public WebcamHelp()
        {
            this.Loaded += new RoutedEventHandler(ImportVideoHelp_Loaded);
            InitializeComponent();
        }

        void ImportVideoHelp_Loaded(object sender, RoutedEventArgs e)
        {
            titleTextBlock.Text = "Record a video using your webcam";
            titleTextBlock.TextDecorations = TextDecorations.Underline;

            // Text and Inlines are cleared first, so if Loaded fires again when the control
            // re-enters the tree, the text is rebuilt instead of appended to.
            helpTextBlock.Text = "";
            helpTextBlock.Inlines.Clear();
            helpTextBlock.Inlines.Add("To record a video using your webcam, click the Webcam button"
                + " and use the menu to find your camera and appropriate audio input and click Select."
                + " You should now see picture coming from your webcam.");
            // Two LineBreaks give a blank line between paragraphs.
            helpTextBlock.Inlines.Add(new LineBreak());
            helpTextBlock.Inlines.Add(new LineBreak());
            helpTextBlock.Inlines.Add("Make sure the camera is situated appropriately and click Record"
                + " when ready to start capturing. Click Stop when you are finished capturing.");
            helpTextBlock.Inlines.Add(new LineBreak());
            helpTextBlock.Inlines.Add(new LineBreak());
            helpTextBlock.Inlines.Add("Using the Clip Info window, type in the name your video and tags and click Save.");

        }

        private void FAQButton_Click(object sender, RoutedEventArgs e)
        {
            string url = "http://dorbelor.example/faq.aspx";
            try
            {
                // Process.Start with a URL hands it to the shell, which opens it in the default
                // browser.
                Process.Start(url);
            }
            catch (System.ComponentModel.Win32Exception win32ex)
            {
                // One specific Win32 error code shows the system's own message; any other Win32
                // failure gets a generic browser message.
                if (win32ex.ErrorCode == -2147467259)
                    MessageBox.Show(win32ex.Message);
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
            // Next and Back both only hide the panel; neither navigates anywhere by itself.
            Visibility = System.Windows.Visibility.Hidden;
        }


        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            Visibility = System.Windows.Visibility.Hidden;
        }
    }
}
