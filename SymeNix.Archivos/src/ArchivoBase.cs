/*
 * Holds what one file needs for reading or writing: a folder and name joined into a path, a
 * FileInfo, one FileStream with its access and sharing mode, code page 437 for text, and the
 * position and count of fixed-size records. Subclasses supply record reading, end-of-file testing,
 * field extraction and disposal. A typical sequence is construct, optionally setTamanoRegistro,
 * AbrirArchivo or AbrirArchivoWithLock, read or write, then CerrarArchivo. The _ArchivoAbierto
 * flag blocks reopening, and CerrarArchivo resets it together with the stream and the FileInfo.
 */
using System;
using System.Text;
using System.IO;

namespace SymeNix.Archivos
{
    public abstract class ArchivoBase : IDisposable
    {
        protected FileInfo DatosArchivo;
        protected FileStream Archivo;
        protected int Buffer = 10 * 1024; // 10k;
        protected string NombArch;
        private string RutaDire;
        protected Encoding Codificacion = null;
        protected FileAccess TipoApertura = FileAccess.Read;
        protected FileShare TipoCompartido = FileShare.ReadWrite;
        protected bool _ArchivoAbierto = false; 

        /// <summary>
        /// For readers, RegNum is the 1-based number of the next record to read, and CantReg is how
        /// many whole records of TamanoReg bytes the file held when setTamanoRegistro last ran.
        /// </summary>
        protected int TamanoReg = 0, CantReg = 0, RegNum = 1;

        public abstract bool LeerRegistro();
        public abstract bool EsFinArchivo();
        protected abstract string Campo(int Com, int Len);
        public abstract void Dispose();


        /// <summary>
        /// setRuta runs first because getRutaArchivo joins RutaDire and the name. An empty name
        /// leaves DatosArchivo null until AbrirArchivo or setNombreArchivo builds it. NombreArchivo
        /// must not be null.
        /// </summary>
        public ArchivoBase(string Ruta, string NombreArchivo)
        {
            setRuta(Ruta);
            this.NombArch = NombreArchivo;
            if (DatosArchivo == null && NombreArchivo.Length > 0)
                DatosArchivo = new FileInfo(getRutaArchivo());
            Codificacion = Encoding.GetEncoding(437);
        }


        public virtual void AbrirArchivo()
        {
            // The record position is reset before the early return below, so calling this on an
            // open file rewinds reading to record 1 without reopening.
            RegNum = 1;
            try
            {
                if (DatosArchivo == null) DatosArchivo = new FileInfo(getRutaArchivo());
                if (_ArchivoAbierto) return;
                if (Archivo != null) Archivo.Dispose(); //Cierro el archivo para volverlo a abrir
                // Write modes use OpenOrCreate, so a missing file is created and an existing one
                // is opened without truncation. Read-only mode demands an existing file.
                if (TipoApertura == FileAccess.Write || TipoApertura == FileAccess.ReadWrite)
                    Archivo = new FileStream(DatosArchivo.FullName, FileMode.OpenOrCreate, TipoApertura, TipoCompartido);
                else
                {
                    if (!DatosArchivo.Exists) throw new Exception("No existe el archivo: " + DatosArchivo.FullName + ", para abrir!"); 
                   Archivo = new FileStream(DatosArchivo.FullName, FileMode.Open, TipoApertura, TipoCompartido);
                }

                _ArchivoAbierto = true;
            }
            catch (Exception e)
            {
                try { if (Archivo != null) Archivo.Dispose(); } catch (Exception) { }
                // Every failure, including the missing-file exception above, surfaces as an
                // IOException carrying the cause, which is the type AbrirArchivoWithLock retries
                // on.
                throw new IOException("No se encuentra el Archivo o no se puede Abrir", e);
            }
        }

        /// <summary>
        /// Opens with no sharing, making up to ten attempts 300 ms apart. TipoCompartido stays
        /// FileShare.None for every later open of this object.
        /// </summary>
        public virtual void AbrirArchivoWithLock()
        {
            int Intentos = 10;
            while (Intentos > 0 )
            {
                try
                {
                    TipoCompartido = FileShare.None;
                    AbrirArchivo();
                }
                catch (IOException)
                {
                    Intentos--;
                    System.Threading.Thread.Sleep(300); //Espero 1/3 seg.
                    continue;
                }
                break;
            }
        }


        public virtual void CerrarArchivo()
        {
            try
            {
                if (Archivo != null) 
                {
                    Archivo.Close();
                    Archivo.Dispose();  
                }
            }
            finally
            {
                // A failed close (its last flush) is raised to the caller; the file is marked
                // closed all the same. DatosArchivo is cleared so the next open rebuilds the
                // FileInfo from the current folder and name.
                Archivo = null;
                DatosArchivo = null;
                _ArchivoAbierto = false;
            }
        }

