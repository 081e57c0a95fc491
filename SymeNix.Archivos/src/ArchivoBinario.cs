/*
 * Reads fixed-length records from a binary file. AbrirArchivo opens the file, copies its whole
 * content into an in-memory stream and counts the whole records in it. Each LeerRegistro then
 * moves the next record's bytes from that copy into the shared Linea buffer and flags records
 * whose bytes are all zero. Campo and CampoBinario take slices of that buffer, giving empty text
 * or zeroed bytes for flagged records. A record size other than 0 is required when opening, and
 * CerrarArchivo or Dispose releases both the file and the in-memory copy.
 */
using System;
using System.Text;
using System.IO;

namespace SymeNix.Archivos
{
    public abstract class ArchivoBinario : ArchivoBase, IDisposable
    {
        private MemoryStream Lector;
        private byte[] Linea;
        private bool _RegCeroBinario;

        protected bool RegCeroBinario { get => _RegCeroBinario; private set => _RegCeroBinario = value; }

        public ArchivoBinario(string Ruta, string NombreArchivo, int TamanoRegistro) : base(Ruta, NombreArchivo)
        {
            
            this.setTamanoRegistro( TamanoRegistro);
            this.RegCeroBinario = false;
        }

        /// <summary>
        /// Abre un Archivo para Leer o Escribir
        /// </summary>
        public override void AbrirArchivo()
        {
            // RegNum is reset to 0 so that the first LeerRegistro, which increments before
            // reading, lands on record 1.
            this.RegNum = 0;
            byte[] A;
            try
            {
                if (this.DatosArchivo == null)
                    this.DatosArchivo = new System.IO.FileInfo(this.getRutaArchivo());
                if (Archivo != null)
                    Archivo.Dispose();
                Archivo = null;
                if ((this.TipoApertura == FileAccess.Write) || (this.TipoApertura == FileAccess.ReadWrite))
                    Archivo = new System.IO.FileStream(DatosArchivo.FullName, FileMode.OpenOrCreate, TipoApertura, TipoCompartido);
                else
                    Archivo = new System.IO.FileStream(DatosArchivo.FullName, FileMode.Open, TipoApertura, TipoCompartido);
                this._ArchivoAbierto = true;
                // The file is read into memory once and every later read comes from Lector, so
                // changes made to the file after opening are not seen until it is reopened.
                A = new byte[this.Archivo.Length];
                Archivo.Read(A, 0, (int)Archivo.Length);
                Lector = new MemoryStream(A);
                
            }
            catch (Exception Ex) { throw new IOException("No se encuentra el Archivo o no se puede Abrir", Ex); }

            if (TamanoReg != 0)
            {
                // Integer division drops a trailing partial record: 250 bytes with TamanoReg 100
                // give CantReg 2. When the size is 0 the file is already open before the exception
                // below is thrown.
                this.CantReg = (int)(Archivo.Length / TamanoReg);
                this.Linea = new byte[this.TamanoReg];
            }
            else
            {
                throw new Exception("Tamaño Registro no seteado");
            }
        }

        /// <summary>
        /// Lee el Registro actual y setea la Posición en el Siguiente Registro.
        /// </summary>
        /// <returns>True si se leyó T.Registro datos, false caso contrario.</returns>
        public override bool LeerRegistro()
        {
            // Incrementing first makes RegNum the number of the record being read; once it passes
            // CantReg, EsFinArchivo is true and false is returned.
            this.RegNum++;
            if (!this.EsFinArchivo())
            {
                if (Lector.Read(Linea, 0, TamanoReg) == 0)
                {
                    // If no bytes are left while RegNum is still within CantReg, the copy holds
                    // fewer records than were counted, and that is raised as an error; past
                    // CantReg reading simply ends.
                    if (this.RegNum <= CantReg)
                        throw new IOException
                            ("Fin de Archivo Inesperado. Se leyeron " + (this.RegNum - 1) +
                            " Registros de un Total de " + this.CantReg);
                    else return false;
                }
                else
                {
                    // A record whose bytes are all 0 sets RegCeroBinario, which makes Campo return
                    // "" and CampoBinario return zeros.
                    this.RegCeroBinario = true;
                    for (int I = 0; I < Linea.Length; I++)
                    {
                        if (Linea[I] != 0)
                        {
                            this.RegCeroBinario = false;
                            break;
                        }
                    }
                    return true;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Determina si se llego al fin del Archivo
        /// </summary>
        /// <returns>True si se llego al fin de archivo, false caso contrario</returns>
        public override bool EsFinArchivo()
        {
            return this.RegNum > CantReg;
        }

        /// <summary>
        /// Cierra el Archivo Actual
        /// </summary>
        public override void CerrarArchivo()
        {
            base.CerrarArchivo();
            if (this.Lector != null) this.Lector.Close();
        }


        /// <summary>
        /// Devuelve un Campo de Datos del Registro actual
        /// </summary>
        /// <param name="Com">Lugar de Inicio del Campo</param>
        /// <param name="Len">Longitud del Campo</param>
        protected override string Campo(int Com, int Len)
        {
            if (!EsFinArchivo())
            {
                if(this.RegCeroBinario) return "";
                // Decodes Len bytes from the 0-based offset Com with Codificacion and strips NUL
                // and space padding from both ends.
                return Codificacion.GetString(Linea, Com, Len).Trim(new char[] {'\0', ' ' });
            }
            else
                throw new IOException("Se llego al Fin de Archivo");
        }

        protected byte[] CampoBinario(int Com, int Len)
        {
            byte[] V = new byte[Len];
            // Unlike Campo, there is no end-of-file check; an all-zero record yields a new
            // zero-filled array of Len bytes.
            if (!RegCeroBinario) Array.Copy(Linea, Com, V, 0, Len);
            return V;
        }

        public override void Dispose()
        {
            if (Lector != null) Lector.Close();
            this.Lector = null;
            // Lector is already null here, so the Lector step inside CerrarArchivo is skipped.
            if (this.Archivo != null) this.CerrarArchivo();
        }
    }
}
