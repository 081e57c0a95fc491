/*
 * Command-line example that downloads one page from the host given as the first argument and then
 * reports the connection's state and message. A failed download throws WebException, which is
 * caught so the state is still printed afterwards. It then queues two update items and drains the
 * queue, printing each item and marking it finished. The item-state handler is attached before any
 * item is added or changed.
 */
using System;
using System.Net;
using SymeNix.PaginaWeb;

namespace PaginaWebEjemplo
{
    /// <summary>
    /// Baja una pagina, muestra el estado de la conexion y consume dos items de la cola.
    /// Uso: PaginaWebEjemplo.exe 127.0.0.1:8000 [/ruta]
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            // Without a host argument the program prints usage and exits with code 1; the path
            // argument is optional.
            if (args.Length < 1)
            {
                Console.WriteLine("Uso: PaginaWebEjemplo.exe host[:puerto] [/ruta]");
                return 1;
            }
            ManejoPagina Pagina = new ManejoPagina(args[0]);
            // Attached before DescargarPagina, so the handler is in place for that call.
            Pagina.FinDescargaPaginaWeb += P => Console.WriteLine("Fin de la descarga de " + P.NombreHost);
            try
            {
                // When only the host is given, the path defaults to "/".
                string Texto = Pagina.DescargarPagina(args.Length > 1 ? args[1] : "/");
                Console.WriteLine("Bajados " + Texto.Length + " caracteres");
            }
            catch (WebException Ex)
            {
                Console.WriteLine("No se pudo bajar la pagina: " + Ex.Message);
            }
            Console.WriteLine("Estado: " + Pagina.Conexion.EstadoConexion);
            Console.WriteLine(Pagina.Conexion.MensajeEstadoConexion);

            Pagina.ItemEstadoCambio += (Item, Anterior) => Console.WriteLine("Item " + Item.Nombre + ": " + Anterior + " -> " + Item.Estado);
            Pagina.Items.AgregarItem("/noticias.xml", "Noticias", "25/12/2026", "2", null);
            Pagina.Items.AgregarItem("/precios.xml", "Precios", "24/12/2026", "1", null);
            ItemActualizacion Siguiente;
            // ConsumirItem returns null once nothing is left to consume, which ends the loop.
            while ((Siguiente = Pagina.Items.ConsumirItem()) != null)
            {
                Console.WriteLine("Consumido " + Siguiente.IdentificacionUnica + ": " + Siguiente.Nombre + " " + Siguiente.URL + " del " + Siguiente.Fecha.ToShortDateString());
                Siguiente.Estado = ItemActualizacion.E_TipoEstado.Finalizado;
            }
            return 0;
        }
    }
}
