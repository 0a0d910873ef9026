/*
 * Code-behind for a user control whose content lives entirely in its XAML; the constructor only
 * loads it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace MireNia
{
    /// <summary>
    /// Interaction logic for FaceBookIconGray.xaml
    /// </summary>
    public partial class FaceBookIconGray : UserControl
    {
        public FaceBookIconGray()
        {
            InitializeComponent();
        }
    }
}
