using System;
using System.Timers;
using VisualVELRALIX.ServicioAutentificacion;
using System.ServiceModel;
using System.Net.NetworkInformation;

namespace VisualVELRALIX.Services
{
    /// <summary>
    /// Servicio de la interface para verificar el estado de la conexion
    /// </summary>
    public class ConexionServicio : IDisposable, IConexionServicio
    {
        #region Propiedades autoimplementadas

        /// <summary>
        /// Evento que notifica a quien se subscriba que la conexion a cambiado
        /// </summary>
        public event ConexionCambioDelegate ConexionCambio;

        #endregion Propiedades autoimplementadas

        #region Atributos

        /// <summary>
        /// Acceso al servicio de autentficacion, este sirve para ejecutar el testar conexion
        /// </summary>
        private IAutorizacionUsuarios UsuarioServicio;

        /// <summary>
        /// El timer de forma tal que permita realizar mocks
        /// </summary>
        private ITiempo TiempoChequeo;

        /// <summary>
        /// Acceso a la funcion ping de forma tal que permita realizar mocks
        /// </summary>
        private IPing Ping;

        /// <summary>
        /// Flag para  saber si seguir o no chequeando la conexion
        /// </summary>
        private bool Cancelar;

        #endregion Atributos

        #region Propiedades

        /// <summary>
        /// Permite configurar cuanto tiempo queremos que se espere entre chequeos
        /// </summary>
        private int _milisegundosDeEsperaEntreChequeos;
        public int MilisegundosDeEsperaEntreChequeos 
        {
            get
            {
                return _milisegundosDeEsperaEntreChequeos;
            }
            set
            {
                // Negative values are ignored and keep the previous interval; zero is passed on to
                // the timer.
                if (value < 0 ) return;
                _milisegundosDeEsperaEntreChequeos = value;
                TiempoChequeo.Interval = _milisegundosDeEsperaEntreChequeos;
            
            }
        }
        /// <summary>
        /// Guarda el ultimo estado de la conexion en su interno
        /// </summary>
        private EstadoConexion estadoUltimo = EstadoConexion.SinChequear;
        #endregion

        #region Constructores

        /// <summary>
        /// Constructor de inicializacion
        /// </summary>
        /// <param name="UsuarioServicio"></param>
        /// <param name="TiempoChequeo"></param>
        /// <param name="Ping"></param>
        public ConexionServicio(IAutorizacionUsuarios UsuarioServicio, ITiempo TiempoChequeo, IPing Ping)
        {
            // Cancelar must start false so the first Elapsed restarts the timer.
            Cancelar = false;
            this.UsuarioServicio = UsuarioServicio;
            ((ClientBase<IAutorizacionUsuarios>)this.UsuarioServicio).ClientCredentials.UserName.UserName = System.Configuration.ConfigurationManager.AppSettings["UsuarioServicio"];
            ((ClientBase<IAutorizacionUsuarios>)this.UsuarioServicio).ClientCredentials.UserName.Password = System.Configuration.ConfigurationManager.AppSettings["ContrasenaServicio"];
            this.TiempoChequeo = TiempoChequeo;
            this.Ping = Ping;
            // With AutoReset false the timer fires once per Start; the handler restarts it, so
            // checks never overlap and the real period is the interval plus the check time.
            TiempoChequeo.Elapsed += new ElapsedEventHandler(TiempoChequeo_Elapsed);
            TiempoChequeo.AutoReset = false;
            // Set after TiempoChequeo is assigned, because the setter writes its Interval.
            MilisegundosDeEsperaEntreChequeos = 3000;
        }

        #endregion Constructores

        #region Metodos

        /// <summary>
        /// Funcion que se encarga de comenzar a chequear la conexion
        /// </summary>
        public void ComenzarChequeoDeConexion()
        {
            TiempoChequeo.Start();
        }

        /// <summary>
        /// Funcion que se ejecuta al llegar a cumplirse los 3 segundos, realiza las
        /// verificaciones y en caso de que el estado de la funcion sea diferente del 
        /// ultimo estado de la conexion, entonces ejecuta el evento de notificacion
        /// </summary>
        /// <param name="sender">Objecto que envia</param>
        /// <param name="e">Argumentos del tiempo</param>
        private void TiempoChequeo_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopped while checking, so the ping and service call, which may block, do not run
            // twice at once.
            TiempoChequeo.Stop();
            // Cancelar is read after the check, so a Dispose during a check prevents the restart.
            // The restart runs even when a ConexionCambio handler throws.
            try { ChequearConexion(); }
            finally { if (!Cancelar) TiempoChequeo.Start(); }
        }

        /// <summary>
        /// Chequear la conexion
        /// </summary>
        private void ChequearConexion()
        {
            bool internet = false;
            bool servicio = false;
            EstadoConexion estado = EstadoConexion.SinWebService;

            try
            {
                // Any exception, such as a host that cannot be resolved, counts as no internet.
                internet = Ping.Send("www.google.com.ar") == IPStatus.Success;
            }
            catch (Exception)
            {
                internet = false;
            }

            try
            {
                // Any exception from the service call, not only WCF faults, counts as the service
                // being unreachable.
                UsuarioServicio.TestearConexion();
                servicio = true;
            }
            catch (Exception)
            {
                servicio = false;
            }
            // A reachable service means Conectado even if the ping failed; ping success with
            // service failure gives SinWebService; both failing gives Desconectado.
            if (servicio) estado = EstadoConexion.Conectado;
            else
                if (internet) estado = EstadoConexion.SinWebService;
                else estado = EstadoConexion.Desconectado;


            // estadoUltimo starts as SinChequear, which this method never produces, so the first
            // check always raises the event; later checks raise it only on change.
            if (estadoUltimo != estado)
            {
                // With the Tiempo timer this runs on a thread-pool thread, so handlers that touch
                // the UI must marshal to it themselves.
                if (ConexionCambio != null)
                    ConexionCambio(estado);
                // Updated even when nobody is subscribed, so a later subscriber hears only later
                // changes.
                estadoUltimo = estado;
            }
        }

        #endregion Metodos

        #region Interface IDisposable Members

        /// <summary>
        /// Funcion que destruye el objecto
        /// </summary>
        public void Dispose()
        {
            // Set before Stop so a check already in progress does not start the timer again.
            Cancelar = true;
            TiempoChequeo.Stop();
        }

        #endregion
    }
}
