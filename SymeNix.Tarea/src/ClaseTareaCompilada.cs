/*
 * Runs a task's work on its own thread and reports progress, completion and failure to the code
 * that started it. A subclass implements ManejoTarea as the body and CancelarTareaInterno for its
 * own cleanup. setTareaOriginal must be called before ComenzarTarea, because the worker reads
 * TareaOriginal's state when ManejoTarea returns. Progress goes through ManejoHiloDelegado, stored
 * values go out through AvisarAccesoBaseDatosInfoTareas, and messages for other centres go out as
 * ClaseTareaEntreCruces through NuevaTareaEntreCruces. Events raised by the worker run on that
 * thread.
 */
using System;
using System.Threading;

namespace SymeNix.Tarea
{
    public interface ITipoClaseTarea {
        //Eventos
        event AvisarInformacionTareaDelgate AvisarInformacionTarea;
        //Metodos
        void ComenzarTarea();
        void CancelarTarea();
        void AvisarTareaFinalizo(string Mensaje);
        void AvisarErrorEnTarea(Exception Ex);
        //Properties
        string NombreTarea { get; }
        bool EstaEnProceso { get;}
        int PorcentajeTareaRalizada { get;}
        string MensajeSobreTarea { get;}
        ClaseTareaBasico TareaOriginal { get;}
        object InformacionExtra { get; set; }
    }

    /// <summary>
    /// Carries only the new state; subscribers read the percentage and message from the sender's
    /// properties.
    /// </summary>
    public delegate void AvisarInformacionTareaDelgate(ITipoClaseTarea sender, E_EstadoTarea EstadoTarea);

    /// <summary>
    /// For reads, Dato is sent empty and the answer is taken afterwards from TareaOriginal's
    /// exchange pair.
    /// </summary>
    public delegate void AvisarAccesoBaseDatosInfoTareasDelegate(ITipoClaseTarea sender, E_LeeEscribe Accion, string Variable, string Dato);

    public abstract class ClaseTareaCompilada : ITipoClaseTarea, IDisposable
    {
        //Eventos
        public event AvisarInformacionTareaDelgate AvisarInformacionTarea;//delegado para avisar a la clase que inicio esta tarea de algun cambio
        public event AvisarAccesoBaseDatosInfoTareasDelegate AvisarAccesoBaseDatosInfoTareas;//delegado para avisar a la clase que inicio esta tarea que debe acceder a la base de datos del valor guardado
        public event NuevaTareaEntreCrucesDelegate NuevaTareaEntreCruces;//delegado para iniciar una tarea en un centro

        /// <summary>
        /// Replaced on each ComenzarTarea and never cleared, so EstaEnProceso and CancelarTarea
        /// refer only to the latest thread.
        /// </summary>
        private Thread Hilo = null;
        private ClaseTareaBasico _TareaOriginal;

        protected int _Porcentaje = 0;
        protected string _Mensaje = "";

        private string _Nombre;
        private string _Descripcion;
        private bool _CancelarTarea = false;
        
        //Para ser pasado al manejador del hilo de progreso de la tarea
        protected object _InformacionExtra;
        /// <summary>
        /// Bound in the constructor to ManejoMensajesTarea, so a subclass can report progress by
        /// invoking it, since it cannot raise the event directly.
        /// </summary>
        protected ClaseTareaCompilada.ManejoHiloDelegate ManejoHiloDelegado;
        protected delegate void ManejoHiloDelegate(E_EstadoTarea Info, int Porcentaje, string Mensaje);
        //-----------------------------------------------------------------------------------------------------------
        protected ClaseTareaCompilada(string Nombre, string Descripcion) {
            _Nombre = Nombre;
            _Descripcion = Descripcion;
            ManejoHiloDelegado = new ManejoHiloDelegate(ManejoMensajesTarea);
        }
        
