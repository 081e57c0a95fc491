using System;
using SymeNix.FTP;
using System.Net.Security;

namespace SymeNix.FTP
{
    /// <summary>
    /// Event data for an FTP operation: message, percentage, bytes moved, error and the caller's
    /// chosen response. _HoraInicio is taken when the object is built, so elapsed and remaining
    /// times count from construction, not from the start of the transfer.
    /// </summary>
    public class ProgresoEventArgs 
    {
        /// <summary>
        /// Enumeracion disponible para los diferentes tipos de mensajes durante el proceso.
        /// </summary>
        public enum E_TipoMensaje
        {
            /// <summary>
            /// El argumento del evento no contiene mensaje
            /// </summary>
            Ninguno = -2,
            /// <summary>
            /// Ocurrio un error durante el procesamiento.
            /// </summary>
            Error = -1,
            /// <summary>
            /// Envia un mensaje informativo sobre el proceso
            /// </summary>
            SoloMensaje = 0,
            /// <summary>
            /// El mensaje indica un cambio en el porcentaje de procesamiento.
            /// </summary>
            CambioPorcentaje = 1
        }


        //atributos de la clase
        private string _Mensaje;
        private int _Porcentaje;
        private Exception _Ex;
        private E_TipoMensaje _TipoMensaje = E_TipoMensaje.Ninguno;
        private long _TamanoArchivo = 0;
        private long _BytesMovidos = 0;
        private DateTime _HoraInicio = DateTime.Now;

        /// <summary>
        /// Defaults to Ignorar, so a handler that never sets Respuesta leaves the operation to
        /// continue.
        /// </summary>
        private TipoRespuestas _Respuesta = TipoRespuestas.Ignorar;
        private ArchivoFTP _ArchivoFTP = null;

