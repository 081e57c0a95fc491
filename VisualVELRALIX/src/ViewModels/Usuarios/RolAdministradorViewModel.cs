/*
 * Defines a role whose name "Admin" is passed to RolBaseViewModel. All three overrides are empty,
 * so this role adds no menus or screens of its own and selects no initial screen.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Threading;

namespace VisualVELRALIX.ViewModels.Usuarios
{
    public class RolAdministradorViewModel :RolBaseViewModel
    {
        public RolAdministradorViewModel()
            : base("Admin")
        {
        }

        public override void RegistarMenues(ObservableCollection<CommandViewModel> Menues)
        {
        }

        public override void RegistarPantallas(List<WorkspaceViewModel> Pantallas)
        {
        }

        public override void SeleccionarPantallaInicial()
        {
        }
    }
}
