/*
 * Example of a compiled task that counts to five on its own thread and reports progress through a
 * delegate. Main blocks on an event until the handler sees a final state.
 */
using System;
using System.Threading;
using SymeNix.Tarea;

namespace TareaEjemplo
{
    /// <summary>
    /// Tarea compilada que cuenta hasta 5 en su propio hilo y avisa el progreso.
    /// </summary>
    class TareaContar : ClaseTareaCompilada
    {
        public TareaContar() : base("Contar", "Cuenta hasta 5") { }

        protected override void ManejoTarea()
        {
            // CanceloTarea is checked before each step, so a cancelled task stops at the next
            // check. The reported percentage goes 20, 40, 60, 80, 100.
            for (int I = 1; I <= 5 && !CanceloTarea; I++)
            {
                Thread.Sleep(200);
                ManejoHiloDelegado(E_EstadoTarea.Actualizada, I * 20, "Paso " + I + " de 5");
            }
        }

        protected override void CancelarTareaInterno() { }
    }

    class Program
    {
        static void Main()
        {
            ManualResetEvent Fin = new ManualResetEvent(false);
            TareaContar Tarea = new TareaContar();
            Tarea.setTareaOriginal(new ClaseTareaBasico(1));
            Tarea.AvisarInformacionTarea += (T, Estado) =>
            {
                Console.WriteLine(T.NombreTarea + " [" + Estado + "] " + T.PorcentajeTareaRalizada + "%: " + T.MensajeSobreTarea);
                // Both final states release Main; without the error case a failing task would
                // leave WaitOne blocked forever.
                if (Estado == E_EstadoTarea.Finalizada || Estado == E_EstadoTarea.FinalizadaConError) Fin.Set();
            };
            Tarea.ComenzarTarea();
            Fin.WaitOne();
        }
    }
}
