/*
 * Shows a custom-chrome window that hosts a Windows Forms browser, walks the user through
 * Facebook's OAuth login and captures the access token. The constructor wires the browser's
 * Navigated event and starts the login URL built by LoginToFacebook. Each later page is checked by
 * FacebookLoginBrowser_Navigated, which stores the token in AuthToken and closes with a true
 * DialogResult on success. The chrome buttons and the drag area are hooked up on Loaded, once the
 * template exists.
 */
using Facebook;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Button = System.Windows.Controls.Button;

namespace MireNia
{
    public partial class FacebookLogin : Window
    {
        #region Window Setup

        private WindowEvent winEvent;

        private Button _close;
        private Button _minimize;
        private Button _maximize;

        private Path maximizeBox2;
        private Path maximizeBox1;
        private Canvas maximizeCanvas;
        private Rectangle dragTarget;

        /// <summary>
        /// Provide functionality to the custom chrome assets in MainWindow's default style
        /// </summary>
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
            // The three buttons below are wired only when the template has them, but dragTarget is
            // used without a check, so the template must define it.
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

        private void _maximize_Click(object sender, RoutedEventArgs e)
        {
            // Each click flips the second box path's visibility, switching the maximize icon
            // between its two looks before the window state is changed.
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
            // A single press starts a window drag; a double click on the same area acts like the
            // maximize button, passing null arguments that its handler never reads.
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
        #endregion

        const string appId = "YOUR_FACEBOOK_APP_ID";

        private System.Windows.Forms.WebBrowser FacebookLoginBrowser;

        private string authToken;
        public string AuthToken
        {
            get { return authToken; }
            set { authToken = value; }
        }

        private void FacebookLogin_Loaded(object sender, RoutedEventArgs e)
        {
            WindowSetup();
        }

        private string requestedFbPermissions = "user_videos,publish_stream";

        public FacebookLogin()
        {

            // WindowSetup looks up template parts, which exist only once the window has loaded, so
            // it runs from Loaded rather than here.
            this.Loaded += new RoutedEventHandler(FacebookLogin_Loaded);
            InitializeComponent();

            FacebookLoginBrowser = new System.Windows.Forms.WebBrowser();
            FacebookLoginBrowser = this.wfh.Child as System.Windows.Forms.WebBrowser;

            FacebookLoginBrowser.Navigated += new WebBrowserNavigatedEventHandler(FacebookLoginBrowser_Navigated);

            // Navigation starts here in the constructor, so the login page begins loading before
            // the window is shown.
            LoginToFacebook();
        }

        void FacebookLoginBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            FacebookClient client = new FacebookClient();

            FacebookOAuthResult result = null;

            // Navigated fires for every page, including the login form itself; only URLs that
            // parse as an OAuth result are acted on, and the rest are ignored.
            if (FacebookOAuthResult.TryParse(e.Url, out result))
            {
                if (result.IsSuccess)
                {
                    AuthToken = result.AccessToken;
                    // Setting DialogResult requires the window to have been opened with
                    // ShowDialog; the caller reads AuthToken after it returns true.
                    DialogResult = true;
                    this.Close();
                }
                else
                {
                    // On a failed result the error text is shown and the window stays open.
                    System.Windows.Forms.MessageBox.Show(result.ErrorDescription);
                }
            }
        }

        private void LoginToFacebook()
        {
            FacebookLoginBrowser.Visible = true;

            var oauth = new FacebookOAuthClient { AppId = appId.Trim() };
            var parameters = new Dictionary<string, object>();

            // Facebook's own success page is the redirect target, so the token arrives in the URL
            // that Navigated inspects; response_type token asks for the token directly instead of
            // a code to exchange.
            parameters["redirect_uri"] = "https://www.facebook.com/connect/login_success.html";
            parameters["display"] = "popup";
            parameters["response_type"] = "token";
            parameters["scope"] = "user_videos,publish_stream,manage_pages";

            var fbClient = new FacebookClient();

            var loginUrl = oauth.GetLoginUrl(parameters);

            FacebookLoginBrowser.Navigate(loginUrl);
        }
    }
}
