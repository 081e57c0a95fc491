using System;
using System.Text;
using System.IO;
using System.Collections.Generic;

namespace SymeNix.Archivos
{
    public static class ManejoArchivos
    {
        /// <summary>
        /// Ordena a un archivo por una columna del mismo
        /// </summary>
        /// <param name="Nombre">Nombre del Archivo</param>
        /// <param name="ColumnaOrden">Columna de Orden</param>
        public static void OrdenarArchivoTexto
            (string Nombre, int ColumnaOrden)
        {
            if (!File.Exists(Nombre)) throw
                new IOException("No se encuentra el Archivo: " + Nombre);
            String Tex;
            StreamReader SR = new StreamReader(Nombre, Encoding.GetEncoding(437));

            SortedList<String, String> L = new SortedList<String, string>();
            try
            {
                while ((Tex = SR.ReadLine()) != null)
                {
                    // Una linea mas corta que la columna ordena con clave vacia. Las lineas de igual
                    // clave quedan juntas, en el orden en que estaban en el archivo.
                    String Clave = Tex.Length < ColumnaOrden ? "" : Tex.Substring(ColumnaOrden - 1);
                    if (L.ContainsKey(Clave)) L[Clave] += Environment.NewLine + Tex;
                    else L.Add(Clave, Tex);
                }
            }
            finally { SR.Dispose(); }
            StreamWriter SW = new StreamWriter(Nombre, false, Encoding.GetEncoding(437));

            for (int I = 0; I < L.Count; I++) SW.WriteLine(L.Values[I]);
            SW.Flush();
            SW.Dispose();
        }

        /// <summary>
        /// Convierte a Mayuscula el archivo especificado.
        /// </summary>
        /// <param name="Nombre">Nombra del Archivo</param>
        /// <param name="Completo">Sustituye a los Acentos y ñ</param>
        public static void ConvertirArchivo(String Nombre, bool Completo)
        {
            if (!File.Exists(Nombre))
                throw new IOException("No se encuentra el Archivo: " + Nombre);

            StreamReader SR  = new StreamReader(Nombre, Encoding.GetEncoding(437));
            String Texto = SR.ReadToEnd();
            SR.Dispose();

            if (Completo)
            {
                Texto = Texto.Replace('ñ', 'N');                
                Texto = Texto.Replace('á', 'A');
                Texto = Texto.Replace('é', 'E');
                Texto = Texto.Replace('í', 'I');
                Texto = Texto.Replace('ó', 'O');
                Texto = Texto.Replace('ú', 'U');
            }

            Texto = Texto.ToUpper();

            StreamWriter SW = new StreamWriter(Nombre, false, Encoding.GetEncoding(437));
            SW.Write(Texto);
            SW.Flush();
            SW.Dispose();
        }

        /// <summary>
        /// Elimina Un Archivo Determinado
        /// </summary>
        /// <param name="Ruta">Nombre del Archivo</param>
        /// <param name="IgnorarError">Si True no hace caso al control de errores</param>
        public static void EliminarArchivo(string Ruta, bool IgnorarError)
        {
            if (Ruta.Length == 0) return;
            try
            { System.IO.File.Delete(Ruta); }
            catch (Exception Ex)
            {
                if (IgnorarError) return;
                throw new Exception("Error al Eliminar el Archivo: " + Ruta, Ex);
            }
        }


        /// <summary>
        /// Elimina Una Carpeta Determinada
        /// </summary>
        /// <param name="Ruta">Path de la Carpeta</param>
        /// <param name="IgnorarError">Si True no hace caso al control de errores</param>
        public static void EliminarCarpeta(string Ruta, bool IgnorarError)
        {
            DirectoryInfo D;
            try
            {
                D = new DirectoryInfo(Ruta);
                if (D.Exists && D.Attributes.HasFlag(FileAttributes.Directory)) D.Delete(true);
            }
            catch (Exception Ex)
            {
                if (IgnorarError) return;
                throw new Exception("Error al Eliminar el Archivo: " + Ruta, Ex);
            }
        }


        /// <summary>
        /// Mueve el Archivo a la carpeta especificada
        /// </summary>
        /// <param name="Ruta">Ruta donde se encuentra el Archivo</param>
        /// <param name="Carpeta">Ruta donde se moverá el Archivo</param>
        /// <returns>Ruta Completa del Archivo movido</returns>
        public static String MoverArchivoACarpeta(String Ruta, String Carpeta)
        {
            try
            {
                if (!Directory.Exists(Carpeta))
                    throw new Exception("La carpeta Destino: " + Carpeta + " no existe!!!");

                FileInfo F = new FileInfo(Ruta);
                if (!F.Exists)
                    throw new Exception("El archivo a mover: " + Ruta + " no existe!!!");

                if (Carpeta.EndsWith("\\")) Carpeta += F.Name;
                else  Carpeta += "\\" + F.Name;

                if (File.Exists(Carpeta)) File.Delete(Carpeta);

                F.MoveTo(Carpeta);
                return Carpeta;
            }
            catch (Exception Ex)
            {
                throw new Exception("Error al Mover el Archivo: " + Ruta, Ex);
            }
        }

