/*
 * A custom-chrome window that plays a Flash video URL inside an embedded WPF WebBrowser. Setting
 * VideoUrl writes a small HTML page with an object/embed pair pointing at the URL and loads it
 * with NavigateToString, and the browser is disposed when the window closes. The template parts
 * for close, minimize, maximize and the drag area are looked up and wired once the window has
 * loaded.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Text;

namespace MireNia
{
    /// <summary>
    /// Interaction logic for YouTubeViewer.xaml
    /// </summary>
    public partial class YouTubeViewer : Window
    {
        private Button _close;
        private Button _minimize;
        private Button _maximize;
        private Rectangle dragTarget;
        private WindowEvent winEvent;
        private Path maximizeBox2;
        private Path maximizeBox1;
        private Canvas maximizeCanvas;

        public YouTubeViewer()
        {
            InitializeComponent();
            // WindowSetup waits for Loaded because Template.FindName needs the template to be
            // applied to the window.
            this.Loaded += new RoutedEventHandler(YouTubeViewer_Loaded);
        }
        


        private void WindowSetup()
        {
            winEvent = new WindowEvent();
            _close = (Button)this.Template.FindName("PART_Close", this);
            _minimize = (Button)this.Template.FindName("PART_Minimize", this);
            _maximize = (Button)this.Template.FindName("PART_Maximize", this);
            
            maximizeBox1 = (Path)this.Template.FindName("maximizeBox1", this);
            maximizeBox2 = (Path)this.Template.FindName("maximizeBox2", this);
            maximizeCanvas = (Canvas)this.Template.FindName("maximizeCanvas", this);

            dragTarget = (Rectangle)this.Template.FindName("dragTarget", this);
            dragTarget.MouseLeftButtonDown += new MouseButtonEventHandler(dragTarget_MouseLeftButtonDown);
            // Buttons missing from the template are simply not wired.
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
            // Flipping maximizeBox2 makes the glyph alternate on each call. Both branches leave
            // the canvas at 12 by 10, and WindowEvent.Maximize does the resizing.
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
             // A single click drags the window (DragMove needs the left button still down, hence
             // this handler); a double click or more toggles maximize.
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

        private void YouTubeViewer_Loaded(object sender, RoutedEventArgs e)
        {

            WindowSetup();

        }
        string videoUrl = string.Empty;

        /// <summary>
        /// stream youtube video or other flash url in browser
        /// </summary>
        public string VideoUrl
         {
             set
             {
                // Assigning the same URL again does nothing, so the page is not rebuilt; because
                // videoUrl starts empty, setting an empty string is also ignored.
                if (videoUrl != value)
                {
                    videoUrl = value;

                    StringBuilder sb = new StringBuilder();
                    sb.Append("<html><head><title>YouTube Video</title></head><body><object height=\"100%\" width=\"100%\">");
                    // The movie parameter is a fixed value; only the embed src below carries
                    // videoUrl, inserted as is between quotes.
                    sb.Append("<param name=\"movie\" value=\"http://www.youtube.com/v/8VQ4f22-SeE&hl=ru&fs=1&\">");
                    sb.Append("</param><param name=\"allowFullScreen\" value=\"true\"></param><param name=\"allowscriptaccess\" value=\"always\">");
                    sb.Append("</param><embed src=\"");
                    sb.Append(videoUrl);
                    sb.Append("\" type=\"application/x-shockwave-flash\" allowscriptaccess=\"always\" allowfullscreen=\"true\" width=\"100%\" height=\"100%\">");
                    sb.Append("</embed></object></body></html>");
                    // NavigateToString loads the markup directly from the string, with no file or
                    // server behind it.
                    browser.NavigateToString(sb.ToString());
                }
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // WebBrowser wraps a native control and is IDisposable, so it is disposed here when
            // the window closes.
            browser.Dispose();
        }

    }
}
