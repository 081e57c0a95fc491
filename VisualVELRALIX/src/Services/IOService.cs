/*
 * Asks the user to pick one file through the Microsoft.Win32 open-file dialog, filtered to a
 * single extension, and hands the choice back as a FileInfo plus a success flag.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace VisualVELRALIX.Services
{
    public class IOService : IIOService
    {
        #region Implementacion Interface

        public bool OpenFileDialog(string defaultPath, string defaultExt, out FileInfo Archivo)
        {
            Archivo = null;
            OpenFileDialog Buscador = new OpenFileDialog();
            Buscador.InitialDirectory = defaultPath;
            Buscador.DefaultExt = defaultExt;
            // With defaultExt ".png" the filter reads "Tipo de Imagenes(*.png)|*.png", so only
            // that extension is listed.
            Buscador.Filter = "Tipo de Imagenes(*" + defaultExt + ")|*" + defaultExt;
            var resultado = Buscador.ShowDialog();
            // ShowDialog returns a nullable bool; only true counts, so a cancelled dialog leaves
            // Archivo null and returns false.
            if (resultado==true)
                Archivo = new FileInfo(Buscador.FileName);
            
            return resultado==true;

        }

        public Stream OpenFile(string path)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
