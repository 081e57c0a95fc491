/*
 * Keeps a task's identity, type and state, plus one Variable/Dato pair that passes a single value
 * between a running ClaseTareaCompilada and whatever answers its read and write requests.
 */
namespace SymeNix.Tarea
{
    public class ClaseTareaBasico
    {
        protected E_TipoTarea _TipoTarea = E_TipoTarea.Ninguno;
        /// <summary>
        /// Stays -1 only until the constructor stores the given ID.
        /// </summary>
        protected int _ID = -1;
        protected E_EstadoTarea _EstadoTarea = E_EstadoTarea.Esperando;
        protected string _Variable = "";
        protected string _Dato = "";

        public ClaseTareaBasico(int ID) {
            _ID = ID;
        }
        //---------------------------------------------------------------
        public void ObtenerDatosIntercambio(out string Variable, out string Dato) {
            Variable = _Variable;
            Dato = _Dato;
        }
        /// <summary>
        /// Overwrites the previous pair, so only the latest Variable and Dato are kept.
        /// </summary>
        public void GuardarDatosIntercambio(string Variable, string Dato) {
            _Variable = Variable;
            _Dato = Dato;
        }
        //---------------------------------------------------------------
        public E_TipoTarea TipoTarea {
            get { return _TipoTarea; }
        }
        public int ID {
            get { return _ID; }
        }
        public E_EstadoTarea EstadoTarea {
            get { return _EstadoTarea; }
        }
    }
}