        public void setBuffer(int value)
        {
            if (value <= 0)
            {
                Buffer = 10 * 1024; // 10k 
            }
            else
            {
                Buffer = value;
            }
        }

        /// <summary>
        /// Closes this object's stream first so its own handle is released before the delete.
        /// Returns true when there was nothing to delete, and false if the close or the delete
        /// threw.
        /// </summary>
        public bool EliminarArchivo()
        {
            try
            {
                if (ExisteArchivo())
                {
                    CerrarArchivo();
                    File.Delete(RutaDire + NombArch);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        public bool BorrarContenido()
        {
            try
            {
                if (ExisteArchivo() && (Archivo== null || Archivo.Length > 0))
                {
                    if (Archivo != null) Archivo.Dispose(); //Cierro el archivo para volverlo a Truncar
                    if (DatosArchivo == null) DatosArchivo = new FileInfo(getRutaArchivo());
                    // Opening with FileMode.Truncate empties the file. The stream is closed at
                    // once because only the truncation is wanted.
                    Archivo = new FileStream(DatosArchivo.FullName, FileMode.Truncate, TipoApertura, FileShare.Read);
                    Archivo.Close();
                    CantReg = 0;
                    // The flag is cleared first because AbrirArchivo returns early while it is
                    // set. Reopening restores the stream that was disposed above.
                    if (_ArchivoAbierto)
                    {
                        _ArchivoAbierto = false;
                        AbrirArchivo();
                    }
                } 
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public int getBuffer()
        {
            return Buffer;
        }

        public string getNombreArchivo()
        {
            return NombArch;
        }

        public string getRutaArchivo()
        {
            return RutaDire + NombArch;
        }

        public void setRuta(string Ruta)
        {
            // Where paths have drive letters, a path without one gets the drive of the current
            // directory. For example, @"\datos" becomes @"C:\datos" when the current directory is
            // on C:. Paths of two characters or fewer, and paths on systems without drive
            // letters, are kept as they are.
            if (Path.VolumeSeparatorChar == ':' && Ruta.Length > 2 && Ruta[1] != ':')
                Ruta =  Directory.GetCurrentDirectory().Substring(0,2)  + Ruta;
            RutaDire = Ruta;
            // getRutaArchivo joins folder and name without a separator, so the folder is stored
            // with a trailing backslash: C:\datos and a.txt give C:\datos\a.txt.
            if(!Ruta.EndsWith(@"\"))
                RutaDire += @"\";
        }

        protected void setNombreArchivo(string Nombre)
        {
            this.NombArch = Nombre;
            if (NombArch.Length > 0)
                DatosArchivo = new FileInfo(getRutaArchivo());
        }

        public bool ExisteArchivo() { return File.Exists(getRutaArchivo());    }

        /// <summary>
        /// Negative sizes are ignored. Partial trailing records are not counted: a 1050-byte file
        /// with 100-byte records gives CantReg 10. A size of zero, or a missing file, gives 0.
        /// </summary>
        public void setTamanoRegistro(int Tamano)
        {
            if (Tamano > -1)
            {
                TamanoReg = Tamano;
                if (DatosArchivo == null) DatosArchivo = new FileInfo(getRutaArchivo());
                if (TamanoReg > 0 && DatosArchivo.Exists)
                {
                    CantReg = (int) (DatosArchivo.Length / TamanoReg);
                }
                else
                {
                    CantReg = 0;
                }
            }
        }

        public int getRegistroNumero()
        {
            return RegNum;
        }

        public bool SoportaCantidadRegistros()
        {
            return TamanoReg > 0;
        }

        public int getCantidadRegistros()
        {
            if (!SoportaCantidadRegistros())
            {
                throw new IOException("Esta opcion no es Soportada por este tipo de Archivos");
            }
            return CantReg; 
        }

       

        /// <summary>
        /// Borra las palabras que se repiten
        /// </summary>
        protected string BorrarPalabrasRepetidas(string Texto)
        {
            // Splits on spaces, dropping empty entries, then blanks each word that has a
            // case-insensitive match earlier in the list, so the first spelling is kept. Example:
            // "Calle calle Mayor  CALLE" gives [Calle, calle, Mayor, CALLE]; CALLE and calle are
            // blanked, and the result is "Calle Mayor".
            string[] Datos = Texto.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = Datos.Length - 1; i > 0; i--)
            {
                string Busco = Datos[i];
                for (int j = 0; j < i; j++)
                {
                    if (Busco.ToLower() == Datos[j].ToLower())
                        Datos[i] = "";
                }
            }
            // Rebuilds the text with single spaces between the surviving words. Empty or all-space
            // input returns an empty string.
            Texto = "";
            for (int i = 0; i < Datos.Length; i++)
            {
                if (Datos[i].Length > 0)
                    Texto += Datos[i] + " ";
            }
            return Texto.TrimEnd();
        }
    }
}
