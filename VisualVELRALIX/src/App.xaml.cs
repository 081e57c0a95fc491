using System.Windows;
using GalaSoft.MvvmLight.Threading;

namespace VisualVELRALIX
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        static App()
        {
            // The commands return to the UI thread through DispatcherHelper.UIDispatcher.
            DispatcherHelper.Initialize();
        }
    }
}
