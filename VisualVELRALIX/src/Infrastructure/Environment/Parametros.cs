/*
 * Loads four runtime settings from an .ini file named after the entry executable and kept in its
 * directory. When the file is absent or too short, it writes a new one with defaults. The
 * constructor builds the path and calls LeerArchivo, which chooses between parsing the file line
 * by line and InicializarParametros. InicializarParametros sets the defaults in memory and then
 * writes them out. A parse failure also falls back to InicializarParametros, so a bad file is
 * replaced with defaults.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace VisualVELRALIX.Infrastructure.Environment
{
    public class Parametros
    {
        #region private methods
        private void LeerArchivo()
        {
            FileInfo NameFile = new System.IO.FileInfo(rutaConf);
            // A file of 100 bytes or fewer counts as missing and is overwritten with defaults,
            // even if it holds valid keys.
            if (NameFile.Exists && NameFile.Length > 100)
                LeerParametrosArchivo();
            else
                InicializarParametros();
        }
        private void LeerParametrosArchivo()
        {
            System.IO.FileStream fs = null;
            System.IO.StreamReader sr = null;
            try
            {
                fs = new System.IO.FileStream(rutaConf, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // Code page 437 is used here and in InicializarParametros, so reading and writing
                // use the same encoding.
                sr = new System.IO.StreamReader(fs, System.Text.Encoding.GetEncoding(437));
                string linea = null;
                while ((linea = sr.ReadLine()) != null)
                {
                    // Contains matches a key anywhere in the line, and Replace strips every
                    // occurrence of it. Keys absent from the file keep their type defaults (0,
                    // false, Ninguna), because nothing is reset before reading.
                    if (linea.Contains("MilisegundosEntreChequeos="))
                        this.MilisegundosEntreChequeos = int.Parse(linea.Replace("MilisegundosEntreChequeos=", ""));
                    else if (linea.Contains("IntentosAntesActualizar="))
                        this.IntentosAntesActualizar = int.Parse(linea.Replace("IntentosAntesActualizar=", ""));
                    else if (linea.Contains("VisualizaCambios="))
                        this.VisualizaCambios = bool.Parse(linea.Replace("VisualizaCambios=", ""));
                    else if (linea.Contains("FuerzaInterfase="))
                        this.FuerzaInterfase = (TipoInterfase)Enum.Parse(typeof(TipoInterfase), linea.Replace("FuerzaInterfase=", ""), true);
                }
            }
            catch (Exception)
            {
                // One bad value resets all four settings to defaults and overwrites the file. The
                // reading stream is closed first, so the file can be opened again for writing.
                if (fs != null)
                    fs.Dispose();
                InicializarParametros();
            }
            finally
            {
                if (fs != null)
                    fs.Dispose();
            }
        }
        private void InicializarParametros()
        {
            this.MilisegundosEntreChequeos = 100;
            this.VisualizaCambios = true;
            this.IntentosAntesActualizar = 360;
            this.FuerzaInterfase = TipoInterfase.Ninguna;

            System.IO.FileStream fs = null;
            System.IO.StreamWriter sw = null;
            // FileMode.Create truncates the file, so no old tail stays behind. Write errors are
            // swallowed, so the in-memory defaults are still used when the file cannot be written.
            try
            {
                fs = new System.IO.FileStream(rutaConf, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                sw = new System.IO.StreamWriter(fs, System.Text.Encoding.GetEncoding(437));
                sw.WriteLine("MilisegundosEntreChequeos=" + this.MilisegundosEntreChequeos);
                sw.WriteLine("IntentosAntesActualizar=" + this.IntentosAntesActualizar);
                sw.WriteLine("VisualizaCambios=" + this.VisualizaCambios);
                sw.WriteLine("FuerzaInterfase=" + this.FuerzaInterfase);
                sw.Close();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (fs != null)
                    fs.Dispose();
            }
        }
        #endregion

        #region Propiedades
        /// <summary>
        /// FuerzaInterfase is parsed with Enum.Parse ignoring case, so a file value of basica or 1
        /// both give Basica.
        /// </summary>
        public enum TipoInterfase
        {
            Ninguna=0,
            Basica = 1,
            Completa = 2
        }
        /// <summary>
        /// rutaConf is the full path used for reading and writing, and nombreConf is only the file
        /// name.
        /// </summary>
        private string rutaConf;
        private string nombreConf;

        public Parametros.TipoInterfase FuerzaInterfase { get; private set; }
        public int MilisegundosEntreChequeos { get; private set; }
        public int IntentosAntesActualizar { get; private set; }
        public bool VisualizaCambios { get; private set; }
        #endregion

        #region methods
        public Parametros()
        {
            // GetEntryAssembly is the launching executable, so Visual.exe produces a settings file
            // named Visual.ini in the same folder.
            string fileToParse = System.Reflection.Assembly.GetEntryAssembly().ManifestModule.FullyQualifiedName;
            string path = System.IO.Path.GetDirectoryName(fileToParse);
            this.nombreConf = System.IO.Path.GetFileNameWithoutExtension(fileToParse) + ".ini";
            this.rutaConf = System.IO.Path.Combine(path, nombreConf);
            LeerArchivo();
        }
        #endregion
    }
}
