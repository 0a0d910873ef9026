using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace MireNia
{
    public partial class FacebookButton : Button
    {
        /// <summary>
        /// The template grid named "fgrid", looked up both on Loaded and on every IsGray set.
        /// </summary>
        Grid bgGrid;

        public FacebookButton()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(FacebookButton_Loaded);
        }

        void FacebookButton_Loaded(object sender, RoutedEventArgs e)
        {
            bgGrid = (Grid)this.Template.FindName("fgrid",this);

            if (IsGray)
            {

            }
            else
            {

            }
        }

        /// <summary>
        /// The registered name must match the CLR property "IsGray" for XAML and bindings to
        /// resolve it.
        /// </summary>
        public static readonly DependencyProperty IsGrayProperty =
            DependencyProperty.Register("IsGray",
            typeof(bool), typeof(FacebookButton),
                new UIPropertyMetadata(false));

        public bool IsGray
        {
            get { return (bool)GetValue(IsGrayProperty); }
            set {
                SetValue(IsGrayProperty, value);
                // WPF bindings and styles call SetValue directly and skip this setter, so the
                // grid's visibility follows IsGray only when the property is set from code. The
                // template is applied first, so bgGrid is found even before Loaded.
                this.ApplyTemplate();
                bgGrid = (Grid)this.Template.FindName("fgrid", this);
                if (value)
                {
                    bgGrid.Visibility = Visibility.Collapsed;
                }
                else
                {
                    bgGrid.Visibility = Visibility.Visible;
                }
            }
        }
    }
}
