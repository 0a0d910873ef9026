using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;

namespace MireNia
{
    /// <summary>
    /// Interaction logic for YouTubeButton.xaml
    /// </summary>
    public partial class YouTubeButton : Button
    {
        private Grid bgGrid;

        public YouTubeButton()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(YouTubeButton_Loaded);
        }

        void YouTubeButton_Loaded(object sender, RoutedEventArgs e)
        {
            bgGrid = (Grid)this.Template.FindName("fgrid", this);
        }

        /// <summary>
        /// The template grid "fgrid" is hidden when IsGray is true. This logic runs only when the
        /// property is set through the CLR setter; bindings and styles call SetValue directly and
        /// skip it.
        /// </summary>
        public bool IsGray
        {
            get { return (bool)GetValue(IsGrayProperty); }
            set 
            { 
                SetValue(IsGrayProperty, value);
                // The grid is looked up again here because the setter can run before Loaded has
                // filled bgGrid; the template is applied first so that FindName finds it.
                this.ApplyTemplate();
                bgGrid = (Grid)this.Template.FindName("fgrid", this);
                if (value)
                {
                    bgGrid.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    bgGrid.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }

        // Using a DependencyProperty as the backing store for IsGray.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsGrayProperty =
            DependencyProperty.Register("IsGray", typeof(bool), typeof(YouTubeButton), new UIPropertyMetadata(false));
    }
}
