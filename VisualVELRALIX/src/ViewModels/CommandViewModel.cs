using System.Windows.Input;
using GalaSoft.MvvmLight;

namespace VisualVELRALIX.ViewModels
{
    /// <summary>
    /// Opcion de un menu: el texto que se muestra y el comando que ejecuta
    /// </summary>
    public class CommandViewModel : ViewModelBase
    {
        public CommandViewModel(string DisplayName, ICommand Command)
        {
            this.DisplayName = DisplayName;
            this.Command = Command;
        }

        public string DisplayName { get; private set; }

        public ICommand Command { get; private set; }
    }
}
