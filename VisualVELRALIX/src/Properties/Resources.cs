/*
 * Loads the application's embedded PNG images as System.Drawing bitmaps, each by its manifest
 * resource name.
 */
namespace VisualVELRALIX.Properties {
    using System.Drawing;
    
    
    /// <summary>
    /// Imagenes de la aplicacion, incrustadas en el ensamblado (carpeta Resources).
    /// </summary>
    internal class Resources {
        
        internal static Bitmap FondoBariloche {
            get {
                return Cargar("FondoBariloche.png");
            }
        }
        
        internal static Bitmap Perfil_Hombre {
            get {
                return Cargar("Perfil_Hombre.png");
            }
        }
        
        private static Bitmap Cargar(string Nombre) {
            // Each access builds a new Bitmap from the stream named "VisualVELRALIX.Resources."
            // plus the file name.
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("VisualVELRALIX.Resources." + Nombre));
        }
    }
}
