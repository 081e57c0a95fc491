/*
 * Code-behind for the configuration view; its constructor only loads the control's XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace VisualVELRALIX.Views

{
    /// <summary>
    /// Interaction logic for ConfiguracionView.xaml
    /// </summary>
    public partial class ConfiguracionView : UserControl
    {
        public ConfiguracionView()
        {
            InitializeComponent();
        }
    }
}
