/*
 * Writes text to a file through a StreamWriter in code page 437, counting each write call in
 * RegNum from zero. The reading operations throw. AbrirArchivo writes from the start of the
 * existing or new file, while AbrirArchivoAppend adds to its end.
 */
using System;
using System.IO;


namespace SymeNix.Archivos
{
    public class ArchivoTextoWrite: ArchivoBase
    {
        protected StreamWriter Escritor;

        public ArchivoTextoWrite(string Ruta, string NombreArchivo): base(Ruta, NombreArchivo)
        {
            TipoApertura = FileAccess.Write;

        }

        public override void AbrirArchivo()
        {
            base.AbrirArchivo();
            Escritor = new StreamWriter(Archivo, Codificacion);
            // The base sets 1 for reading; here RegNum counts the records written.
            RegNum = 0;
        }

        public void AbrirArchivoAppend()
        {
            if (DatosArchivo == null) DatosArchivo = new FileInfo(getRutaArchivo());
            // The writer opens its own stream by path, so Archivo stays null in append mode.
            Escritor = new StreamWriter(DatosArchivo.FullName, true, Codificacion); 
            _ArchivoAbierto = true;
            RegNum = 0;
        }

        public override bool LeerRegistro()
        {
            throw new Exception("Esta operacion no es permitida mientras se esta grabando Datos en el Archivo.");
        }

        public void GrabarRegistro(string Texto)
        {
            Escritor.Write(Texto);
            RegNum++;
        }

        public void GrabarRegistroConFinDeLinea(string Texto)
        {
            Escritor.WriteLine(Texto);
            RegNum ++;
        }

        public override bool EsFinArchivo()
        {
            throw new Exception("Esta operacion no es permitida mientras se esta grabando Datos en el Archivo.");
        }

        protected override string Campo(int Com, int Len)
        {
            throw new Exception("Esta operacion no es permitida mientras se esta grabando Datos en el Archivo.");
        }

        public override void CerrarArchivo()
        {
            if (Escritor != null) 
            {
                // The writer is flushed and closed before the base closes Archivo, so buffered
                // text reaches the file first.
                Escritor.Flush();
                Escritor.Close(); 
                Escritor.Dispose();
                Escritor = null; 
            }
            base.CerrarArchivo();
        }

        public override void Dispose()
        {
            CerrarArchivo();
        }
    }
}
