/*
 * Exposes a connection status to the view as a check level and a display text. The constructor
 * subscribes to the service's ConexionCambio event and starts its check. Each reported
 * EstadoConexion is then mapped to a matching level and text pair. Both properties raise change
 * notification only when the value really changes.
 */
using VisualVELRALIX.Services;
using GalaSoft.MvvmLight;

namespace VisualVELRALIX.ViewModels
{
    public class ConexionViewModel : ViewModelBase
    {
        private TipoEstadoChequeo _estadoConexion;
        private string _sestadoConexion;

        /// <summary>
        /// In design mode the service is neither subscribed to nor started, so the designer shows
        /// the initial Precaucion level with its text.
        /// </summary>
        public ConexionViewModel(IConexionServicio Servicio)
        {
            _sestadoConexion = "Sin Servidor...";
            _estadoConexion = TipoEstadoChequeo.Precaucion;
            if (!IsInDesignMode)
            {
                Servicio.ConexionCambio += new ConexionCambioDelegate(Servicio_ConexionCambio);
                Servicio.ComenzarChequeoDeConexion();
            }
        }

        /// <summary>
        /// Conectado, SinWebService and Desconectado each set both properties. Any other
        /// EstadoConexion value leaves both unchanged.
        /// </summary>
        void Servicio_ConexionCambio(EstadoConexion EstadoConexion)
        {
            if (EstadoConexion == EstadoConexion.Conectado)
            {
                this.EstadoDeConexion = TipoEstadoChequeo.Correcto;
                TextoEstadoDeConexion = "En Linea";
            }
            else if (EstadoConexion == EstadoConexion.SinWebService)
            {
                this.EstadoDeConexion = TipoEstadoChequeo.Precaucion;
                TextoEstadoDeConexion = "Sin Servidor...";

            }
            else if (EstadoConexion == Services.EstadoConexion.Desconectado)
            {
                this.EstadoDeConexion = TipoEstadoChequeo.Error;
                TextoEstadoDeConexion = "Sin Internet!";
            }
        }

        public TipoEstadoChequeo EstadoDeConexion
        {
            get { return _estadoConexion; }
            set
            {
                // Equal values return early, so bound controls are not notified when nothing
                // changed.
                if (value == _estadoConexion) return;
                _estadoConexion = value;
                base.RaisePropertyChanged("EstadoDeConexion");
            }
        }

        public string TextoEstadoDeConexion
        {
            get { return _sestadoConexion; }
            set
            {
                if (value == this._sestadoConexion) return;
                _sestadoConexion = value;
                base.RaisePropertyChanged("TextoEstadoDeConexion");
            }
        }
    }
}
