using System;
using System.IO;

namespace SymeNix.Tarea
{
    /// <summary>
    /// A job passed between centres. It has no thread of its own, so its state only moves when its
    /// methods are called. TareaFinalizada starts as true, so a new instance is not in process.
    /// </summary>
    public class ClaseTareaEntreCruces : ITipoClaseTarea
    {
        public event AvisarInformacionTareaDelgate AvisarInformacionTarea;//delegado para avisar a la clase que inicio esta tarea de algun cambio
        private string _NombreTarea = "";
        private string _Mensaje = "";
        private int _Porcentaje = 0;
        private bool TareaFinalizada = true;//para saber si esta en esperando o no esta procesando

        private ClaseTareaBasico _TareaOriginal;//solo para que el Centro que la recive sepa a que le tiene que caer la info

        //-------------------------------------------------------------------------------------
        //---- Informacion Extra Guardado en las tareas, en funcion de la Tarea ejecutada -----
        //-------------------------------------------------------------------------------------
        private int _ID;                //Para tareas recibos
        private FileInfo _Archivo;      //Para tareas recibos
        private DateTime _FechaValides; //Para tareas recibos
        private object _InformacionExtra;
        //-------------------------------------------------------------------------------------

        public ClaseTareaEntreCruces(ClaseTareaBasico TareaOriginal, string NombreTarea)
        {
            _TareaOriginal = TareaOriginal;
            _NombreTarea = NombreTarea;
        }
        /// <summary>
        /// The message and extra data are set before any event can read them.
        /// </summary>
        public ClaseTareaEntreCruces(ClaseTareaBasico TareaOriginal, string NombreTarea, string MensajeSobreTarea, object InformacionExtra)
        {
            _Mensaje = MensajeSobreTarea;
            _TareaOriginal = TareaOriginal;
            _NombreTarea = NombreTarea;
            _InformacionExtra = InformacionExtra;
        }
        //Constructor para el caso de tarea del cliente
        public ClaseTareaEntreCruces(ClaseTareaBasico Tarea, string NombreTarea, int ID, FileInfo Archivo, DateTime FechaValides)
        {
            _TareaOriginal = Tarea;
            _NombreTarea = NombreTarea;
            //---------
            _ID = ID;
            _Archivo = Archivo;
            _FechaValides = FechaValides;
        }
        //----------------------------------------------------------------------------
        //Genericos de una tarea
        public void ComenzarTarea()
        {
            try
            {
                _Porcentaje = 0;
                TareaFinalizada = false;
                if (AvisarInformacionTarea != null)
                {
                    AvisarInformacionTarea(this, E_EstadoTarea.AvisarComienzo);
                    // Ejecutando follows only when there is no original job, or when the original
                    // job is still in AvisarComienzo after the first notice. The handler can
                    // therefore stop the second notice by changing the original's state.
                    if ((_TareaOriginal == null) || ((_TareaOriginal != null) && (_TareaOriginal.EstadoTarea == E_EstadoTarea.AvisarComienzo)))
                        AvisarInformacionTarea(this, E_EstadoTarea.Ejecutando);
                }
            }
            catch (Exception Ex)
            {
                // The failed job is finished, as in AvisarErrorEnTarea, so EstaEnProceso is false.
                TareaFinalizada = true;
                _Mensaje = "Error al Ejecutar la Tarea entre Centros\n" + Ex.Message;
                if (AvisarInformacionTarea != null) AvisarInformacionTarea(this, E_EstadoTarea.FinalizadaConError);
            }
        }
        /// <summary>
        /// Cancelling is reported as an error with a fixed message; no work is stopped here.
        /// </summary>
        public void CancelarTarea()
        {
            TareaFinalizada = true;
            AvisarErrorEnTarea(new Exception("Tarea Cancelada por el Usuario."));
        }
        public void AvisarCambioEnTarea(string Mensaje, int Porcentaje) {
            // An empty message keeps the previous one, so only progress is updated. A null message
            // throws here.
            if (Mensaje.Length > 0) _Mensaje = Mensaje;
            _Porcentaje = Porcentaje;
            if (_Porcentaje < 0) _Porcentaje = 0; else if (_Porcentaje > 100) _Porcentaje = 100;
            if (AvisarInformacionTarea != null) AvisarInformacionTarea(this, E_EstadoTarea.Actualizada);
        }
        public void AvisarTareaFinalizo(string Mensaje)
        {
            TareaFinalizada = true;
            _Mensaje = Mensaje;
            // Finishing always forces the percentage to 100, whatever was last reported.
            _Porcentaje = 100;
            if (_Mensaje == "") _Mensaje = "La tarea finalizo correctamente el " + DateTime.Now.ToLongDateString() + " a las " + DateTime.Now.ToShortTimeString();
            if (AvisarInformacionTarea != null) AvisarInformacionTarea(this, E_EstadoTarea.Finalizada);
        }
        public void AvisarErrorEnTarea(Exception Ex)
        {
            TareaFinalizada = true;
            _Mensaje = Ex.Message;
            Exception IEx = Ex.InnerException;
            while (IEx != null)
            {
                _Mensaje += "\n" + IEx.Message;
                IEx = IEx.InnerException;
            }
            if (AvisarInformacionTarea != null) AvisarInformacionTarea(this, E_EstadoTarea.FinalizadaConError);
        }
        //----------------------------------------------------------------------------
        //Es la clase que inicio la tarea a la cual hacer referencia en caso de haber finalizado
        public ClaseTareaBasico TareaOriginal {
            get { return _TareaOriginal; }
        }
        //----------------------------------------------------------------------------
        //Propiedad para Cargar la Informacion sobre la tarea 
        //por la cual fue recibida del otro centro
        public int ID {
            get { return _ID; }
        }
        public FileInfo Archivo {
            get { return _Archivo; }
        }
        public DateTime FechaValides {
            get { return _FechaValides; }
        }
        public object InformacionExtra {
            get { return _InformacionExtra; }
            set { _InformacionExtra = value; }
        }
        //----------------------------------------------------------------------------
        //Genericos de una tarea
        public string NombreTarea {
            get { return _NombreTarea; }
        }
        public bool EstaEnProceso {
            get { return !TareaFinalizada; }
        }
        public int PorcentajeTareaRalizada {
            get { return _Porcentaje; }
        }
        public string MensajeSobreTarea {
            get { return _Mensaje; }
            set { _Mensaje = value; }
        }

       
    }
}
