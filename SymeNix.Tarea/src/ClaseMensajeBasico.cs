/*
 * Holds one message as data. Type, title, subject, sender, recipient and body are set by the
 * constructor, while MensajeExtra, InformacionExtra and TipoMensaje stay writable afterwards.
 * Whoever handles the message reports back by calling MensajeFueLeido or MensajeFueIgnorado, which
 * raise the matching event with the message itself as sender.
 * ClaseTareaCompilada.EnviarMensajeAlCentroVelralix builds these with type SoloMensaje and wraps
 * them in a ClaseTareaEntreCruces to send them.
 */
namespace SymeNix.Tarea
{
    public interface IClaseMensaje
    {
        string Titulo { get; }
    }

    /// <summary>
    /// Solo es la definicion de como debe ser un mensaje
    /// el mismo se instancian en la definicion de cada area
    /// y se cargan en el "CentroComunicacionCentroVelralix"
    /// </summary>
    public class ClaseMensajeBasico : IClaseMensaje
    {
        /// <summary>
        /// Error is the only negative value; the other values count up from 0.
        /// </summary>
        public enum E_TipoMensaje { 
            Error = -1,
            SoloMensaje = 0,
            SoloMensajeConPregunta = 1,
            SoloMensajeFinalizado = 2
        }
        //mensaje avisando que fue revisado
        public delegate void MensajeLeidoDelegate(ClaseMensajeBasico sender);
        /// <summary>
        /// Both events carry only the message, so a handler shared by several messages tells them
        /// apart through sender.
        /// </summary>
        public event MensajeLeidoDelegate MensajeLeido;

        //mensaje avisando que fue ignorado
        public delegate void MensajeIgnoradoDelegate(ClaseMensajeBasico sender);
        public event MensajeIgnoradoDelegate MensajeIgnorado;

        //Genericos del mensaje
        private E_TipoMensaje _TipoMensaje = E_TipoMensaje.SoloMensaje;
        private string _Titulo;
        private string _Asunto;
        private string _Desde;
        private string _Hasta;
        private string _Mensaje;

        /// <summary>
        /// Starts empty rather than null, so it can be appended to without a null check; the other
        /// text fields keep whatever the constructor got, null included.
        /// </summary>
        private string _MensajeExtra = "";

        //Informacion extra cargada por la area
        private object _InformacionExtra = null;

        public ClaseMensajeBasico(E_TipoMensaje TipoMensaje, string Titulo, string Asunto, string Desde, string Hasta, string Mensaje)
        {
            _TipoMensaje = TipoMensaje;
            _Titulo = Titulo;
            _Asunto = Asunto;
            _Desde = Desde;
            _Hasta = Hasta;
            _Mensaje = Mensaje;
        }
        //----------------------------------------------------------------------        
        public void MensajeFueLeido(){
            // With no subscriber the call does nothing instead of throwing.
            if (MensajeLeido != null) MensajeLeido(this);
        }
        public void MensajeFueIgnorado(){
            if (MensajeIgnorado != null) MensajeIgnorado(this);
        }
        //----------------------------------------------------------------------        
        //Generico(Properties)
        public string Titulo {
            get { return _Titulo; }
        }
        public string Asunto {
            get { return _Asunto; }
        }
        public string Desde {
            get { return _Desde; }
        }
        public string Hasta {
            get { return _Hasta; }
        }
        public string Mensaje {
            get { return _Mensaje; }
        }
        public string MensajeExtra {
            get { return _MensajeExtra; }
            set { _MensajeExtra = value; }
        }
        public object InformacionExtra{
            get { return _InformacionExtra; }
            set { _InformacionExtra = value; }
        }
        public E_TipoMensaje TipoMensaje {
            get { return _TipoMensaje; }
            set { _TipoMensaje = value; }
        }

        /// <summary>
        /// Mensaje and Titulo are left out; Desde "A", Hasta "B" and Asunto "C" give "Desde: A,
        /// Hasta: B, Asunto: C".
        /// </summary>
        public override string ToString()
        {
            return "Desde: " + this._Desde + ", Hasta: " + this._Hasta + ", Asunto: " + this.Asunto;
        }
    }
}
