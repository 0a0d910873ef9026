using System.Windows;

namespace MireNia
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The first window comes from StartupUri in App.xaml, so the constructor needs no setup of
        /// its own.
        /// </summary>
        public App()
        {
        }
    }
}
