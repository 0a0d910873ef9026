using System.Windows.Controls;

namespace MireNia
{
    /// <summary>
    /// Interaction logic for YoutubeIconGray.xaml
    /// </summary>
    public partial class YoutubeIconGray : UserControl
    {
        public YoutubeIconGray()
        {
            // InitializeComponent loads the XAML layout and must run before any child element is
            // touched.
            InitializeComponent();
        }
    }
}
