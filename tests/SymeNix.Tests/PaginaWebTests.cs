/*
 * Tests the page-update model. ContenedorItems keeps update items keyed by their unique identifier
 * and hands them out for processing, ItemActualizacion reports its state changes to the owning
 * ManejoPagina, and ManejoPagina downloads pages over HTTP while tracking the connection state.
 * Each test takes the container from a new ManejoPagina's Items, so state changes have a page to
 * reach. The download test serves one request from a local HttpListener on a free port, then
 * checks the failure path against a port with nothing listening.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using SymeNix.PaginaWeb;
using Xunit;

namespace SymeNix.Tests
{
    public class PaginaWebTests
    {
        // P1
        [Fact]
        public void ContenedorItems_AgregaUnaVezPorIDYConsumeEnOrden()
        {
            ContenedorItems C = new ManejoPagina("sitio.local").Items;
            // Dates given as day/month/year text are parsed, so '25/12/2026' becomes 25 December
            // 2026, and the page name becomes each item's MarcaDeAgua.
            ItemActualizacion B = C.AgregarItem("/b", "Bee", "25/12/2026", "B", 7);
            ItemActualizacion A = C.AgregarItem("/a", "Aa", "24/12/2026", "A", null);
            // Adding an identifier already present returns the existing item unchanged and adds
            // nothing, so the count stays at 2.
            Assert.Same(B, C.AgregarItem("/otra", "Otra", "01/01/2026", "B", null));
            Assert.Equal(new DateTime(2026, 12, 25), B.Fecha);
            Assert.Equal("sitio.local", B.MarcaDeAgua);
            Assert.Equal(7, B.InformacionExtra);
            Assert.Equal(2, C.Cantidad);

            Assert.True(C.HayItems);
            // ConsumirItem hands out A before B although B was added first. Once every item is
            // consumed it returns null and HayItems turns false.
            Assert.Same(A, C.ConsumirItem());
            Assert.Same(B, C.ConsumirItem());
            Assert.Null(C.ConsumirItem());
            Assert.False(C.HayItems);

            // los agregados consumidos solo salen despues de DevolverItem; uno agregado como objeto queda disponible
            ItemActualizacion D = C.AgregarItemYConsumirlo("/d", "De", "26/12/2026", "D", null);
            // A hand-built item with a null page is accepted, and its IdentificacionUnica is
            // expected to be the URL passed in.
            ItemActualizacion E = new ItemActualizacion(null, "http://sitio/e", "E", DateTime.Now, "");
            C.AgregarItem(E);
            Assert.Equal("http://sitio/e", E.IdentificacionUnica);
            Assert.Same(E, C.ConsumirItem());
            Assert.Null(C.ConsumirItem());
            C.DevolverItem(D);
            Assert.Same(D, C.ConsumirItem());
        }

        [Fact]
        public void ContenedorItems_PonerEnErrorMientrasOtroHiloAgrega()
        {
            ContenedorItems C = new ManejoPagina("sitio.local").Items;
            C.AgregarItem("/0", "0", DateTime.Today, "0", null);
            // A second thread adds 999 more items while the test thread keeps calling
            // PonerEnErrorTodosItems. The container must end with exactly 1000 items and no
            // exception from the concurrent use.
            Thread Agrega = new Thread(() => { for (int I = 1; I < 1000; I++) C.AgregarItem("/" + I, "I", DateTime.Today, I.ToString(), null); });
            Agrega.Start();
            while (Agrega.IsAlive) C.PonerEnErrorTodosItems();
            Assert.Equal(1000, C.Cantidad);
        }

        [Fact]
        public void ContenedorItems_BuscaQuitaYCambiaEstados()
        {
            ManejoPagina P = new ManejoPagina("sitio.local");
            ContenedorItems C = P.Items;
            ItemActualizacion A = C.AgregarItem("/a", "A", DateTime.Today, "A", null);
            ItemActualizacion B = C.AgregarItem("/b", "B", DateTime.Today, "B", null);
            C.AgregarItem("/c", "C", DateTime.Today, "C", null);

            Assert.False(C.EstanDescargando);
            // One item in Trabajando is enough for EstanDescargando to report true.
            B.Estado = ItemActualizacion.E_TipoEstado.Trabajando;
            Assert.True(C.EstanDescargando);

            C.PonerEnErrorTodosItems();
            Assert.All(C.ListaDeItems, I => Assert.Equal(ItemActualizacion.E_TipoEstado.Error, I.Estado));

            Assert.Same(B, C.getItemConIdentificacionUnica("B"));
            C.QuitarItemPorIdentificacionUnica("B");
            Assert.Null(C.getItemConIdentificacionUnica("B"));

            // QuitarItem libera el item: sus cambios ya no llegan a la pagina
            int Avisos = 0;
            P.ItemEstadoCambio += (I, Anterior) => Avisos++;
            // After QuitarItem, a state change on the removed item raises no ItemEstadoCambio. The
            // count drops to 1 because B was already removed.
            C.QuitarItem(A);
            A.Estado = ItemActualizacion.E_TipoEstado.Finalizado;
            Assert.Equal(0, Avisos);
            Assert.Equal(1, C.Cantidad);
        }

        // P3
        [Fact]
        public void CambioDeEstadoDeUnItem_LlegaALaPagina()
        {
            ManejoPagina P = new ManejoPagina("sitio.local");
            ItemActualizacion A = P.Items.AgregarItem("/a", "A", DateTime.Today, "A", null);
            List<string> Avisos = new List<string>();
            P.ItemEstadoCambio += (I, Anterior) => Avisos.Add(I.IdentificacionUnica + ":" + Anterior + "->" + I.Estado);

            // Setting the same state twice gives one notice only, because a change is reported
            // only when the value differs, and the previous state travels with it.
            A.Estado = ItemActualizacion.E_TipoEstado.Trabajando;
            A.Estado = ItemActualizacion.E_TipoEstado.Trabajando;
            A.Estado = ItemActualizacion.E_TipoEstado.Finalizado;
            Assert.Equal(new[] { "A:Esperando->Trabajando", "A:Trabajando->Finalizado" }, Avisos);
        }

        // P2
        [Fact]
        public void DescargarPagina_ActualizaLaConexion()
        {
            // Borrows the FTP fixture's free-port helper to pick a port for the HTTP listener.
            int Puerto = ServidorFTP.PuertoLibre();
            HttpListener Servidor = new HttpListener();
            Servidor.Prefixes.Add("http://127.0.0.1:" + Puerto + "/");
            Servidor.Start();
            // The listener thread answers exactly one request by echoing its path, so
            // DescargarPagina("/pagina") must return "hola /pagina".
            Thread Atiende = new Thread(() =>
            {
                HttpListenerContext Ctx = Servidor.GetContext();
                byte[] Cuerpo = Encoding.UTF8.GetBytes("hola " + Ctx.Request.Url.AbsolutePath);
                Ctx.Response.OutputStream.Write(Cuerpo, 0, Cuerpo.Length);
                Ctx.Response.Close();
            });
            Atiende.Start();
            try
            {
                ManejoPagina P = new ManejoPagina("127.0.0.1:" + Puerto);
                // Before any download the state is Sin_Control. A successful download moves it to
                // Existosa and raises the connection notice before the end-of-download notice.
                Assert.Equal(E_ConexionPaginaWeb.Sin_Control, P.Conexion.EstadoConexion);
                List<string> Avisos = new List<string>();
                P.Conexion.ConexionPaginaWebActualizo += C => Avisos.Add("conexion");
                P.FinDescargaPaginaWeb += S => Avisos.Add("fin");

                Assert.Equal("hola /pagina", P.DescargarPagina("/pagina"));
                Assert.Equal(E_ConexionPaginaWeb.Existosa, P.Conexion.EstadoConexion);
                Assert.Equal(new[] { "conexion", "fin" }, Avisos);
            }
            finally { Atiende.Join(5000); Servidor.Close(); }

            // With nothing listening, the WebException propagates to the caller, while the
            // connection state becomes Con_Error and its status text includes the exception
            // message.
            ManejoPagina Cerrado = new ManejoPagina("127.0.0.1:" + ServidorFTP.PuertoLibre());
            WebException Ex = Assert.Throws<WebException>(() => Cerrado.DescargarPagina("/"));
            Assert.Equal(E_ConexionPaginaWeb.Con_Error, Cerrado.Conexion.EstadoConexion);
            Assert.Contains(Ex.Message, Cerrado.Conexion.MensajeEstadoConexion);
        }
    }
}
