/*
 * Backs the main window. It holds the workspace view model the window currently shows, and two
 * commands switch that workspace between the main menu and the submenu. It also exposes date and
 * time strings and a background image for binding. The constructor fills the date texts once and,
 * outside the designer, builds the commands, loads the background and starts a 30-second timer
 * whose tick rewrites the date and time texts. Each property setter raises a change notification
 * only when the new value differs from the stored one.
 */
using System;
using System.Text;
using VisualVELRALIX.Controls;

using VisualVELRALIX.Properties;
using VisualVELRALIX.ServicioPruebaPUSH;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight.Command;
using System.Windows.Threading;

namespace VisualVELRALIX.ViewModels
{
    public class VentanaPrincipalViewModel : GalaSoft.MvvmLight.ViewModelBase
    {

        #region Campos
        /// <summary>
        /// Kept so the commands can switch back to either workspace; both come from the
        /// constructor.
        /// </summary>
        MenuPrincipalViewModel MenuPrincipal;
        SubMenuViewModel SubMenu;
        
        CallBackPruebaPUSH callBackPruebaPUSH;
        RESTServicioPruebaPUSHClient PruebaPUSH;


        /// <summary>
        /// Created with the view model, so it runs on the dispatcher of the thread that builds it
        /// and its ticks arrive on that thread, where bound properties can be updated.
        /// </summary>
        DispatcherTimer HoraFecha = new DispatcherTimer();

        WorkspaceViewModel _workspaceActual = null;
        BitmapImage _imagenDeFondo;

        string _horaActual;
        string _fechaActual;
        string _fechaHoraActual;
        string _fechaActualizacion;

        string _numeroPruebaPUSH;
        #endregion
        #region Constructor

        public VentanaPrincipalViewModel(MenuPrincipalViewModel MenuPrincipal, SubMenuViewModel SubMenu)
        {

            this.FechaActual = "Hoy " + DateTime.Now.ToLongDateString();
            this.HoraActual = DateTime.Now.ToString("HH:mm");
            this.FechaHoraActual = DateTime.Now.ToString("dd/MM/yyyy HH:mm");
            // Set to yesterday's date once here; the timer tick does not touch it, so it stays
            // fixed for the life of the view model.
            this.FechaActualizacion = DateTime.Now.AddDays(-1).ToString("dd/MM/yyyy");

            this.MenuPrincipal = MenuPrincipal;
            this.SubMenu = SubMenu;

            // The main menu is the workspace shown first.
            this.WorkspaceActual = MenuPrincipal;

            // In the designer the commands stay null, no image loads and the timer never starts,
            // so only the date texts and the initial workspace are available there.
            if (!IsInDesignMode)
            {
                this.MostrarMenuPrincipalCommand = new RelayCommand(mostrarMenuPrincipalCommand);
                this.MostrarSubMenuCommand = new RelayCommand(mostrarSubMenuCommand);

                ImagenDeFondo = BitmapToBitmapImageConverter.Convert(VisualVELRALIX.Properties.Resources.FondoBariloche);

                // With a 30-second period the displayed minute can lag the real clock by up to 30
                // seconds; for example, at 10:00:45 the text may still read 10:00 until the next
                // tick.
                HoraFecha.Interval = new TimeSpan(0, 0, 30); //tiempo en el que se ejecutará el evento  
              
                HoraFecha.Tick += new EventHandler(HoraFecha_Tick);
                HoraFecha.Start(); //empezamos el timer  
            }
       
        }


        #endregion
        /// <summary>
        /// Recomputes the same texts as the constructor except FechaActualizacion; when the minute
        /// has not changed, the setters see equal strings and raise no notification.
        /// </summary>
        void HoraFecha_Tick(object sender, EventArgs e)
        {

            this.FechaActual = "Hoy " + DateTime.Now.ToLongDateString();
            this.HoraActual = DateTime.Now.ToString("HH:mm");
            this.FechaHoraActual = DateTime.Now.ToString("dd/MM/yyyy HH:mm");

        }
        #region Propiedades

        public string Welcome { get { return "Bienvenido al Sistema de Farmacias VELRALIX"; } }

        public string NombreAplicacion { get { return " Visual Velralix"; } }
       
     

        /// <summary>
        /// Bound content of the window; assigning another workspace makes the view show that one.
        /// </summary>
        public WorkspaceViewModel WorkspaceActual
        {
            get { return _workspaceActual; }
            set { if (_workspaceActual != value) { _workspaceActual = value; RaisePropertyChanged("WorkspaceActual"); } }
        }

        public BitmapImage ImagenDeFondo
        {
            get { return _imagenDeFondo; }
            set { if (_imagenDeFondo != value) { _imagenDeFondo = value; RaisePropertyChanged("ImagenDeFondo"); } }
        }

        public string HoraActual
        {
            get { return _horaActual; }
            set { if (_horaActual != value) { _horaActual = value; RaisePropertyChanged("HoraActual"); } }
        }

        public string FechaActual
        {
            get { return _fechaActual; }
            set { if (_fechaActual != value) { _fechaActual = value; RaisePropertyChanged("FechaActual"); } }
        }


        public string FechaHoraActual
        {
            get { return _fechaHoraActual; }
            set { if (_fechaHoraActual != value) { _fechaHoraActual = value; RaisePropertyChanged("FechaHoraActual"); } }
        }
        public string FechaActualizacion
        {
            get { return _fechaActualizacion; }
            set
            {
                if (_fechaActualizacion != value)
                {
                    _fechaActualizacion = value;
                    RaisePropertyChanged("FechaActualizacion");
                }

            }
        }
        public string NumeroPruebaPUSH
        {
            get { return _numeroPruebaPUSH; }
            set
            {
                if (_numeroPruebaPUSH != value)
                {
                    _numeroPruebaPUSH = value;
                    RaisePropertyChanged("NumeroPruebaPUSH");
                }

            }
        }



        #endregion

        #region Comandos


        /// <summary>
        /// Assigned only in the constructor outside design mode, so it is null in the designer.
        /// </summary>
        public RelayCommand MostrarMenuPrincipalCommand { get; private set; }
        void mostrarMenuPrincipalCommand()
        {
            this.WorkspaceActual = MenuPrincipal;
        }

        public RelayCommand MostrarSubMenuCommand { get; private set; }
        void mostrarSubMenuCommand()
        {
            this.WorkspaceActual = SubMenu;
        }


        #endregion

    }
}
