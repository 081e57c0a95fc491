/*
 * Holds editable copies of the server path and the application icon, loaded from the user
 * settings, and writes them back only in GrabarCambios. Each real change raises HayCambios.
 * HayCambios compares the current values with the saved settings, comparing the icon by its local
 * file path.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight;
using VisualVELRALIX.Properties;

namespace VisualVELRALIX.Models
{
    /// <summary>
    /// Configuracion de la aplicacion que se edita en pantalla
    /// </summary>
    public interface IConfiguracionPresentation
    {
        string RutaServidor { get; set; }

        BitmapImage IconoAplicacion { get; set; }

        bool HayCambios { get; }

        bool CambioRutaServidor { get; }

        void GrabarCambios();
    }

    /// <summary>
    /// Toma los valores de la configuracion del usuario (Properties/Settings) y los graba al
    /// pedirlo. Los cambios quedan pendientes hasta GrabarCambios.
    /// </summary>
    public class ConfiguracionPresentation : ObservableObject, IConfiguracionPresentation
    {
        private string _rutaServidor;
        private BitmapImage _iconoAplicacion;

        public ConfiguracionPresentation()
        {
            _rutaServidor = Settings.Default.RutaServidor;
            // An icon setting that names no existing file leaves the icon null, which RutaIcono
            // turns into "".
            if (File.Exists(Settings.Default.IconoAplicacion))
                _iconoAplicacion = new BitmapImage(new Uri(Settings.Default.IconoAplicacion));
        }

        public string RutaServidor
        {
            get { return _rutaServidor; }
            set
            {
                // Set returns true only when the value differs, so HayCambios is raised just on
                // real changes.
                if (Set("RutaServidor", ref _rutaServidor, value))
                    RaisePropertyChanged("HayCambios");
            }
        }

        public BitmapImage IconoAplicacion
        {
            get { return _iconoAplicacion; }
            set
            {
                if (Set("IconoAplicacion", ref _iconoAplicacion, value))
                    RaisePropertyChanged("HayCambios");
            }
        }

        private string RutaIcono
        {
            // For example, an icon loaded from C:\img\a.png gives "C:\img\a.png"; with no icon it
            // gives "", which is what gets saved.
            get { return _iconoAplicacion == null ? "" : _iconoAplicacion.UriSource.LocalPath; }
        }

        /// <summary>
        /// La ruta del servidor es distinta de la grabada
        /// </summary>
        public bool CambioRutaServidor
        {
            get { return _rutaServidor != Settings.Default.RutaServidor; }
        }

        public bool HayCambios
        {
            get { return CambioRutaServidor || RutaIcono != Settings.Default.IconoAplicacion; }
        }

        public void GrabarCambios()
        {
            Settings.Default.RutaServidor = _rutaServidor;
            Settings.Default.IconoAplicacion = RutaIcono;
            Settings.Default.Save();
            // Raised after saving because the settings now match the fields, so HayCambios reads
            // false.
            RaisePropertyChanged("HayCambios");
        }
    }
}
