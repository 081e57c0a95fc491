using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace SymeNix.FTP
{
    /// <summary>
    /// Maneja un servidor FTP: lista sus directorios y baja sus archivos.
    /// </summary>
    public class ManejoFTP
    {
        //el delegado del evento progreso de movimiento
        public event ProgresoMovimientoFTPDelegate ProgresoMovimientoFTP;

        //direccion del servidor: ftp://host:puerto/
        private Uri _Servidor;

        //Claves de acceso
        private NetworkCredential _Claves;

        /// <summary>
        /// Constructor del manejador del FTP
        /// </summary>
        /// <param name="Servidor">Direccion del servidor, ej: ftp://host:puerto/</param>
        /// <param name="Claves">Claves de acceso</param>
        public ManejoFTP(string Servidor, NetworkCredential Claves)
        {
            _Servidor = new Uri(Servidor);
            _Claves = Claves;
        }

        /// <summary>
        /// Lista el directorio del FTP, avisando por ProgresoMovimientoFTP cada archivo leido.
        /// </summary>
        /// <param name="Directorio">Directorio del FTP, ej: /datos/</param>
        public List<ArchivoFTP> EnumerarDirectorio(string Directorio)
        {
            // DirectorioFTP + Nombre tiene que ser la ruta del archivo
            if (!Directorio.EndsWith("/")) Directorio += "/";
            List<ArchivoFTP> Lista;
            try
            {
                FtpWebRequest request = CrearPeticion(Directorio, WebRequestMethods.Ftp.ListDirectoryDetails);
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                using (StreamReader Lector = new StreamReader(response.GetResponseStream()))
                    Lista = new ParseListDirectory(this).GetList(Lector.ReadToEnd(), Directorio);
            }
            catch (Exception Ex)
            {
                throw new FTPException(FTPException.E_TipoError.LeyendoDirectorio, "Error al Leer el Directorio del FTP: " + Directorio, Ex);
            }

            foreach (ArchivoFTP Archivo in Lista)
                if (ProgresoMovimientoFTP != null)
                    ProgresoMovimientoFTP(this, new ProgresoEventArgs(Archivo, "Listado: " + Archivo.Nombre));
            return Lista;
        }

        /// <summary>
        /// Baja el archivo del FTP a su DirectorioDestino, avisando el progreso por ProgresoMovimientoFTP.
        /// </summary>
        /// <param name="Archivo">Archivo listado con EnumerarDirectorio</param>
        public void BajarArchivo(ArchivoFTP Archivo)
        {
            // Rechaza los nombres que salen del DirectorioDestino antes de pedir nada
            string Destino = Archivo.getRutaCompletaDestinoArchivo();
            ProgresoEventArgs e = new ProgresoEventArgs(Archivo.Tamano, "Bajando: " + Archivo.Nombre, 0);
            try
            {
                FtpWebRequest request = CrearPeticion(Archivo.DirectorioFTP + Archivo.Nombre, WebRequestMethods.Ftp.DownloadFile);
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                using (Stream Entrada = response.GetResponseStream())
                using (FileStream Salida = new FileStream(Destino, FileMode.Create, FileAccess.Write))
                {
                    byte[] buffer = new byte[1 << 16];//65K
                    long ofs = 0;
                    int n;
                    while ((n = Entrada.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        Salida.Write(buffer, 0, n);
                        ofs += n;
                        e.setBytesMovidos(ofs);
                        if (ProgresoMovimientoFTP != null)
                            ProgresoMovimientoFTP(this, e);
                    }
                }
            }
            catch (WebException wex)
            {
                FtpWebResponse Respuesta = wex.Response as FtpWebResponse;
                if (Respuesta != null && Respuesta.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                    throw new FTPException(FTPException.E_TipoError.DescargandoArchivoInexistente, "No existe en el FTP el Archivo: " + Archivo.Nombre, wex);
                throw new FTPException(FTPException.E_TipoError.Descargando, "Error al Bajar el Archivo: " + Archivo.Nombre, wex);
            }
            catch (Exception Ex)
            {
                throw new FTPException(FTPException.E_TipoError.Descargando, "Error al Bajar el Archivo: " + Archivo.Nombre, Ex);
            }
        }

        private FtpWebRequest CrearPeticion(string Ruta, string Metodo)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(_Servidor, Ruta));
            request.Method = Metodo;
            request.Credentials = _Claves;
            return request;
        }
    }
}
