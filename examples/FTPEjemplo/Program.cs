/*
 * Uploads a temporary text file to an FTP server, lists the server's root folder and downloads the
 * file back. It waits on an event for the asynchronous upload and reports progress through event
 * handlers.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using SymeNix.FTP;

namespace FTPEjemplo
{
    /// <summary>
    /// Sube un archivo al FTP, lista la carpeta raiz y baja el archivo subido.
    /// Uso: FTPEjemplo.exe ftp://127.0.0.1:2121/ [usuario clave]
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("Uso: FTPEjemplo.exe ftp://host:puerto/ [usuario clave]");
                return 1;
            }
            string Servidor = args[0].EndsWith("/") ? args[0] : args[0] + "/";
            // The user and password are used only when both are given; with two arguments the
            // second one is ignored and anonymous credentials are sent.
            NetworkCredential Claves = args.Length > 2 ? new NetworkCredential(args[1], args[2]) : new NetworkCredential("anonymous", "ejemplo@");

            string Local = Path.Combine(Path.GetTempPath(), "ejemplo-ftp.txt");
            File.WriteAllText(Local, "Hola desde SymeNix.FTP, " + DateTime.Now);

            // Subida
            DHAFTPUploader Subida = new DHAFTPUploader();
            Subida.Claves = Claves;
            ManualResetEvent Fin = new ManualResetEvent(false);
            Subida.ProgresoMovimientoFTP += (S, E) => Console.WriteLine("Subiendo: " + E.BytesMovidos + " bytes, " + E.Porcentaje + "%");
            Subida.FinalizoSubidaFTP += (S, E) => { Console.WriteLine("Fin de la subida: " + E.Mensaje); Fin.Set(); };
            Subida.SubirArchivoAsync(Local, Servidor + "ejemplo-ftp.txt");
            // Waits up to 30 seconds; the result is not checked, so the listing starts even if the
            // upload has not finished.
            Fin.WaitOne(30000);

            // Listado
            ManejoFTP FTP = new ManejoFTP(Servidor, Claves);
            FTP.ProgresoMovimientoFTP += (S, E) => Console.WriteLine(E.Mensaje + (E.ArchivoFTP != null ? ", " + E.ArchivoFTP.Tamano + " bytes" : ": " + E.Porcentaje + "%"));
            try
            {
                foreach (ArchivoFTP Archivo in FTP.EnumerarDirectorio("/"))
                {
                    // Only the uploaded file is downloaded; every other entry is skipped.
                    if (Archivo.Nombre != "ejemplo-ftp.txt") continue;
                    // Bajada
                    Archivo.DirectorioDestino = Path.GetTempPath();
                    // The local copy is deleted first, so the text printed afterwards does not
                    // come from the file that was uploaded.
                    File.Delete(Local);
                    FTP.BajarArchivo(Archivo);
                    Console.WriteLine("Bajado en " + Archivo.getRutaCompletaDestinoArchivo() + ": " + File.ReadAllText(Local));
                }
            }
            catch (FTPException Ex)
            {
                // Exit code 2 marks an FTP error, 1 marks missing arguments and 0 marks success;
                // other exceptions are not caught here.
                Console.WriteLine("Error " + Ex.TipoError + ": " + Ex.Message + (Ex.InnerException != null ? " (" + Ex.InnerException.Message + ")" : ""));
                return 2;
            }
            return 0;
        }
    }
}
