/*
 * Checks logic that runs without the UI: file checksums, the service connection checker and number
 * formatting. The connection test wires ConexionServicio to a client aimed at an address with
 * nothing listening and to an IPing that always times out, so no check can succeed.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.ServiceModel;
using System.Threading;
using System.Timers;
using VisualVELRALIX.Infrastructure.Environment;
using VisualVELRALIX.Models;
using VisualVELRALIX.Services;
using VisualVELRALIX.ServicioAutentificacion;
using Xunit;

namespace SymeNix.Tests
{
    class PingSinRed : IPing { public IPStatus Send(string Uri) { return IPStatus.TimedOut; } }

    // La logica de VisualVELRALIX que corre sin WPF
    public class VisualVELRALIXTests : CarpetaTemporal
    {
        // V10
        [Fact]
        public void ChecksumArchivo_CalculaMD5YSHA1YOrdenaPorNombre()
        {
            File.WriteAllText(Ruta("b.dll"), "abc");
            File.WriteAllText(Ruta("a.exe"), "");

            // Expected hex digests of the three-byte file. MD5 is used when no hash type is given.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", new ChecksumArchivo(Ruta("b.dll")).Checksum);
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", new ChecksumArchivo(Ruta("b.dll"), ChecksumArchivo.TipoDeHash.SHA1).Checksum);

            ChecksumArchivo[] Lista = { new ChecksumArchivo(Ruta("b.dll")), new ChecksumArchivo(Ruta("a.exe")) };
            // Sorting relies on ChecksumArchivo comparing by file name, and ToString returns just
            // the name without its folder.
            Array.Sort(Lista);
            Assert.Equal(new[] { "a.exe", "b.dll" }, Lista.Select(C => C.ToString()));

            Assert.Throws<IOException>(() => new ChecksumArchivo(Ruta("falta.dll")));
        }

        [Fact]
        public void ConexionServicio_SigueChequeandoAunqueFalleQuienEscucha()
        {
            // Un servicio que no contesta y sin red: cada chequeo da Desconectado
            AutorizacionUsuariosClient Cliente = new AutorizacionUsuariosClient(new BasicHttpBinding(), new EndpointAddress("http://127.0.0.1:1/"));
            ConexionServicio Conexion = new ConexionServicio(Cliente, new Tiempo(), new PingSinRed());
            Conexion.MilisegundosDeEsperaEntreChequeos = 50;
            int Avisos = 0;
            ManualResetEvent Segundo = new ManualResetEvent(false);
            // The handler throws on every change, so reaching a second notice proves the checker
            // keeps running after a listener fails. Interlocked is used because notices may come
            // from another thread.
            Conexion.ConexionCambio += Estado =>
            {
                if (Interlocked.Increment(ref Avisos) == 2) Segundo.Set();
                throw new InvalidOperationException("quien escucha falla");
            };
            Conexion.ComenzarChequeoDeConexion();
            try { Assert.True(Segundo.WaitOne(20000)); }
            finally { Conexion.Dispose(); }
        }

        // V13
        [Fact]
        public void Ambiente_FormatosDeNumeros()
        {
            // A comma is the decimal separator and a dot groups thousands: 1234.5 formats as
            // '1234,50', '1.234,5' parses back to 1234.5, and unparsable text gives 0.
            Assert.Equal("1234,50", Ambiente.DecimalToString(1234.5m));
            Assert.Equal(1234.5m, Ambiente.StringToDecimal("1.234,5"));
            Assert.Equal(0m, Ambiente.StringToDecimal("abc"));
        }
    }
}
