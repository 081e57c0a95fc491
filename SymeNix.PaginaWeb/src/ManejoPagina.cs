using System;
using System.Net;
using System.Text;

namespace SymeNix.PaginaWeb
{
    /// <summary>
    /// Maneja un sitio web: baja sus paginas, guarda el estado de la conexion y la cola de items.
    /// </summary>
    public class ManejoPagina
    {
        public event FinDescargaPaginaWebDelegate FinDescargaPaginaWeb;
        public event ItemActualizacion.EstadoItemCambioDelegate ItemEstadoCambio;

        private String _NombreHost;
        private ContenedorItems _Items;
        private PaginaWebConexion _Conexion;

        /// <summary>
        /// Constructor del manejador del sitio
        /// </summary>
        /// <param name="NombreHost">Host del sitio, o host:puerto</param>
        public ManejoPagina(String NombreHost)
        {
            _NombreHost = NombreHost;
            _Items = new ContenedorItems(this);
            _Conexion = new PaginaWebConexion(this, null);
        }

        /// <summary>
        /// Baja la pagina http://NombreHost + Ruta y devuelve su texto. Actualiza el estado de la conexion.
        /// </summary>
        /// <param name="Ruta">Ruta de la pagina, ej: /index.html</param>
        public String DescargarPagina(String Ruta)
        {
            String Texto;
            try
            {
                using (WebClient Cliente = new WebClient())
                {
                    Cliente.Encoding = Encoding.UTF8;
                    Texto = Cliente.DownloadString("http://" + _NombreHost + Ruta);
                }
            }
            catch (WebException WEx)
            {
                _Conexion.ActualizarEstado(WEx);
                throw;
            }

            _Conexion.ConexionExitosa();
            if (FinDescargaPaginaWeb != null)
                FinDescargaPaginaWeb(this);
            return Texto;
        }

        /// <summary>
        /// Lo llama ContenedorItems cuando cambia el estado de uno de sus items.
        /// </summary>
        internal void _ItemEstadoCambio(ItemActualizacion Item, ItemActualizacion.E_TipoEstado EstadoAnterior)
        {
            if (ItemEstadoCambio != null)
                ItemEstadoCambio(Item, EstadoAnterior);
        }

        public String NombreHost
        {
            get { return _NombreHost; }
        }

        public ContenedorItems Items
        {
            get { return _Items; }
        }

        public PaginaWebConexion Conexion
        {
            get { return _Conexion; }
        }
    }
}
