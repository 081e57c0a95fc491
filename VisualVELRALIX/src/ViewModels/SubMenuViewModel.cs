/*
 * Keeps a private list of workspaces, filled in the constructor with only the injected
 * FacturacionViewModel, and exposes the selected one as WorkspaceActual for binding.
 * SetActiveWorkspace picks a workspace by type and notifies the view only when the selection
 * changes. It also supplies fixed welcome and application-name texts.
 */
using System.Collections.Generic;
using VisualVELRALIX.Services;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using GalaSoft.MvvmLight;
using VisualVELRALIX.Views;
using System.ComponentModel.DataAnnotations;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Documents;

namespace VisualVELRALIX.ViewModels
{
    public class SubMenuViewModel : WorkspaceViewModel
    {
        public const string WorkspaceActualPropertyName = "WorkspaceActual";     
        private WorkspaceViewModel _workspaceActual = null;
        /// <summary>
        /// Filled only in the constructor, so SetActiveWorkspace can only select among the
        /// workspaces added there.
        /// </summary>
        private List<WorkspaceViewModel> Workspaces;

        public SubMenuViewModel(FacturacionViewModel Facturacion)
        {
            Workspaces = new List<WorkspaceViewModel>();
            Workspaces.Add(Facturacion);

            SetActiveWorkspace<FacturacionViewModel>();
        }

        /// <summary>
        /// FirstOrDefault picks the first workspace assignable to T. If none matches,
        /// WorkspaceActual becomes null and the view is notified of that.
        /// </summary>
        public void SetActiveWorkspace<T>() where T : WorkspaceViewModel
        {
            WorkspaceActual = Workspaces.FirstOrDefault(vm => vm is T);
        }

        public WorkspaceViewModel WorkspaceActual
        {
            get { return _workspaceActual; }
            set
            {
                if (_workspaceActual == value)
                    return;

                _workspaceActual = value;
                this.RaisePropertyChanged(WorkspaceActualPropertyName);
            }
        }

        public string Welcome
        {
            get { return 
                "Bienvenido al Sistema de Farmacias VELRALIX"; }
        }

        public string NombreAplicacion
        {
            get { return "Sistema de Farmacias VELRALIX"; }
        }
    }
}