        public void setTareaOriginal(ClaseTareaBasico Tarea) {
            _TareaOriginal = Tarea;
        }
        /// <summary>
        /// Clamps the percentage to 0..100 first, so 150 becomes 100 and -5 becomes 0.
        /// </summary>
        protected void ManejoMensajesTarea(E_EstadoTarea Info, int Porcentaje, string Mensaje) {
            if (Porcentaje < 0) Porcentaje = 0;
            else if (Porcentaje > 100) Porcentaje = 100;
            // Raises nothing when both the percentage and the message equal the stored ones. For
            // example, with 100 already stored, a report of 150 is clamped to 100 and, with the
            // same text, is dropped.
            if (!((_Porcentaje != Porcentaje) || (_Mensaje != Mensaje))) return;
            _Porcentaje = Porcentaje;
            _Mensaje = Mensaje;
            if (AvisarInformacionTarea != null) AvisarInformacionTarea(this, Info);
        }
        //------------------------------------------
        protected abstract void ManejoTarea();
        protected abstract void CancelarTareaInterno();
        //------------------------------------------
        public void ComenzarTarea() {
            _CancelarTarea = false;
            // Each call starts a fresh thread; a thread from an earlier call is not stopped here.
            Hilo = new Thread(new ThreadStart(ComenzarTareaAsync));
            Hilo.Start();
        }
        private void ComenzarTareaAsync() {
            try
            {
                // Any exception from ManejoTarea, or from reading a null TareaOriginal just after
                // it, lands in the catches below and is reported as FinalizadaConError instead of
                // escaping the thread.
                ManejoTarea();
                //avisa que termino la tarea
                if ((_TareaOriginal.EstadoTarea != E_EstadoTarea.ConError)
                && (_TareaOriginal.EstadoTarea != E_EstadoTarea.Finalizada)
                && (_TareaOriginal.EstadoTarea != E_EstadoTarea.FinalizadaConError)
                && (_TareaOriginal.EstadoTarea != E_EstadoTarea.Suspendida))
                {
                    // Reached only when TareaOriginal is in none of the four ended or suspended
                    // states, so a task that already reported its own end or error is not
                    // announced again.
                    _Mensaje = "La tarea finalizo correctamente el " + DateTime.Now.ToLongDateString() + " a las " + DateTime.Now.ToShortTimeString();
                    if (AvisarInformacionTarea != null) AvisarInformacionTarea(this, E_EstadoTarea.Finalizada);
                }
            }
            catch (ThreadAbortException)
            {
                //avisa que termino cancelado
                _Mensaje = "Tarea Cancelada por el Usuario";
                // This is the cancel path, reached when CancelarTarea aborts the thread; the
                // message names the user as the cause.
                if (AvisarInformacionTarea != null) AvisarInformacionTarea(this, E_EstadoTarea.FinalizadaConError);
            }
            catch (Exception Ex)
            {
                //avisa que termino con error
                _Mensaje = Ex.Message;
                if (AvisarInformacionTarea != null) AvisarInformacionTarea(this, E_EstadoTarea.FinalizadaConError);
            }
        }
        public void CancelarTarea() {
            // Set before the abort so ManejoTarea can see CanceloTarea and stop on its own; the
            // next ComenzarTarea resets it to false.
            _CancelarTarea = true;
            CancelarTareaInterno();
            try
            {
                // Failures here are swallowed, including the NullReferenceException thrown when
                // the task was never started and Hilo is still null.
                Hilo.Abort();
            }
            catch (Exception) { }
        }
        public void AvisarTareaFinalizo(string Mensaje) {
            _Mensaje = Mensaje;
            // An empty message is replaced with a completion text stamped with the current date
            // and time.
            if (_Mensaje == "") _Mensaje = "La tarea finalizo correctamente el " + DateTime.Now.ToLongDateString() + " a las " + DateTime.Now.ToShortTimeString();
            if (AvisarInformacionTarea != null) AvisarInformacionTarea(this, E_EstadoTarea.Finalizada);
        }
        public void AvisarErrorEnTarea(Exception Ex) {
            _Mensaje = Ex.Message;
            Exception IEx = Ex.InnerException;
            // Appends each nested InnerException message on its own line, so "A" wrapping "B"
            // wrapping "C" gives "A\nB\nC".
            while (IEx != null) {
                _Mensaje += "\n" + IEx.Message;
                IEx = IEx.InnerException;
            }
            // Reports ConError, unlike the FinalizadaConError sent when ManejoTarea throws.
            if (AvisarInformacionTarea != null) AvisarInformacionTarea(this, E_EstadoTarea.ConError);
        }
        //------------------------------------------------------------------------------------------------------------------
        protected void GuardarInformacion(string Variable, string Dato) {
            // Without a subscriber the value is not stored anywhere.
            if (AvisarAccesoBaseDatosInfoTareas != null)
                AvisarAccesoBaseDatosInfoTareas(this, E_LeeEscribe.Escribe, Variable, Dato);
        }
        protected void LeerInformacion(string Variable, out string Dato) {
            if (AvisarAccesoBaseDatosInfoTareas != null)
                AvisarAccesoBaseDatosInfoTareas(this, E_LeeEscribe.Lee, Variable, "");
            // Dato is whatever pair TareaOriginal holds once the handlers return, so the read sees
            // only a value a handler put there with GuardarDatosIntercambio. With no subscriber,
            // the pair stored earlier is returned.
            TareaOriginal.ObtenerDatosIntercambio(out Variable, out Dato);
        }
        //------------------------------------------------------------------------------------------------------------------
        public void EnviarMensajeAlCentroVelralix(string Mensaje, object DatoAEnviar) {
            // The title is the task name followed by the text, the subject and body are the text,
            // the sender is the task name and the recipient is empty. For example, name "T1" and
            // text " listo" give the title "T1 listo".
            ClaseMensajeBasico Msg = new ClaseMensajeBasico(ClaseMensajeBasico.E_TipoMensaje.SoloMensaje, this._Nombre + Mensaje, Mensaje, this._Nombre, "", Mensaje);
            if (DatoAEnviar != null) Msg.InformacionExtra = DatoAEnviar;
            //Avisamos a todas las tareas que tiene una copia del mensaje
            if (this.NuevaTareaEntreCruces != null)
                this.NuevaTareaEntreCruces(this, new ClaseTareaEntreCruces(null, "MostrarMensaje", "SoloMensaje", Msg));
        }
        //------------------------------------------------------------------------------------------------------------------
        protected bool CanceloTarea {
            get { return _CancelarTarea; }
        }
        public ClaseTareaBasico TareaOriginal {
            get { return _TareaOriginal; }
        }
        /// <summary>
        /// False before the first start; once started, it stays true while the thread is alive.
        /// </summary>
        public bool EstaEnProceso {
            get {
                // IsAlive turns false once the thread ends, whether it finished normally, failed
                // or was aborted.
                if (Hilo != null) return Hilo.IsAlive;
                else return false;
            }
        }
        public int PorcentajeTareaRalizada {
            get { return _Porcentaje; }
        }
        public string MensajeSobreTarea {
            get { return _Mensaje; }
        }
        //------------------------------------
        public string NombreTarea {
            get { return _Nombre; }
        }
        public string Descripcion {
            get { return _Descripcion; }
        }
        public object InformacionExtra {
            get { return _InformacionExtra; }
            set { _InformacionExtra = value; }
        }

        /// <summary>
        /// Only aborts the worker thread, ignoring any failure; event subscribers stay attached.
        /// </summary>
        public void Dispose() {
            try
            {
                Hilo.Abort();
            }
            catch (Exception) {}
        }
    }
}
