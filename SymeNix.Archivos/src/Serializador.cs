using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace SymeNix.Archivos
{
    /// <summary>
    /// Actua como un Serializador de una Clase determinada
    /// </summary>
    public static class Serializador
    {
        private static String MsgError;

        /// <summary>
        /// Guarda el objeto en un archivo
        /// </summary>
        /// <param name="Objeto">Objeto a Guardar</param>
        /// <param name="Ruta">Ruta donde se Gurdará</param>
        /// <param name="Archivo">Archivo a Guardar</param>
        public static bool GuardarObjeto(Object Objeto, String Ruta, String Archivo)
        {
            if (!System.IO.Directory.Exists(Ruta)) throw
                new IOException("No existe la Ruta '" + Ruta + "'para guardar al Objeto:\n");

            try
            {
                // Open a file and serialize the object into it in binary format.
                IFormatter formatter = new BinaryFormatter();
                using (Stream stream = new FileStream(System.IO.Path.Combine(Ruta, Archivo), FileMode.Create,
                    FileAccess.Write, FileShare.None))
                    formatter.Serialize(stream, Objeto);
                MsgError = "";
                return true;
            }
            catch (SerializationException ex)
            {
                MsgError = ex.Message;
                return false;
            }
            catch(Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Lee el objeto Guardado
        /// </summary>
        /// <param name="Ruta">Ruta con el nombre del Archivo</param>
        /// <returns>El Objeto Leido</returns>
        public static Object LeerObjeto(String Ruta)
        {
            Stream stream = null;
            Object Obj = null;
            try
            {
                MsgError = "";
                if (!(System.IO.File.Exists(Ruta))) throw
                    new IOException("No existe el archivo para leer al Objeto guardado en:\n" + Ruta);

                IFormatter formatter = new BinaryFormatter();
                stream = new FileStream(Ruta, FileMode.Open, FileAccess.Read, FileShare.Read);
                Obj = formatter.Deserialize(stream);
                stream.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (stream != null) stream.Dispose();
                stream = null;
            }
            return Obj;
        }


        /// <summary>
        /// Devolvuelve un texto si hubo algún error en la Serialización/Deserialización
        /// </summary>
        public static String MensajeError
        {
            get { return MsgError; }
        }

        /// <summary>
        /// Serializa un Objeto en memoria y lo convierte a un Texto Serializado
        /// </summary>
        /// <param name="Objeto">Objeto a Serializar</param>
        /// <returns>Texto del Objeto Serializado</returns>
        public static String SerializarObjeto(Object Objeto)
        {
            try
            {
                MsgError = "";
                IFormatter formatter = new BinaryFormatter();
                MemoryStream Stream = new MemoryStream();
                formatter.Serialize(Stream, Objeto);
                String R = System.Convert.ToBase64String(Stream.ToArray());
                Stream.Close();
                return R;
            }
            catch (SerializationException ex)
            {
                MsgError = ex.Message;
                return null;
            }
            catch(Exception Ex){ throw Ex;}
        }

        /// <summary>
        /// De un Texto Serializado recupera el Objeto Serializado
        /// </summary>
        /// <param name="Texto">Texto Serializado</param>
        /// <returns>El Objeto Recuperado</returns>
        public static Object DesSerializarObjeto(String Texto)
        {
            Object Obj = null;
            try
            {
                MemoryStream MStream = new MemoryStream(System.Convert.FromBase64String(Texto));
                IFormatter formatter = new BinaryFormatter();
                Obj = formatter.Deserialize(MStream);
                MStream.Close();
                return Obj;
            }
            catch (SerializationException ex)
            {
                MsgError = ex.Message;
                return null;
            }
            catch(Exception Ex){ throw Ex;}
        }

    }
}
