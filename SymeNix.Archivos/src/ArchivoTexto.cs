using System;
using System.Text;
using System.IO;

namespace SymeNix.Archivos
{
    public abstract class ArchivoTexto : ArchivoBase
    {
        protected bool FinArch;
        protected TextReader Lector;
        protected string Linea;

        public ArchivoTexto(string Ruta, string NombreArchivo)
            : base(Ruta, NombreArchivo)
        {
        }

        #region "Metodos y procedimientos"

        //************** METODOS Y PROCEDIMIENTOS + PUBLIC  ********************
        public override void AbrirArchivo()
        {
            base.AbrirArchivo();
            // Por si el archivo es mas grande que el momento de obtener la data del archivo
            // permite que se pueda leer registro a registro
            if (Lector == null)
            {
                // Files larger than Buffer * 1024 bytes are read line by line from the stream;
                // smaller ones are loaded whole. For example, with Buffer 64, a 70000-byte file is
                // streamed and a 60000-byte file is loaded into memory.
                if (DatosArchivo.Length > (Buffer * 1024))
                {
                    Lector = new StreamReader(Archivo, Codificacion);
                }
                else
                {
                    // se lee todo el archivo
                    byte[] arrData = new byte[DatosArchivo.Length];
                    Archivo.Read(arrData, 0, (int)DatosArchivo.Length);
                    Lector = new StringReader(Codificacion.GetString(arrData));
                }
            }
            // se inicializan los datos del archivo a leer
            RegNum = 0;
            FinArch = false;
        }

        public override bool LeerRegistro()
        {
            if ((Linea = Lector.ReadLine()) == null)
            {
                // A missing line is only an error when the record count is known and fewer lines
                // were read.
                if (SoportaCantidadRegistros() && RegNum < CantReg)
                {
                    throw new IOException("Fin de Archivo Inesperado. Se leyeron " +
                        RegNum + " Lineas de un Total de " + CantReg);
                }
                FinArch = true;
            }
            else
            {
                RegNum++;
            }
            return Linea != null;
        }

        public override bool EsFinArchivo()
        {
            return FinArch;
        }

        public override void CerrarArchivo()
        {
            base.CerrarArchivo();
            if (Lector != null)
            {
                Lector.Close();
                Lector.Dispose();
                // Clearing the reader lets AbrirArchivo build a new one on reopen.
                Lector = null;
            }
        }

        #endregion

        #region "Metodos y procedimientos SOBRECARGADOS"

        //*********** METODOS Y PROCEDIMIENTOS SOBRECARGADOS + PROTECTED ***********
        protected override String Campo(int Com, int Len)
        {
            string Valor;
            if (!EsFinArchivo())
            {
                if (Linea.Length == 0)
                {
                    return "";
                }

                // A field running past the end of a short last field is cut to what remains. For
                // example, with a line length of 10, Com 6 and Len 8, Len becomes 4. If Com is at
                // or past the end, the result is "".
                if ((Com + Len) > Linea.Length)
                {
                    // Por si es un campo variable 
                    Len = Linea.Length - Com;
                    if (Len <= 0)
                    {
                        return "";
                    }
                }
                Valor = Linea.Substring(Com, Len);
                return Valor.Trim();
            }
            else
            {
                // Reading a field after the end of file raises an error.
                throw new IOException("Se llego al Fin de Archivo");
            }
        }


        //******* HEREDADO DE LA INTERFACE IDISPOSABLE *******
        /// <summary>
        /// Se cierra el archivo y se libera el lector usado.
        /// </summary>
        public override void Dispose()
        {
            CerrarArchivo();
        }

        #endregion
    }
}
