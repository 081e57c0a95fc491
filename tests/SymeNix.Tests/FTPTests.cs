/*
 * Exercises the FTP client types against a live server that xUnit creates once and shares with
 * every test in the class, while the inherited temporary folder holds the local files to upload
 * and receives downloads. Uploads go through the asynchronous uploader and are made blocking by
 * waiting on its completion event. Listing and download go through ManejoFTP, whose progress
 * events are collected into lists and checked after each call. The listing parser and the progress
 * event arguments are also tested directly with fixed inputs and no server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using SymeNix.FTP;
using Xunit;

namespace SymeNix.Tests
{
    /// <summary>
    /// The fixture's folder is shared across tests, so each test writes under its own file names or
    /// subfolder, such as subido.bin, cancelado.bin, lista and bajar.
    /// </summary>
    public class FTPTests : CarpetaTemporal, IClassFixture<ServidorFTP>
    {
        readonly ServidorFTP Servidor;

        public FTPTests(ServidorFTP Servidor) { this.Servidor = Servidor; }

        /// <summary>
        /// Produces deterministic pseudo-random bytes because the length doubles as the Random
        /// seed, so two calls with the same length return identical content.
        /// </summary>
        static byte[] Datos(int Largo)
        {
            byte[] B = new byte[Largo];
            new Random(Largo).NextBytes(B);
            return B;
        }

        /// <summary>
        /// Starts an asynchronous upload and blocks until FinalizoSubidaFTP fires, failing the test
        /// after 20 seconds. The handler is attached before SubirArchivoAsync so a fast finish
        /// cannot be missed. The returned arguments carry either the success message or the error.
        /// </summary>
        ProgresoEventArgs Subir(DHAFTPUploader U, string Local, string Uri)
        {
            ProgresoEventArgs Fin = null;
            ManualResetEvent Termino = new ManualResetEvent(false);
            // Fin is written on the uploader's side before Set, so once WaitOne returns true the
            // caller sees the assigned value.
            U.FinalizoSubidaFTP += (S, E) => { Fin = E; Termino.Set(); };
            U.SubirArchivoAsync(Local, Uri);
            Assert.True(Termino.WaitOne(20000));
            return Fin;
        }

        // F1
        [Fact]
        public void DHAFTPUploader_SubeConProgresoYAvisaElFin()
        {
            // At 200000 bytes the transfer is long enough to fire the progress event more than
            // once, and the last BytesMovidos must equal the full length.
            byte[] Contenido = Datos(200000);
            File.WriteAllBytes(Ruta("subir.bin"), Contenido);
            DHAFTPUploader U = new DHAFTPUploader();
            U.Claves = Servidor.Claves;
            List<long> Bytes = new List<long>();
            U.ProgresoMovimientoFTP += (S, E) => Bytes.Add(E.BytesMovidos);

            ProgresoEventArgs Fin = Subir(U, Ruta("subir.bin"), Servidor.Direccion + "subido.bin");

            Assert.Equal(100, Fin.Porcentaje);
            Assert.StartsWith("Termino la Subida Correctamente", Fin.Mensaje);
            Assert.Equal(200000, Bytes.Last());
            Assert.True(Bytes.Count > 1);
            // Reads the file from the server's own folder to confirm the bytes arrived unchanged,
            // whatever the uploader reported.
            Assert.Equal(Contenido, File.ReadAllBytes(Path.Combine(Servidor.Carpeta, "subido.bin")));
        }

        [Fact]
        public void DHAFTPUploader_AvisaElErrorConClavesMalasOPuertoCerrado()
        {
            File.WriteAllBytes(Ruta("subir.bin"), Datos(100));
            DHAFTPUploader U = new DHAFTPUploader();
            // First case: a wrong user and password against the running server must end with an
            // Error message that carries the exception.
            U.Claves = new NetworkCredential("otro", "mala");
            ProgresoEventArgs Fin = Subir(U, Ruta("subir.bin"), Servidor.Direccion + "malo.bin");
            Assert.Equal(ProgresoEventArgs.E_TipoMensaje.Error, Fin.TipoMensaje);
            Assert.NotNull(Fin.Excepcion);

            U = new DHAFTPUploader();
            U.Claves = Servidor.Claves;
            // Second case: a port from PuertoLibre has no listener, so the connection itself
            // fails. Neither case may leave malo.bin in the server folder.
            Fin = Subir(U, Ruta("subir.bin"), "ftp://127.0.0.1:" + ServidorFTP.PuertoLibre() + "/malo.bin");
            Assert.Equal(ProgresoEventArgs.E_TipoMensaje.Error, Fin.TipoMensaje);
            Assert.False(File.Exists(Path.Combine(Servidor.Carpeta, "malo.bin")));
        }

        [Fact]
        public void DHAFTPUploader_CanceladaNoAvisaElFin()
        {
            // At 20000000 bytes the first progress event arrives long before the upload could
            // finish.
            File.WriteAllBytes(Ruta("grande.bin"), Datos(20000000));
            DHAFTPUploader U = new DHAFTPUploader();
            U.Claves = Servidor.Claves;
            ManualResetEvent Termino = new ManualResetEvent(false);
            U.FinalizoSubidaFTP += (S, E) => Termino.Set();
            // Cancels from inside the first progress callback. No FinalizoSubidaFTP may arrive
            // within three seconds, so a cancelled upload is reported neither as finished nor as
            // failed.
            U.ProgresoMovimientoFTP += (S, E) => U.CancelarAsync();
            U.SubirArchivoAsync(Ruta("grande.bin"), Servidor.Direccion + "cancelado.bin");
            Assert.False(Termino.WaitOne(3000));
        }

        [Fact]
        public void DHAFTPUploader_SiSeCortaLaConexionAvisaElErrorYCierraElArchivo()
        {
            File.WriteAllBytes(Ruta("grande.bin"), Datos(50000000));
            // Uses a private server so it can be killed mid-transfer without touching the shared
            // fixture. At 50000000 bytes the transfer is still running when the first progress
            // event kills it.
            ServidorFTP Propio = new ServidorFTP();
            DHAFTPUploader U = new DHAFTPUploader();
            U.Claves = Propio.Claves;
            // Dispose kills the server process, cutting the connection during the transfer.
            U.ProgresoMovimientoFTP += (S, E) => Propio.Dispose();
            ProgresoEventArgs Fin = Subir(U, Ruta("grande.bin"), Propio.Direccion + "cortado.bin");
            Assert.Equal(ProgresoEventArgs.E_TipoMensaje.Error, Fin.TipoMensaje);
            // Opening the source with FileShare.None throws if the uploader still holds a handle,
            // so this proves the file was closed after the error.
            using (new FileStream(Ruta("grande.bin"), FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        }

        // F2
        [Fact]
        public void EnumerarDirectorio_ListaArchivosYCarpetas()
        {
            // Builds a folder holding a plain file, a file whose name has a space, and a
            // subfolder, so the test covers names with spaces and directory entries.
            string Lista = Path.Combine(Servidor.Carpeta, "lista");
            Directory.CreateDirectory(Path.Combine(Lista, "sub"));
            File.WriteAllBytes(Path.Combine(Lista, "a.txt"), Datos(10));
            File.WriteAllBytes(Path.Combine(Lista, "mi archivo.txt"), Datos(2048));

            ManejoFTP M = new ManejoFTP(Servidor.Direccion, Servidor.Claves);
            List<string> Avisos = new List<string>();
            // Each entry found fires one progress event, so three entries must give three notices.
            M.ProgresoMovimientoFTP += (S, E) => Avisos.Add(E.ArchivoFTP.Nombre);
            // Sorting by name fixes the order however the server lists entries.
            List<ArchivoFTP> Archivos = M.EnumerarDirectorio("/lista").OrderBy(A => A.Nombre).ToList();

            Assert.Equal(new[] { "a.txt", "mi archivo.txt", "sub" }, Archivos.Select(A => A.Nombre));
            // Directories are expected with size 0 and EsDirectorio true.
            Assert.Equal(new long[] { 10, 2048, 0 }, Archivos.Select(A => A.Tamano));
            Assert.Equal(new[] { false, false, true }, Archivos.Select(A => A.EsDirectorio));
            // The folder is requested without a trailing slash but comes back in DirectorioFTP
            // with one, and each entry keeps a reference to the ManejoFTP that listed it.
            Assert.Equal("/lista/", Archivos[0].DirectorioFTP);
            Assert.Same(M, Archivos[0].ManejoFTP);
            Assert.Equal(3, Avisos.Count);

            // A missing remote folder must surface as FTPException of type LeyendoDirectorio.
            FTPException Ex = Assert.Throws<FTPException>(() => M.EnumerarDirectorio("/noexiste"));
            Assert.Equal(FTPException.E_TipoError.LeyendoDirectorio, Ex.TipoError);
        }

        [Fact]
        public void ParseListDirectory_ListadosWindowsUnixYDesconocido()
        {
            // No connection is involved, because the parser takes raw listing text plus the
            // directory, so a null constructor argument is enough here.
            ParseListDirectory P = new ParseListDirectory(null);
            // Windows-style lines give month-day-year and a 12-hour time, then either <DIR> or a
            // size. For example, '02-03-04  07:46PM' must give 3 February 2004 at 19:46, and the
            // name keeps its inner space.
            List<ArchivoFTP> W = P.GetList("02-03-04  07:46PM       <DIR>          Append\r\n" +
                                           "02-03-04  07:46PM                 1234 mi archivo.txt\r\n", "/");
            Assert.Equal(2, W.Count);
            Assert.True(W[0].EsDirectorio);
            Assert.Equal("Append", W[0].Nombre);
            Assert.Equal(new DateTime(2004, 2, 3, 19, 46, 0), W[0].Fecha);
            Assert.Equal("mi archivo.txt", W[1].Nombre);
            Assert.Equal(1234, W[1].Tamano);

            // Unix-style lines: the '.' and '..' entries are dropped, so only datos.txt remains,
            // and a date carrying a year instead of a time gives midnight of that day.
            List<ArchivoFTP> U = P.GetList("drwxr-xr-x   2 owner    group            4096 Nov 25  2002 .\n" +
                                           "drwxr-xr-x   2 owner    group            4096 Nov 25  2002 ..\n" +
                                           "-rw-r--r--   1 owner    group             512 Nov 25  2002 datos.txt\n", "/");
            Assert.Equal("datos.txt", U.Single().Nombre);
            Assert.Equal(new DateTime(2002, 11, 25), U[0].Fecha);

            // la linea de resumen de un listado Unix no es una entrada
            Assert.Equal("datos.txt", P.GetList("total 8\r\n-rw-r--r--   1 owner    group             512 Nov 25  2002 datos.txt\r\n", "/").Single().Nombre);
            // A line matching neither format is skipped rather than raising, so this listing
            // yields an empty list.
            Assert.Empty(P.GetList("total 0\nalgo que no es un listado\n", "/"));
        }

        // F3
        [Fact]
        public void BajarArchivo_EscribeEnElDirectorioDestino()
        {
            // Both files are listed first. borrado.bin is then deleted on the server, so its
            // ArchivoFTP describes a file that no longer exists remotely.
            string Bajar = Path.Combine(Servidor.Carpeta, "bajar");
            Directory.CreateDirectory(Bajar);
            byte[] Contenido = Datos(150000);
            File.WriteAllBytes(Path.Combine(Bajar, "datos.bin"), Contenido);
            File.WriteAllBytes(Path.Combine(Bajar, "borrado.bin"), Datos(5));

            ManejoFTP M = new ManejoFTP(Servidor.Direccion, Servidor.Claves);
            List<ArchivoFTP> Archivos = M.EnumerarDirectorio("/bajar/");
            List<int> Porcentajes = new List<int>();
            // Attached after the listing so only download progress is recorded, and the final
            // value must be 100.
            M.ProgresoMovimientoFTP += (S, E) => Porcentajes.Add(E.Porcentaje);

            ArchivoFTP A = Archivos.Single(X => X.Nombre == "datos.bin");
            // DirectorioDestino decides where BajarArchivo writes, and the file must appear under
            // the test folder with its remote name.
            A.DirectorioDestino = Carpeta;
            M.BajarArchivo(A);
            Assert.Equal(Contenido, File.ReadAllBytes(Ruta("datos.bin")));
            Assert.Equal(100, Porcentajes.Last());

            ArchivoFTP Borrado = Archivos.Single(X => X.Nombre == "borrado.bin");
            Borrado.DirectorioDestino = Carpeta;
            File.Delete(Path.Combine(Bajar, "borrado.bin"));
            // Downloading the vanished file must raise FTPException with
            // DescargandoArchivoInexistente.
            FTPException Ex = Assert.Throws<FTPException>(() => M.BajarArchivo(Borrado));
            Assert.Equal(FTPException.E_TipoError.DescargandoArchivoInexistente, Ex.TipoError);
        }

        [Fact]
        public void BajarArchivo_RechazaNombresQueSalenDelDestino()
        {
            File.WriteAllBytes(Path.Combine(Servidor.Carpeta, "x.txt"), Datos(5));
            string Destino = Ruta("destino");
            Directory.CreateDirectory(Destino);
            ManejoFTP M = new ManejoFTP(Servidor.Direccion, Servidor.Claves);
            // Resolved against Destino, the name '../x.txt' would land at the test folder's x.txt,
            // one level up. BajarArchivo must throw with 'no valido' in the message and write
            // nothing there.
            ArchivoFTP A = new ArchivoFTP(M, "/", "../x.txt", 5, DateTime.Now, false);
            A.DirectorioDestino = Destino;

            Exception Ex = Assert.ThrowsAny<Exception>(() => M.BajarArchivo(A));
            Assert.Contains("no valido", Ex.Message);
            Assert.False(File.Exists(Ruta("x.txt")));

            // Without DirectorioDestino set, asking for the full destination path must throw.
            Assert.ThrowsAny<Exception>(() => new ArchivoFTP(M, "/", "y.txt", 1, DateTime.Now, false).getRutaCompletaDestinoArchivo());
        }

        // F4
        [Fact]
        public void ProgresoEventArgs_PorcentajeErroresYTiempo()
        {
            // A total of 2048 with 512 moved gives 512 * 100 / 2048 = 25 percent.
            ProgresoEventArgs E = new ProgresoEventArgs(2048, "", 0);
            E.setBytesMovidos(512);
            Assert.Equal(25, E.Porcentaje);
            Assert.Equal("0% Completado", E.Mensaje);

            // With a total of 0 the percentage cannot be computed and comes back as -1, and
            // reading TiempoRestante throws.
            ProgresoEventArgs Cero = new ProgresoEventArgs(0, "x", 0);
            Cero.setBytesMovidos(10);
            Assert.Equal(-1, Cero.Porcentaje);
            Assert.ThrowsAny<Exception>(() => Cero.TiempoRestante);

            // The error constructor joins the outer and inner exception messages with a newline,
            // marks the message as Error and keeps the outer exception.
            ProgresoEventArgs Error = new ProgresoEventArgs(0, new Exception("afuera", new Exception("adentro")));
            Assert.Equal("afuera\nadentro", Error.Mensaje);
            Assert.Equal(ProgresoEventArgs.E_TipoMensaje.Error, Error.TipoMensaje);
            Assert.Equal("afuera", Error.Excepcion.Message);
        }
    }
}
