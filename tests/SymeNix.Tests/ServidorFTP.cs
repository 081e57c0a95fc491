using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SymeNix.Tests
{
    /// <summary>
    /// Servidor FTP real (pyftpdlib de Debian) en 127.0.0.1, con su carpeta temporal.
    /// </summary>
    public class ServidorFTP : IDisposable
    {
        public const string Usuario = "usuario", Clave = "clave";
        public readonly string Carpeta;
        public readonly int Puerto;
        private readonly Process Proceso;

        public ServidorFTP()
        {
            Carpeta = Path.Combine(Path.GetTempPath(), "symenix-ftp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Carpeta);
            Puerto = PuertoLibre();
            Proceso = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m pyftpdlib -i 127.0.0.1 -p " + Puerto + " -d \"" + Carpeta + "\" -w -u " + Usuario + " -P " + Clave)
            { UseShellExecute = false, WorkingDirectory = Carpeta, RedirectStandardError = true, RedirectStandardOutput = true });
            // Both output streams are redirected and drained asynchronously by empty handlers, so
            // a full pipe cannot stall the server process.
            Proceso.ErrorDataReceived += (s, e) => { };
            Proceso.OutputDataReceived += (s, e) => { };
            Proceso.BeginErrorReadLine();
            Proceso.BeginOutputReadLine();
            // Polls up to 100 times with 100 ms pauses, about ten seconds, before giving up with
            // an exception.
            for (int I = 0; I < 100; I++)
            {
                try { using (new TcpClient("127.0.0.1", Puerto)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new Exception("El servidor FTP no contesta en el puerto " + Puerto);
        }

        public string Direccion { get { return "ftp://127.0.0.1:" + Puerto + "/"; } }

        public NetworkCredential Claves { get { return new NetworkCredential(Usuario, Clave); } }

        public static int PuertoLibre()
        {
            // Binding to port 0 lets the operating system choose an unused port, which is read
            // back and released for the caller.
            TcpListener L = new TcpListener(IPAddress.Loopback, 0);
            L.Start();
            int P = ((IPEndPoint)L.LocalEndpoint).Port;
            L.Stop();
            return P;
        }

        public void Dispose()
        {
            try { Proceso.Kill(); Proceso.WaitForExit(5000); } catch (Exception) { }
            try { Directory.Delete(Carpeta, true); } catch (Exception) { }
        }
    }
}