        /// <summary>
        /// Constructor minimo para ProgresoEventArgs.  Debe indicarse obligatoriamente
        /// el tipo de mensaje.
        /// </summary>
        /// <param name="TamanoArchivo">Tamaño del archivo subido al FTP</param>
        /// <param name="Mensaje">Solo se envia un mensaje en string sin porcentaje</param>
        /// <param name="TipoMensaje">Tipo de mensaje a enviar</param>
        internal ProgresoEventArgs(long TamanoArchivo, string Mensaje, E_TipoMensaje TipoMensaje)
        {
            _TamanoArchivo = TamanoArchivo;
            _TipoMensaje = TipoMensaje;
            _Porcentaje = 0;
            _Ex = null;
            _Mensaje = Mensaje;
        }
        /// <summary>
        /// Envia el porcentaje de avance durante el proceso de envio FTP.
        /// </summary>
        /// <param name="TamanoArchivo">Tamaño del archivo subido al FTP</param>
        /// <param name="Mensaje">Mensaje con descripcion de accion en progreso.  Ej: Subiendo archivo</param>
        /// <param name="Porcentaje">Porcentaje completado en el proceso</param>
        internal ProgresoEventArgs(long TamanoArchivo, string Mensaje, int Porcentaje)
        {
            _TamanoArchivo = TamanoArchivo;
            _TipoMensaje = E_TipoMensaje.CambioPorcentaje;
            _Ex = null;
            // An empty or null message is replaced by a generated one, e.g. 42 gives "42%
            // Completado".
            if (Mensaje != null && Mensaje.Length > 0)
                _Mensaje = Mensaje;
            else
                _Mensaje = Porcentaje.ToString() + "% Completado";

            _Porcentaje = Porcentaje;
        }
        /// <summary>
        /// Recibe una excepcion generada durante el proceso.
        /// </summary>
        /// <param name="TamanoArchivo">Tamaño del archivo original a subir FTP</param>
        /// <param name="Ex">Referencia al error</param>
        internal ProgresoEventArgs(long TamanoArchivo, System.Exception Ex)
        {
            _TamanoArchivo = TamanoArchivo;

            _TipoMensaje = E_TipoMensaje.Error;
            _Ex = Ex;
            _Porcentaje = 0;
            // The message joins the outer exception message and every inner one, one per line,
            // from outermost to innermost.
            _Mensaje = Ex.Message;


            // _Ex is reused as the loop cursor, so it must be set back to the outer exception
            // after the loop.
            _Ex = Ex.InnerException;
            while (_Ex != null)
            {
                _Mensaje = _Mensaje + "\n" + _Ex.Message;
                _Ex = _Ex.InnerException;
            }
            _Ex = Ex;
        }
        /// <summary>
        /// Constructor de ProgresoEventArgs cuando se esta listando un FTP utilizando 
        /// el metodo EnumerarDirectorio.
        /// </summary>
        /// <param name="ArchivoFTP">Archivo desde donde se vigila el progreso</param>
        /// <param name="Mensaje">Mensaje con descripcion de accion en progreso.  Ej: Listado Fecha Archivo</param>
        internal ProgresoEventArgs(ArchivoFTP ArchivoFTP, string Mensaje)
        {
            _TipoMensaje = E_TipoMensaje.SoloMensaje;

            _ArchivoFTP = ArchivoFTP;
            // ArchivoFTP must not be null, since its size is read here.
            _TamanoArchivo = ArchivoFTP.Tamano;
            _Mensaje = Mensaje;
            _Ex = null;
            _Porcentaje = 0;
        }
        /// <summary>
        /// Setea los bytes movidos y establece un porcentaje de acuerdo al tamaño del archivo.
        /// </summary>
        /// <param name="BytesMovidos">Bytes movidos en el proceso</param>
        internal void setBytesMovidos(long BytesMovidos)
        {
            int iPorcentaje = 0;

            // A negative byte count keeps the previous value, but the percentage below is still
            // computed from the argument.
            if (BytesMovidos >= 0)
                _BytesMovidos = BytesMovidos;

            // A zero or negative size gives -1, meaning the percentage is unknown; this also
            // avoids dividing by zero.
            if (_TamanoArchivo > 0)
            {
                // Integer division truncates: 512 of 2048 bytes gives 25, and 2047 of 2048 gives
                // 99.
                iPorcentaje = Convert.ToInt32(BytesMovidos * 100 / _TamanoArchivo);
                _Porcentaje = iPorcentaje;
            }
            else
                _Porcentaje = -1;  //indica desconocido
        }
        /// <summary>
        /// Establece el porcentaje de avance y la cantidad de bytes movidos en el proceso FTP.
        /// El metodo no calcula el porcentaje.
        /// </summary>
        /// <param name="BytesMovidos">Bytes movidos en el proceso</param>
        /// <param name="Porcentaje">Porcentaje de bytes movidos</param>
        internal void setBytesMovidosYPorcentaje(long BytesMovidos, int Porcentaje)
        {
            if (BytesMovidos >= 0)
                _BytesMovidos = BytesMovidos;

            // Values below -1 are ignored; -1 is kept because it means unknown.
            if (Porcentaje >= -1)
                _Porcentaje = Porcentaje;
        }
        /// <summary>
        /// Setea el tipo de mensaje que se envia en el evento.
        /// </summary>
        /// <param name="TipoMensaje">Tipo del Mensaje a enviar</param>
        internal void setTipoMensaje(E_TipoMensaje TipoMensaje)
        {
            _TipoMensaje = TipoMensaje;
        }
        /// <summary>
        /// Envia una excepcion y setea el tipo de mensaje como E_TipoMensaje.Error
        /// </summary>
        /// <param name="Excepcion">Excepcion proveniente de la operacion FTP</param>
        internal void setExcepcion(Exception Excepcion)
        {
            _Ex = Excepcion;
            _TipoMensaje = E_TipoMensaje.Error;
        }


