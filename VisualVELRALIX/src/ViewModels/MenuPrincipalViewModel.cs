using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;
using VisualVELRALIX.ViewModels;
using System.Windows.Controls.DataVisualization.Charting;
using GalaSoft.MvvmLight.Command;
using VisualVELRALIX.Views;
using System.Windows.Resources;
using System.Windows.Media;

namespace VisualVELRALIX.ViewModels
{
    #region Menu principal

    /// <summary>
    /// ViewModel para la pantalla principal
    /// </summary>
    public class MenuPrincipalViewModel : WorkspaceViewModel
    {
        public MenuPrincipalViewModel()
        {
            MenuFacturacionCommand = new RelayCommand(menuFacturacionCommand);
            
            
            // In the designer the menus are not built, so MenuVentas, MenuClientesProveedores and
            // MenuProductos stay null there.
            if (!IsInDesignMode)
            {
                CreacionDeMenues();
            }
        }
        


        /// <summary>
        /// Obtiene el listado de la barra de Ventas
        /// </summary>
        public ObservableCollection<CommandViewModel> MenuVentas { get; private set; }

        /// <summary>
        /// Obtiene el listado de la barra de Clientes y Proveedores
        /// </summary>
        public ObservableCollection<CommandViewModel> MenuClientesProveedores { get; private set; }

        /// <summary>
        /// Obtiene el listado de oopciones de la barra de productos
        /// </summary>
        public ObservableCollection<CommandViewModel> MenuProductos { get; private set; }

        /// <summary>
        /// Procedimiento que crea los menues contextuales
        /// </summary>
        private void CreacionDeMenues()
        {
            // The menus are built in the constructor because these properties raise no change
            // notification, so a later assignment would not reach existing bindings.
            MenuVentas = new ObservableCollection<CommandViewModel>();
            // Both sales entries run the same ProcedimientoMenues, so a click does not tell which
            // entry was chosen.
            MenuVentas.Add(new CommandViewModel("Facturación al Publico", new RelayCommand(ProcedimientoMenues)));
            MenuVentas.Add(new CommandViewModel("Administración y Control", new RelayCommand(ProcedimientoMenues)));

            // Clients/suppliers and products start as empty lists and get no entries here.
            MenuClientesProveedores = new ObservableCollection<CommandViewModel>();

            MenuProductos = new ObservableCollection<CommandViewModel>();
        }

        private void ProcedimientoMenues()
        {
        }

        /// <summary>
        /// Obtiene el mensaje de bienvenida
        /// </summary>
        public string Welcome
        {
            get
            {
                return "Bienvenido al Sistema de Farmacias VELRALIX";
            }
        }

        /// <summary>
        /// Obtiene el nombre de la aplicacion
        /// </summary>
        public string NombreAplicacion
        {
            get
            {
                // The leading space is part of the returned name.
                return " Visual Velralix";
            }
        }

        /// <summary>
        /// Obtiene el command para lo clicks sobre el menu de facturacion
        /// </summary>
        public RelayCommand MenuFacturacionCommand { get; private set; }

        private void menuFacturacionCommand()
        {
            // The click is passed to the main window's submenu command through the static locator,
            // with a null parameter.
            ViewModelLocator.VentanaPrincipalVELRALIX.MostrarSubMenuCommand.Execute(null);
        }
    }

    #endregion Menu principal
}
