/*
 * View model for calendar events that keeps the event service, a two-entry context menu and a list
 * of upcoming events. The search command asks the service for events from now to thirty days ahead
 * and refills the list. The clear command empties that list. The menu's create entry only shows
 * the selected day when one is set. Both commands work on the one collection made in the
 * constructor, so it must exist before they run.
 */
using System;
using System.Collections.Generic;
using VisualVELRALIX.Models;
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using VisualVELRALIX.Infrastructure.Environment;
using VisualVELRALIX.Views;
using System.Windows.Controls.DataVisualization.Charting;
using GalaSoft.MvvmLight.Command;
using VisualVELRALIX.Infrastructure;
using System.Windows;
using System.Xml.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Timers;
using System.Net.NetworkInformation;
using System.Windows.Controls.DataVisualization;



namespace VisualVELRALIX.ViewModels
{ 
    /// <summary>
    /// ViewModel para los eventos del calendario
    /// </summary>
    public partial class EventosDelCalendarioViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Used only by BuscarEventosProximos, for the date-range query.
        /// </summary>
        ServicioCalendarioEventos.ICalendarioEventosServicio _servicio;

        private DateTime? _diaSeleccionado;
        private ObservableCollection<CommandViewModel> _contextMenu;
        private ObservableCollection<ServicioCalendarioEventos.EventoDelCalendario> _eventosProximos;

        public RelayCommandHandleWCFException BuscarEventosProximosCommand { get; set; }
        public RelayCommandHandleWCFException LimpiarEventosProximosCommand { get; set; }

        public EventosDelCalendarioViewModel(ServicioCalendarioEventos.ICalendarioEventosServicio Servicio)
        {
            _servicio = Servicio;
            ContextMenu = new ObservableCollection<CommandViewModel>();
            // Menu entries wrap plain RelayCommand rather than the WCF-exception variant used for
            // the other two commands.
            ContextMenu.Add(new CommandViewModel("Crear nuevo evento...", new RelayCommand(CrearNuevoEventoCommand)));
            ContextMenu.Add(new CommandViewModel("Ver todos los eventos...", new RelayCommand(VerTodosLosEventosCommand)));

            BuscarEventosProximosCommand = new RelayCommandHandleWCFException(BuscarEventosProximos);
            LimpiarEventosProximosCommand = new RelayCommandHandleWCFException(LimpiarEventosProximos);

            // Created once here; search and clear change this instance in place instead of
            // replacing it, so views bound to it see items come and go through collection
            // notifications.
            EventosProximos = new ObservableCollection<ServicioCalendarioEventos.EventoDelCalendario>();
        }

        public ObservableCollection<CommandViewModel> ContextMenu
        {
            get
            {
                return _contextMenu;
            }

            protected set
            {
                // Assigning the same reference raises no PropertyChanged.
                if (_contextMenu == value) return;
                _contextMenu = value;
                RaisePropertyChanged("ContextMenu");
            }
        }
        private void BuscarEventosProximos()
        {
            // Window runs from the current moment to thirty days later; for example, a search at
            // noon asks for events up to noon thirty days on.
            DateTime desde = DateTime.Now;
            DateTime hasta = DateTime.Now.AddDays(30);
            // Clearing comes before the service call, so if the call throws the list stays empty.
            EventosProximos.Clear();
            EventosProximos.AddRange(_servicio.getEventosDesdeHasta(desde, hasta));
        }
        private void LimpiarEventosProximos()
        {
            EventosProximos.Clear();
        }

        /// <summary>
        /// Guarda el dia seleccionado
        /// </summary>
        public DateTime? DiaSeleccionado
        {
            get
            {
                return _diaSeleccionado;
            }
            set
            {
                // Nullable comparison: two nulls or two equal dates count as unchanged and raise
                // no notification.
                if (_diaSeleccionado == value) return;
                _diaSeleccionado = value;
                RaisePropertyChanged("DiaSeleccionado");
            }
        }
        public ObservableCollection<ServicioCalendarioEventos.EventoDelCalendario> EventosProximos
        {
            get
            {
                return _eventosProximos;
            }
            protected set
            {
                if (_eventosProximos == value) return;
                _eventosProximos = value;
                RaisePropertyChanged("EventosProximos");
            }
        }
        private void CrearNuevoEventoCommand()
        {
            // With no day selected the command does nothing.
            if (_diaSeleccionado != null)
            {
                MessageBox.Show(_diaSeleccionado.ToString());
            }
        }
        private void VerTodosLosEventosCommand()
        {
        }
    }
}