        /// <summary>
        /// Tipo de Mensaje enviado en el evento
        /// </summary>
        public E_TipoMensaje TipoMensaje
        {
            get   //obtiene el tipo de mensaje que se envia
            {
                return _TipoMensaje;
            }
        }

        /// <summary>
        /// Mensaje de progreso enviado en el evento
        /// </summary>
        public string Mensaje
        {
            get
            {
                return _Mensaje;
            }
            set
            {
                _Mensaje = value;
            }
        }
        /// <summary>
        /// Porcentaje de bytes movidos en el proceso
        /// </summary>
        public int Porcentaje
        {
            get
            {
                return _Porcentaje;
            }
        }
        /// <summary>
        /// Bytes movidos en la operacion FTP
        /// </summary>
        public long BytesMovidos
        {
            get
            {
                return _BytesMovidos;
            }
        }


        /// <summary>
        /// Excepcion controlada al momento de surgir el evento.  Este debe ser verificado la
        /// primera vez al sacar el evento
        /// </summary>
        public System.Exception Excepcion
        {
            get
            {
                return _Ex;
            }
        }
        /// <summary>
        /// Respuesta del mensaje enviado por el evento
        /// </summary>
        public TipoRespuestas Respuesta
        {
            get
            {
                return _Respuesta;
            }
            set
            {
                _Respuesta = value;
            }
        }
        /// <summary>
        /// Retorna el tiempo transcurrido desde que se inicio la operacion
        /// </summary>
        public TimeSpan TiempoTranscurrido
        {
            get
            {
                return DateTime.Now.Subtract(_HoraInicio);
            }
        }
        /// <summary>
        /// Tiempo restante calculado sobre los bytes movidos.
        /// </summary>
        public TimeSpan TiempoRestante
        {
            get
            {
                // Only exactly zero throws. A negative size goes on into the calculation.
                if (_TamanoArchivo == 0)
                    throw new Exception("El tamaño de Archivo es de cero bytes o no esta indicado!!!");

                TimeSpan tsTiempoConsumido = DateTime.Now.Subtract(_HoraInicio);

                long BytesPorSegundo = 0;
                // The rate is only measured after more than one second. Before that, or when
                // nothing has moved yet, it falls back to 1 byte per second, which gives a very
                // large estimate.
                if (tsTiempoConsumido.TotalSeconds > 1)
                    BytesPorSegundo = _BytesMovidos / System.Convert.ToInt64(tsTiempoConsumido.TotalSeconds);

                if (BytesPorSegundo == 0)
                    BytesPorSegundo = 1;

                // Example: 10,000,000 bytes total, 4,000,000 moved in 20 s gives 200,000 B/s;
                // 6,000,000 / 200,000 = 30 s, so the result is 0 h 0 m 30 s.
                long lBytesRestantes = _TamanoArchivo - _BytesMovidos;

                long lTiempoRestanteEnSegundos = lBytesRestantes / BytesPorSegundo;

                // Splits the seconds into hours, minutes and seconds for the TimeSpan constructor,
                // e.g. 3,725 s gives 1 h 2 m 5 s.
                int Horas = (int)(lTiempoRestanteEnSegundos / 3600);
                if (Horas > 0)
                    lTiempoRestanteEnSegundos -= Horas * 3600L;

                int Minutos = (int)(lTiempoRestanteEnSegundos / 60);
                if (Minutos > 0)
                    lTiempoRestanteEnSegundos -= Minutos * 60;

                return new TimeSpan(Horas, Minutos, (int)lTiempoRestanteEnSegundos);
            }
        }
        /// <summary>
        /// De estar disponible devuelve el archivo que esta siendo procesado
        /// </summary>
        public SymeNix.FTP.ArchivoFTP ArchivoFTP
        {
            get
            {
                return _ArchivoFTP;
            }
        }


    }  //end of class ProgresoEventArgs

}  //end of namespace SymeNix.FTP
