/*
 * A button whose template grid "fgrid" is collapsed when IsFull is true and visible otherwise. The
 * grid is looked up and updated both on Loaded and each time the IsFull wrapper is set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace MireNia
{
    /// <summary>
    /// Interaction logic for ProgressBarButton.xaml
    /// </summary>
    public partial class ProgressBarButton : Button 
    {
        public ProgressBarButton()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(ProgressBarButton_Loaded);
        }

        /// <summary>
        /// Syncs the grid from the current IsFull value (default false), covering values changed by
        /// bindings or styles, which do not run the CLR setter.
        /// </summary>
        void ProgressBarButton_Loaded(object sender, RoutedEventArgs e)
        {
            bgGrid = (Grid)this.Template.FindName("fgrid", this);
            if (IsFull)
            {
                bgGrid.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                bgGrid.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Registered without a change callback, so the grid only updates in the setter and on
        /// Loaded.
        /// </summary>
        public static readonly DependencyProperty IsFullProperty
            = DependencyProperty.Register("IsFull",
            typeof(bool),
            typeof(ProgressBarButton),
            new UIPropertyMetadata(false));

        public bool IsFull
        {
            get
            {
                return (bool)GetValue(IsFullProperty);
            }
            set
            {

                SetValue(IsFullProperty, value);
                // Looks up fgrid on every set; the template is applied first, so IsFull can be
                // set before the button is loaded.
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

       /// <summary>
       /// Cached grid, replaced on every lookup.
       /// </summary>
       private Grid bgGrid;
    }
}
