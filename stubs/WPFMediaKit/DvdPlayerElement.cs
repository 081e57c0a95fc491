// Reemplazo (stand-in) del reproductor de DVD de WPFMediaKit, que no se sirve en los registros.
// No hay DirectShow ni lectora de DVD: Play avisa MediaFailed, como un reproductor sin dispositivo,
// y ControlMuestrario pasa al siguiente item. Solo los miembros que usa ControlMuestrario.
using System;
using System.Windows;
using System.Windows.Threading;
using WPFMediaKit.DirectShow.MediaPlayers;

namespace WPFMediaKit.DirectShow.Controls
{
    public class DvdPlayerElement : FrameworkElement
    {
        public static readonly RoutedEvent MediaEndedEvent = EventManager.RegisterRoutedEvent(
            "MediaEnded", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DvdPlayerElement));

        public event RoutedEventHandler MediaEnded
        {
            add { AddHandler(MediaEndedEvent, value); }
            remove { RemoveHandler(MediaEndedEvent, value); }
        }

        public event EventHandler<MediaFailedEventArgs> MediaFailed;

        /// <summary>
        /// Carpeta del DVD; "" mientras no se indique ninguna.
        /// </summary>
        public string DvdDirectory { get; set; } = "";

        public void Play()
        {
            // Se avisa despues, como lo haria el reproductor al no poder abrir el dispositivo.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                if (MediaFailed != null)
                    MediaFailed(this, new MediaFailedEventArgs());
            }));
        }

        public void Pause() { }

        public void Stop() { }
    }
}

namespace WPFMediaKit.DirectShow.MediaPlayers
{
    public class MediaFailedEventArgs : EventArgs
    {
    }
}
