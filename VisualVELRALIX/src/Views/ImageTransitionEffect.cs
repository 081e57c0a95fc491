/*
 * Attaches to a panel whose background is an image brush and turns it into a slideshow. When the
 * panel loads, it reads every .jpg and then every .png file from a folder under the application
 * directory into frozen bitmaps. It shows the first bitmap and, if there are at least two, starts
 * a timer. Each tick picks the next index, wrapping to zero, and swaps the brush image, fading out
 * and back in when the hardware reports acceleration.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Media;
using VisualVELRALIX.Infrastructure.Environment;
using VisualVELRALIX.ViewModels;
namespace VisualVELRALIX.Views
{
    class ImageTransitionEffect : Behavior<Panel>
    {

        #region Campos

        /// <summary>
        /// Render priority, so its ticks are dispatched ahead of lower-priority work on the UI
        /// thread.
        /// </summary>
        DispatcherTimer updateImageTimer;

        #endregion

        #region Propiedades
        /// <summary>
        /// Index of the image the next tick will show; it is set to 1 after loading because image 0
        /// is already on screen.
        /// </summary>
        int currentIndex = 0;

        public string CarpetaImagenes { get; set; }

        public TimeSpan Tick { get; set; }

        /// <summary>
        /// Background opacity captured at load; the fade-in returns to this value rather than to 1.
        /// </summary>
        double opacidad = 1;
        public List<BitmapImage> ListaImagenes { get; private set; }
        #endregion



        #region Eventos

        protected override void OnAttached()
        {
            updateImageTimer = new DispatcherTimer(DispatcherPriority.Render);
            // Tick is read only here, so setting it after the behavior is attached does not change
            // the timer period.
            updateImageTimer.Interval = Tick;
            updateImageTimer.Tick += new EventHandler(updateImageTimer_Tick);
            ListaImagenes = new List<BitmapImage>();
            base.OnAttached();
            this.AssociatedObject.Loaded += new RoutedEventHandler(AssociatedObject_Loaded);
        }

        #endregion

        #region Métodos

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // Background must be non-null here, and later code casts it to ImageBrush, so the
            // panel needs an image brush background.
            this.opacidad = this.AssociatedObject.Background.Opacity;
            if (this.CarpetaImagenes != null)
            {
                // The folder is resolved relative to the application's directory.
                string fullpath = ViewModelLocator.UbicacionAplicacion.DirectoryName + @"\" + this.CarpetaImagenes;

                var imagenes = Directory.GetFiles(fullpath, "*.jpg");
                CargarImagenes(imagenes);
                imagenes = Directory.GetFiles(fullpath, "*.png");
                CargarImagenes(imagenes);

                if (ListaImagenes.Count > 0)
                {
                    ((ImageBrush)AssociatedObject.Background).ImageSource = ListaImagenes[0];
                    currentIndex = 1;
                    // A single image would never change, so the timer is started only for two or
                    // more.
                    if (ListaImagenes.Count > 1) updateImageTimer.Start();
                }
            }


        }

        private void CargarImagenes(string[] Imagenes)
        {
            foreach (string s in Imagenes)
            {
                // A file that cannot be read or decoded is skipped.
                try
                {
                    BitmapImage srcLocal = new BitmapImage();
                    srcLocal.BeginInit();
                    srcLocal.UriSource = new Uri(s);
                    // OnLoad decodes the whole file during EndInit, so the file is not kept open
                    // afterwards; Freeze then makes the bitmap read-only and shareable across
                    // threads.
                    srcLocal.CacheOption = BitmapCacheOption.OnLoad;
                    srcLocal.CreateOptions = BitmapCreateOptions.None;
                    srcLocal.EndInit();
                    srcLocal.Freeze();
                    ListaImagenes.Add(srcLocal);
                }
                catch (Exception)
                {
                }

            }
        }




        private void updateImageTimer_Tick(object sender, EventArgs e)
        {
            // Wraps before showing: with three images the ticks show 1, then 2, then index 3
            // resets to 0, and the cycle repeats.
            if (currentIndex == ListaImagenes.Count) currentIndex = 0;

            if (ListaImagenes != null)
            {
                if (ListaImagenes != null && currentIndex < ListaImagenes.Count && currentIndex >= 0)
                {
                    SetSlider(currentIndex);
                }
            }
            currentIndex++;

        }


        public void SetSlider(int PosicionImagen)
        {
            // Without hardware acceleration the image is swapped instantly and opacity is set to
            // 1, not to the captured value.
            if (VisualVELRALIX.Infrastructure.Environment.Ambiente.Hardware.TieneAceleracionHardware)
            {
                // Fades out to 0.3 over 500 ms; only when that completes is the image swapped and
                // a 500 ms fade-in back to the captured opacity started, so one transition takes
                // about a second.
                var animacionSalida = new DoubleAnimation(0.3, TimeSpan.FromMilliseconds(500));
                animacionSalida.AutoReverse = false;

                animacionSalida.Completed += (sender, e) =>
                {
                    ((ImageBrush)(AssociatedObject.Background)).ImageSource = ListaImagenes[PosicionImagen];
                    ((ImageBrush)(AssociatedObject.Background)).Opacity = 0.3;
                    var animacionEntrada = new DoubleAnimation(opacidad, TimeSpan.FromMilliseconds(500));
                    animacionEntrada.AutoReverse = false;
                    ((ImageBrush)(AssociatedObject.Background)).BeginAnimation(Brush.OpacityProperty, animacionEntrada);
                };

                AssociatedObject.Background.BeginAnimation(Brush.OpacityProperty, animacionSalida);
            }
            else
            {
                ((ImageBrush)(AssociatedObject.Background)).ImageSource = ListaImagenes[PosicionImagen];
                ((ImageBrush)(AssociatedObject.Background)).Opacity = 1;
            }
        }




        #endregion

    }
}
