/*
 * Code-behind for a XAML user control; its only action is loading its markup through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace MireNia
{
    /// <summary>
    /// Interaction logic for FacebookIcon.xaml
    /// </summary>
    public partial class FacebookIcon : UserControl
    {
        public FacebookIcon()
        {
            InitializeComponent();
        }
    }
}
