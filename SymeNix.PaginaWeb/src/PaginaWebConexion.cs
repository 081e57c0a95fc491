/*
 * Tracks whether a page's site can be reached, as an E_ConexionPaginaWeb state plus a readable
 * message. ActualizarEstado maps an exception, or null for not yet checked, to a state and
 * message, while ConexionExitosa records success directly. Both stamp the message with the current
 * time and raise ConexionPaginaWebActualizo.
 */
using System;
using System.Net;
using SymeNix.FTP;
using SymeNix.Tarea;

namespace SymeNix.PaginaWeb
{
    public delegate void ConexionPaginaWebActualizoDelegate(PaginaWebConexion PaginaWeb);

    public class PaginaWebConexion
    {

        public event ConexionPaginaWebActualizoDelegate ConexionPaginaWebActualizo;

        private E_ConexionPaginaWeb _Estado = E_ConexionPaginaWeb.Sin_Control;
        private String _Mensaje = "Conexion con PaginaWeb aun no verificada";
        private ManejoPagina _Pagina;
        private Exception _Ex;

        internal PaginaWebConexion(ManejoPagina Pagina, WebException WEx)
        {
            // Set before ActualizarEstado, whose messages read NombrePaginaWeb through _Pagina; no
            // handler can be attached yet, so the event does not fire here.
            _Pagina = Pagina;
            this.ActualizarEstado(WEx);
        }

        /// <summary>
        /// Checks run in order: null means unchecked, a WebException with Success or Timeout status
        /// maps to those states, and anything else is Con_Error.
        /// </summary>
        internal void ActualizarEstado(Exception Ex)
        {
            _Ex = Ex;

            if (Ex == null)
            {
                this._Estado = E_ConexionPaginaWeb.Sin_Control;
                this._Mensaje = "La conexion con el sitio: " + NombrePaginaWeb + " aun no ha sido comprobada...";
            }
            else if (Ex is WebException && (Ex as WebException).Status == WebExceptionStatus.Success)
            {
                this._Estado = E_ConexionPaginaWeb.Existosa;
                this._Mensaje = "La conexion con el sitio: " + NombrePaginaWeb + " fue exitosa.";
            }
            else if (Ex is WebException && (Ex as WebException).Status == WebExceptionStatus.Timeout)
            {
                this._Estado = E_ConexionPaginaWeb.Error_TimeOut;
                this._Mensaje = "La conexion con el sitio: " + NombrePaginaWeb + " se cancelo por Time Out!";
            }
            else
            {
                this._Estado = E_ConexionPaginaWeb.Con_Error;
                // For an error that is neither a WebException nor an FTPException, the message
                // starts with the exception's type name.
                if (Ex is WebException)
                    this._Mensaje = (Ex as WebException).Status.ToString();
                else if (Ex is FTPException)
                    this._Mensaje = (Ex as FTPException).TipoError.ToString();
                else
                    this._Mensaje = Ex.GetType().Name;
            }

            // Example: a WebException with status ConnectFailure yields the message
            // ConnectFailure, then its Message on a new line, then the timestamp line.
            if (Ex != null)
                this._Mensaje += "\n" + Ex.Message;

            this._Mensaje += "\nMensaje Actualizado el " + DateTime.Now.ToString();

            if (ConexionPaginaWebActualizo != null)
                ConexionPaginaWebActualizo(this);


        }

        /// <summary>
        /// Clears the stored exception and sets success without going through ActualizarEstado, so
        /// no exception text is added.
        /// </summary>
        internal void ConexionExitosa()
        {
            _Ex = null;
            this._Estado = E_ConexionPaginaWeb.Existosa;
            this._Mensaje = "La conexion con el sitio: " + NombrePaginaWeb + " fue exitosa.";
            this._Mensaje += "\nMensaje Actualizado el " + DateTime.Now.ToString();

            if (ConexionPaginaWebActualizo != null)
                ConexionPaginaWebActualizo(this);
        }

        public String NombrePaginaWeb
        {
            // Needs a non-null page, since every message built above reads this property.
            get { return _Pagina.NombreHost; }
        }

        public E_ConexionPaginaWeb EstadoConexion
        {
            get { return _Estado; }
        }

        public String MensajeEstadoConexion
        {
            get
            {
                return _Mensaje;
            }
        }
    }
}
