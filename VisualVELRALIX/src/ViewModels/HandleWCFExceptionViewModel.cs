/*
 * Shows a communication error and keeps retrying the connection on a timer until it succeeds or
 * the user cancels. RecibirError joins the messages of the exception and its inner exceptions,
 * shows them and starts the timer. Each tick stops the timer and calls TestearConexion; on success
 * it clears the error and raises ResolvioExcepcion with true, while any exception restarts the
 * timer for another try. CancelarTesteo stops the retries and raises ResolvioExcepcion with false.
 * CanceloTesteo and ViewModelLocator.IsDisposing are checked so that a cancelled test or a
 * shutdown does not report success.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using VisualVELRALIX.ServicioAutentificacion;
using System.Windows;
using VisualVELRALIX.Services;
using System.Timers;


namespace VisualVELRALIX.ViewModels
{
    public class HandleWCFExceptionViewModel : ViewModelBase, IHandleWCFExceptionViewModel
    {
        private IAutorizacionUsuarios Conectar;
        private ITiempo tiempoConexion;
        public event ResolvioExcepcionDelegate ResolvioExcepcion;

        //Cancelar y comprobar que se cancelo :D
        public RelayCommand CancelarTesteoCommand { get; set; }
        /// <summary>
        /// Set by CancelarTesteo and reset by RecibirError; a tick that arrives after a cancel
        /// exits without testing.
        /// </summary>
        private bool CanceloTesteo = false;

        public HandleWCFExceptionViewModel(IAutorizacionUsuarios Conectar, ITiempo TiempoConexion)
        {
            this.Conectar = Conectar;

            this.CancelarTesteoCommand = new RelayCommand(CancelarTesteo);

            this.tiempoConexion = TiempoConexion;
            this.tiempoConexion.Elapsed += (s, e) => tiempoConexion_Elapsed(s, e);
            // Retries every 2000 ms unless a caller changes the interval.
            this.IntervaloMilisegundosConexion = 2000;

            this.MensajeError = "";
            this.ProblemaResuelto = false;
            this.MostrarError = false;
        }

        private void tiempoConexion_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopped first so a slow test can't overlap the next tick; only the catch starts it
            // again, so the early returns for disposal or cancellation end the retries.
            tiempoConexion.Stop();
            try {
                if (ViewModelLocator.IsDisposing)
                    return;

                //Si el usuario cancelo no resuelvo el problema ( ._ .)
                if (CanceloTesteo)
                    return;

                Conectar.TestearConexion();
                
                this.ProblemaResuelto = true;
                this.MostrarError = false;
                this.MensajeError = "";

                // Checked again because disposal or a cancel may have happened while
                // TestearConexion was running.
                if (!ViewModelLocator.IsDisposing)
                    if (ResolvioExcepcion != null && !CanceloTesteo)
                        ResolvioExcepcion(true);
            }
            catch (Exception)
            {
                tiempoConexion.Start();;
            }
        }
        private void CancelarTesteo()
        {
            CanceloTesteo = true;
            ///Evitar que siga molestando....
            tiempoConexion.Stop();
            
            this.ProblemaResuelto = false;
            this.MostrarError = false;

            //Obviamente ya se resolvio, ya te cansate ._.#
            if (!ViewModelLocator.IsDisposing)
                if (ResolvioExcepcion != null)
                    ResolvioExcepcion(false);
        }

        public void RecibirError(Exception Ex)
        {
            this.ProblemaResuelto = false;
            CanceloTesteo = false;

            //---Muestro todos los mensajes---//
            string strErrorMessage = Ex.Message;
            var ExInterna = Ex.InnerException;
            while (ExInterna != null)
            {
                // Each inner message goes on its own line: an outer "A" wrapping "B" gives "A\nB".
                strErrorMessage += "\n" + ExInterna.Message;
                ExInterna = ExInterna.InnerException;
            }

            this.MensajeError = strErrorMessage;
            this.MostrarError = true;

            // Restarting the timer begins a new retry cycle even if an earlier one was cancelled.
            tiempoConexion.Start();
        }

        #region Propiedades
        private int _intervaloConexion;
        public int IntervaloMilisegundosConexion {
            get {
                return _intervaloConexion;
            }
            set {
                // Negative values are ignored and the previous interval is kept; zero is passed to
                // the timer unchanged.
                if (value < 0)
                    return;

                _intervaloConexion = value;

                this.tiempoConexion.Interval = value;
            }
        }

        private string _mensajeError;
        public string MensajeError
        {
            get
            {
                return _mensajeError;
            }
            set
            {
                _mensajeError = value;
                RaisePropertyChanged("MensajeError");
            }
        }

        private bool _problemaResuelto;
        public bool ProblemaResuelto {
            get {
                return _problemaResuelto;
            }
            set {
                _problemaResuelto = value;
                RaisePropertyChanged("ProblemaResuelto");
            }
        }

        private bool _mostrarError;
        public bool MostrarError {
            get {
                return _mostrarError;
            }
            set {
                _mostrarError = value;
                RaisePropertyChanged("MostrarError");
            }
        }
        #endregion
    }
}
