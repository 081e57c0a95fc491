using System;

namespace SymeNix.PaginaWeb
{
    /// <summary>
    /// Item a actualizar desde una pagina web. Avisa cada cambio de estado por EstadoItemCambio.
    /// </summary>
    public class ItemActualizacion : IDisposable
    {
        /// <summary>
        /// Estados del item: espera, se esta bajando, bajado en parte, terminado o con error.
        /// </summary>
        public enum E_TipoEstado
        {
            Esperando,
            Trabajando,
            FinalizadoParcial,
            Finalizado,
            Error
        }

        public delegate void EstadoItemCambioDelegate(ItemActualizacion Item, E_TipoEstado EstadoAnterior);
        public event EstadoItemCambioDelegate EstadoItemCambio;

        private String _URL;
        private String _Nombre;
        private DateTime _Fecha;
        private String _MarcaDeAgua;
        private String _IdentificacionUnica;
        private E_TipoEstado _Estado = E_TipoEstado.Esperando;
        private Object _InformacionExtra = null;

        public ItemActualizacion(ManejoPagina Pagina, String URL, String Nombre, DateTime Fecha, String MarcaDeAgua)
        {
            _URL = URL;
            _Nombre = Nombre;
            _Fecha = Fecha;
            _MarcaDeAgua = MarcaDeAgua;
            // Hasta que se agregue una, la identificacion unica es la URL
            _IdentificacionUnica = URL;
        }

        public void AgregarIdentificacionUnica(String IdentificacionUnica)
        {
            _IdentificacionUnica = IdentificacionUnica;
        }

        public String IdentificacionUnica
        {
            get { return _IdentificacionUnica; }
        }

        /// <summary>
        /// Cambiar a un estado distinto avisa por EstadoItemCambio con el estado anterior.
        /// </summary>
        public E_TipoEstado Estado
        {
            get { return _Estado; }
            set
            {
                if (_Estado == value) return;
                E_TipoEstado Anterior = _Estado;
                _Estado = value;
                if (EstadoItemCambio != null)
                    EstadoItemCambio(this, Anterior);
            }
        }

        public String URL
        {
            get { return _URL; }
        }

        public String Nombre
        {
            get { return _Nombre; }
        }

        public DateTime Fecha
        {
            get { return _Fecha; }
        }

        public String MarcaDeAgua
        {
            get { return _MarcaDeAgua; }
        }

        public Object InformacionExtra
        {
            get { return _InformacionExtra; }
            set { _InformacionExtra = value; }
        }

        //Liberar Recursos
        public void Dispose()
        {
            EstadoItemCambio = null;
        }
    }
}
