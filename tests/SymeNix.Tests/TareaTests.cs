/*
 * Tests the task classes through TareaPrueba, a subclass whose work is a replaceable delegate and
 * whose protected helpers are exposed as public methods. Correr subscribes to
 * AvisarInformacionTarea, starts the task and blocks until Finalizada or FinalizadaConError is
 * announced, collecting every notice as 'state:message'. ClaseTareaEntreCruces is driven by direct
 * calls, and the message and data-exchange tests check that notices and variable reads travel
 * through events the test subscribes to.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SymeNix.Tarea;
using Xunit;

namespace SymeNix.Tests
{
    /// <summary>
    /// Runs Trabajo as the task body and records whether the internal cancel hook was called. Its
    /// original task is a ClaseTareaBasico, which the exchange test writes read values back into.
    /// </summary>
    class TareaPrueba : ClaseTareaCompilada
    {
        public Action<TareaPrueba> Trabajo = T => { };
        public bool CanceloInterno;

        public TareaPrueba() : base("Prueba", "Tarea de prueba") { setTareaOriginal(new ClaseTareaBasico(1)); }

        protected override void ManejoTarea() { Trabajo(this); }
        protected override void CancelarTareaInterno() { CanceloInterno = true; }

        public void Progreso(int Porcentaje, string Mensaje) { ManejoHiloDelegado(E_EstadoTarea.Actualizada, Porcentaje, Mensaje); }
        public void Guardar(string Variable, string Dato) { GuardarInformacion(Variable, Dato); }
        /// <summary>
        /// In the exchange test, the value read is the one a handler of
        /// AvisarAccesoBaseDatosInfoTareas stores on the original task while LeerInformacion runs.
        /// </summary>
        public string Leer(string Variable) { string Dato; LeerInformacion(Variable, out Dato); return Dato; }
    }

    public class TareaTests
    {
        // Corre la tarea y junta sus avisos hasta un estado final
        static List<string> Correr(TareaPrueba T, Action<TareaPrueba> AlComenzar = null)
        {
            List<string> Avisos = new List<string>();
            ManualResetEvent Fin = new ManualResetEvent(false);
            T.AvisarInformacionTarea += (S, E) =>
            {
                // Notices arrive from the running task as well as from the test thread, so the
                // list is locked.
                lock (Avisos) Avisos.Add(E + ":" + S.MensajeSobreTarea);
                if (E == E_EstadoTarea.Finalizada || E == E_EstadoTarea.FinalizadaConError) Fin.Set();
            };
            T.ComenzarTarea();
            if (AlComenzar != null) AlComenzar(T);
            Assert.True(Fin.WaitOne(10000));
            // Waits 100 ms past the final notice so any notice raised afterwards would still be
            // caught in the returned list.
            Thread.Sleep(100);
            return Avisos;
        }

        // T1
        [Fact]
        public void ClaseTareaCompilada_AvisaProgresoYFin()
        {
            TareaPrueba T = new TareaPrueba();
            // The second report of 150 with the same message adds no notice, so exactly three
            // notices arrive. The percentage ends at 100.
            T.Trabajo = X => { X.Progreso(50, "mitad"); X.Progreso(150, "casi"); X.Progreso(150, "casi"); };
            List<string> Avisos = Correr(T);

            Assert.Equal(3, Avisos.Count);
            Assert.Equal("Actualizada:mitad", Avisos[0]);
            Assert.Equal("Actualizada:casi", Avisos[1]);
            Assert.StartsWith("Finalizada:La tarea finalizo correctamente", Avisos[2]);
            Assert.Equal(100, T.PorcentajeTareaRalizada);
        }

        [Fact]
        public void ClaseTareaCompilada_ErrorYCancelacion()
        {
            TareaPrueba T = new TareaPrueba();
            // An exception thrown from the work ends the task with a single FinalizadaConError
            // notice carrying the exception message.
            T.Trabajo = X => { throw new InvalidOperationException("se rompio"); };
            Assert.Equal(new[] { "FinalizadaConError:se rompio" }, Correr(T));

            T = new TareaPrueba();
            T.Trabajo = X => Thread.Sleep(30000);
            // Cancels 200 ms after start while the work sleeps 30 seconds. The only notice is the
            // cancellation, the internal hook runs, and the task is no longer in process.
            List<string> Avisos = Correr(T, X => { Thread.Sleep(200); X.CancelarTarea(); });
            Assert.Equal(new[] { "FinalizadaConError:Tarea Cancelada por el Usuario" }, Avisos);
            Assert.True(T.CanceloInterno);
            Assert.False(T.EstaEnProceso);

            T = new TareaPrueba();
            List<E_EstadoTarea> Estados = new List<E_EstadoTarea>();
            T.AvisarInformacionTarea += (S, E) => Estados.Add(E);
            // Reporting an error directly raises ConError, not a final state, and joins the outer
            // and inner messages with a newline.
            T.AvisarErrorEnTarea(new Exception("afuera", new Exception("adentro")));
            Assert.Equal(E_EstadoTarea.ConError, Estados[0]);
            Assert.Equal("afuera\nadentro", T.MensajeSobreTarea);
        }

        // T2
        [Fact]
        public void ClaseTareaEntreCruces_AvisaComienzoProgresoFinYCancelacion()
        {
            // Each call raises its notices before returning. With a null original task,
            // ComenzarTarea raises AvisarComienzo and then Ejecutando.
            ClaseTareaEntreCruces T = new ClaseTareaEntreCruces(null, "Recibos");
            List<E_EstadoTarea> Estados = new List<E_EstadoTarea>();
            T.AvisarInformacionTarea += (S, E) => Estados.Add(E);

            T.ComenzarTarea();
            Assert.Equal(new[] { E_EstadoTarea.AvisarComienzo, E_EstadoTarea.Ejecutando }, Estados.ToArray());
            Assert.True(T.EstaEnProceso);

            // Percentages are clamped to 0..100, so 150 becomes 100 and -5 becomes 0. An empty
            // message leaves the previous one in place.
            T.AvisarCambioEnTarea("avanza", 150);
            Assert.Equal(100, T.PorcentajeTareaRalizada);
            T.AvisarCambioEnTarea("", -5);
            Assert.Equal(0, T.PorcentajeTareaRalizada);
            Assert.Equal("avanza", T.MensajeSobreTarea);

            T.AvisarTareaFinalizo("");
            Assert.Equal(100, T.PorcentajeTareaRalizada);
            Assert.StartsWith("La tarea finalizo correctamente", T.MensajeSobreTarea);
            Assert.False(T.EstaEnProceso);

            // Cancelling after the task has finished still raises FinalizadaConError with the
            // cancellation message.
            T.CancelarTarea();
            Assert.Equal(E_EstadoTarea.FinalizadaConError, Estados[Estados.Count - 1]);
            Assert.Equal("Tarea Cancelada por el Usuario.", T.MensajeSobreTarea);

            // con una tarea original que no esta en AvisarComienzo no sigue a Ejecutando
            ClaseTareaEntreCruces Otra = new ClaseTareaEntreCruces(new ClaseTareaBasico(2), "Otra");
            Estados.Clear();
            Otra.AvisarInformacionTarea += (S, E) => Estados.Add(E);
            Otra.ComenzarTarea();
            Assert.Equal(new[] { E_EstadoTarea.AvisarComienzo }, Estados.ToArray());
        }

        [Fact]
        public void EnviarMensajeAlCentroVelralix_EntregaUnaTareaConElMensaje()
        {
            TareaPrueba T = new TareaPrueba();
            ClaseTareaEntreCruces Recibida = null;
            T.NuevaTareaEntreCruces += (S, Tarea) => Recibida = Tarea;
            // The message arrives as a new ClaseTareaEntreCruces named MostrarMensaje through
            // NuevaTareaEntreCruces. Its InformacionExtra is a ClaseMensajeBasico holding the
            // text, the sending task's name as Desde, and 42 as extra data.
            T.EnviarMensajeAlCentroVelralix("Hola", 42);

            Assert.Equal("MostrarMensaje", Recibida.NombreTarea);
            ClaseMensajeBasico Msg = (ClaseMensajeBasico)Recibida.InformacionExtra;
            Assert.Equal("Hola", Msg.Mensaje);
            Assert.Equal("Prueba", Msg.Desde);
            Assert.Equal(42, Msg.InformacionExtra);
        }

        // T3
        [Fact]
        public void ClaseMensajeBasico_AvisaLeidoEIgnorado()
        {
            ClaseMensajeBasico M = new ClaseMensajeBasico(ClaseMensajeBasico.E_TipoMensaje.SoloMensaje, "T", "Asunto", "Centro", "Otro", "texto");
            List<string> Avisos = new List<string>();
            M.MensajeLeido += S => Avisos.Add("leido");
            M.MensajeIgnorado += S => Avisos.Add("ignorado");
            // Each call raises its own event once, in call order, and ToString formats sender,
            // receiver and subject.
            M.MensajeFueLeido();
            M.MensajeFueIgnorado();
            Assert.Equal(new[] { "leido", "ignorado" }, Avisos);
            Assert.Equal("Desde: Centro, Hasta: Otro, Asunto: Asunto", M.ToString());
        }

        // T4
        [Fact]
        public void IntercambioDeVariables_ConLaTareaOriginal()
        {
            TareaPrueba T = new TareaPrueba();
            Dictionary<string, string> Base = new Dictionary<string, string>();
            // Writes are kept in a dictionary. A read stores the kept value on the original task,
            // which Leer then returns.
            T.AvisarAccesoBaseDatosInfoTareas += (S, Accion, Variable, Dato) =>
            {
                if (Accion == E_LeeEscribe.Escribe) Base[Variable] = Dato;
                else S.TareaOriginal.GuardarDatosIntercambio(Variable, Base[Variable]);
            };
            string Leido = null;
            T.Trabajo = X => { X.Guardar("ultimo", "2026-12-13"); Leido = X.Leer("ultimo"); };
            Correr(T);
            Assert.Equal("2026-12-13", Leido);
        }
    }
}
