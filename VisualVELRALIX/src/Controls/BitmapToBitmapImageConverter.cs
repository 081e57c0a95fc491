using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace VisualVELRALIX.Controls
{
    /// <summary>
    /// Convierte las imagenes de los recursos (System.Drawing) en imagenes de WPF
    /// </summary>
    public static class BitmapToBitmapImageConverter
    {
        public static BitmapImage Convert(System.Drawing.Bitmap Imagen)
        {
            using (MemoryStream Memoria = new MemoryStream())
            {
                Imagen.Save(Memoria, ImageFormat.Png);
                Memoria.Position = 0;

                BitmapImage Resultado = new BitmapImage();
                Resultado.BeginInit();
                // OnLoad copies the pixels, so the stream can be closed here.
                Resultado.CacheOption = BitmapCacheOption.OnLoad;
                Resultado.StreamSource = Memoria;
                Resultado.EndInit();
                Resultado.Freeze();
                return Resultado;
            }
        }
    }
}
