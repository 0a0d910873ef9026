using System.Windows;
using System.Windows.Controls;

namespace MireNia
{
    /// <summary>
    /// Interaction logic for YoutubeIcon.xaml
    /// </summary>
    public partial class YoutubeIcon : UserControl
    {
        /// <summary>
        /// The markup defines no content, so this control only runs InitializeComponent.
        /// </summary>
        public YoutubeIcon()
        {
            InitializeComponent();
        }
    }
}