        /// <summary>
        /// Copia el Archivo a la carpeta especificada
        /// </summary>
        /// <param name="Ruta">Ruta donde se encuentra el Archivo</param>
        /// <param name="Carpeta">Ruta donde se copiará el Archivo</param>
        /// <returns>Ruta Completa del Archivo copiado</returns>
        public static String CopiarArchivoACarpeta(String Ruta, String Carpeta)
        {
            try
            {
                if (!Directory.Exists(Carpeta))
                    throw new Exception("La carpeta Destino: " + Carpeta + " no existe!!!");

                FileInfo F = new FileInfo(Ruta);
                if (!F.Exists)
                    throw new Exception("El archivo a mover: " + Ruta + " no existe!!!");

                if (Carpeta.EndsWith("\\")) Carpeta += F.Name;
                else Carpeta += "\\" + F.Name;

                F.CopyTo(Carpeta, true);
                return Carpeta;
            }
            catch (Exception Ex)
            {
                throw new Exception("Error al Copiar el Archivo: " + Ruta, Ex);
            }
        }


        /// <summary>
        /// Copia un Archivo a un nuevo Archivo, sobrescribiéndolo si existe
        /// </summary>
        /// <param name="Archivo">Ruta del Archivo a copiar</param>
        /// <param name="ArchivoNuevo">Ruta del Archivo nuevo</param>
        /// <param name="IgnorarError">Si True no hace caso al control de errores</param>
        public static void CopiarArchivo(String Archivo, String ArchivoNuevo, bool IgnorarError)
        {
            try
            {
                System.IO.File.Copy(Archivo, ArchivoNuevo, true);
            }
            catch (Exception Ex)
            {
                if (!IgnorarError) throw new Exception("Error al Copiar el Archivo: '" + Archivo + "' al '" +
                    ArchivoNuevo + "'", Ex);
            }
        }

        /// <summary>
        /// Renombra un Archivo
        /// </summary>
        /// <param name="Ruta">Ruta del Archivo con el Nombre Actual</param>
        /// <param name="NuevoNombre">Nuevo nombre (Filename o Nueva Ruta)</param>
        /// <returns>Ruta Completa con el nuevo nombre</returns>
        public static String RenombrarArchivo(String Ruta, String NuevoNombre)
        {
            return RenombrarArchivo(Ruta, NuevoNombre, false);
        }

        /// <summary>
        /// Renombra un Archivo
        /// </summary>
        /// <param name="Ruta">Ruta del Archivo con el Nombre Actual</param>
        /// <param name="NuevoNombre">Nuevo nombre (Filename o Nueva Ruta)</param>
        /// <param name="IgnorarError">No levanta errores si hay algún problema</param>
        /// <returns>Ruta Completa con el nuevo nombre</returns>
        public static String RenombrarArchivo(String Ruta, String NuevoNombre, bool IgnorarError)
        {
            try
            {
                if (NuevoNombre == null || NuevoNombre.Length == 0) throw
                    new Exception("El nuevo Nombre para el Archivo no es Valido!!!");

                FileInfo F = new FileInfo(Ruta);
                if (!F.Exists)
                    throw new Exception("El archivo a Renombrar: " + Ruta + " no existe!!!");

                String nR = F.DirectoryName + "\\" + Path.GetFileName(NuevoNombre);
                if (F.FullName == Path.GetFullPath(nR)) return nR;
                if (File.Exists(nR)) File.Delete(nR);

                F.MoveTo(nR);
                return nR;
            }
            catch (Exception Ex)
            {
                if (IgnorarError) return Ruta;
                else throw new Exception("Error al Renombrar al Archivo: " + Ruta, Ex);
            }
        }

        /// <summary>
        /// Existe Archivo
        /// </summary>
        public static bool ExisteArchivo(String Archivo)
        {
            return File.Exists(Archivo);
        }


        /// <summary>
        /// Filtra los caracteres invalidos en el Nombre del Archivo
        /// </summary>
        /// <param name="NombreArchivo">Nombre del Archivo</param>
        /// <returns>Nombre del archivo Filtrado</returns>
        public static string FiltrarCaracteresInvalidosEnNombreArchivo(string NombreArchivo)
        {
            char[] Caracteres = new char[NombreArchivo.Length];
            for (int I = 0; I < NombreArchivo.Length; I++)
            {
                switch (NombreArchivo[I])
                {
                    case '/':
                    case '\\':
                    case '|':
                        Caracteres[I] = '-';
                        break;
                    case '*':
                    case ':':
                    case '?':
                    case '\"':
                    case '<':
                    case '>':
                        Caracteres[I] = ' ';
                        break;
                    default:
                        Caracteres[I] = NombreArchivo[I];
                        break;
                }
            }
            return new String(Caracteres);
        }

        public static String DevolverRutaReal(String Unidad)
        {
            if (String.IsNullOrEmpty(Unidad)) return Unidad;
            String R = UnidadesSUBST.GetDriveMapping(Unidad[0]);
            if(String.IsNullOrEmpty(R)) R = Unidad;
            return R;
        }
    }
}
