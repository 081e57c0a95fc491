using System.Windows;
using System.Windows.Controls;

namespace VisualVELRALIX.Views
{
    /// <summary>
    /// Interaction logic for BotonesControl.xaml
    /// </summary>
    public partial class BotonesControl : UserControl
    {
        public BotonesControl()
        {
            // Builds the empty grid declared in the XAML; nothing else happens here.
            InitializeComponent();
        }
    }
}
