using System.Windows;
using System.Windows.Controls;

namespace MireNia
{
    /// <summary>
    /// Interaction logic for TitleControl.xaml
    /// </summary>
    public partial class TitleControl : UserControl
    {
        /// <summary>
        /// Builds the visual tree declared in TitleControl.xaml, including titleTextBlock.
        /// </summary>
        public TitleControl()
        {
            InitializeComponent();
        }
    }
}
