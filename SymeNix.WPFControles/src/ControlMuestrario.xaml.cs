/*
 * Shows a slideshow of pictures, videos and DVD folders read from the folder in RutaImagenes, with
 * a storyboard transition between pictures. ModoMuestrario loads the folder's entries into two
 * parallel arrays and starts a System.Timers.Timer. Each tick calls EjecutarAnimacion on the UI
 * thread through the Dispatcher, which shows the entry at PosMuestrario and moves on to the next
 * one. A video or DVD turns the timer off while it plays, and the media's end or failure turns the
 * timer back on and advances. Pausing, stopping and resuming also go through the Dispatcher, and
 * they keep the transition setting in EstadoAnimacionTransicionImagenes while they are in effect.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using WPFMediaKit.DirectShow.Controls;
using System.Media;
using System.Runtime.Remoting;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Timers;
using System.Windows.Threading;

namespace SymeNix.WPFControles
{
    /// <summary>
    /// Interaction logic for ControlMuestrario.xaml
    /// </summary>
    public partial class ControlMuestrario : UserControl
    {

        #region Atributos Internos

        /// <summary>
        /// This stays null until ModoMuestrario creates it. Its Elapsed event fires on a
        /// thread-pool thread, which is why the handler reaches the UI only through
        /// Dispatcher.Invoke.
        /// </summary>
        private System.Timers.Timer Tiempo = null;
        
        #endregion

        #region Metodos Publicos

        /// <summary>
        /// Transitions are on by default. Dragging the resize border pauses the slideshow, and
        /// releasing it resumes. The Dispatcher.Invoke calls in this class run the delegates built
        /// here.
        /// </summary>
        public ControlMuestrario()
        {
            InitializeComponent();
            BordeRedimension.ApplyTemplate();
            BordeRedimension.BordeComenzoMovimiento += new BordeComenzoMovimientoDelegate(BordeRedimension_BordeComenzoMovimiento);
            BordeRedimension.BordeFinalizoMovimiento += new BordeFinalizoMovimientoDelegate(BordeRedimension_BordeFinalizoMovimiento);
            EjecutarAnimacionTransicionImagenes = true;
            EjecutarAnimacionDelegado = new EjecucionDelegado(EjecutarAnimacion);
            AnimacionesPausarDelegado = new EjecucionDelegado(PausarAnimacionesAux);
            AnimacionesPararDelegado = new EjecucionDelegado(PararAnimacionesAux);
            AnimacionesReanudarDelegado = new EjecucionDelegado(ReanudarAnimacionesAux);
            AnimacionCambiaImagen = (Storyboard)this.Resources["AnimacionCambiaImagen"];
            AnimacionCambiaImagen_Invertido = (Storyboard)this.Resources["AnimacionCambiaImagen_Invertido"];
        }
        
        void BordeRedimension_BordeFinalizoMovimiento(Control sender)
        {
            ReanudarAnimaciones();
        }

        void BordeRedimension_BordeComenzoMovimiento(Control sender)
        {
            PausarAnimaciones();
        }

        /// <summary>
        /// A value of 0 returns with nothing changed, and a null RutaImagenes throws. For example,
        /// a folder holding a.jpg, b.ini and c.mp4 gives three entries. b.ini is skipped, so
        /// Cantidad ends at 2, _Imagenes holds a.jpg and c.mp4, and _SImagenes holds a bitmap and a
        /// null.
        /// </summary>
        public void ModoMuestrario(Int32 SegPorImagen)
        {
            if (SegPorImagen == 0) return;
            if(RutaImagenes == null) throw new Exception("Primero indicar el Directorio con Imagenes!");
            SegundosPorImagenEnMuestrario = SegPorImagen;
            try
            {
                FileSystemInfo[] Archivos = this.RutaImagenes.GetFileSystemInfos("*.*", SearchOption.TopDirectoryOnly);
                _SImagenes = new ImageSource[Archivos.Length];
                _Imagenes = new Uri[Archivos.Length];
                Int32 Cantidad = 0;                
                // Each handler is detached before it is attached, so calling this method again
                // does not stack handlers. A DVD's end also goes to Video_MediaEnded.
                Video.MediaFailed -= new EventHandler<ExceptionRoutedEventArgs>(Video_MediaFailed);
                Video.MediaEnded -= new RoutedEventHandler(Video_MediaEnded);
                DVD.MediaFailed -= new EventHandler<WPFMediaKit.DirectShow.MediaPlayers.MediaFailedEventArgs>(DVD_MediaFailed);
                DVD.MediaEnded -= new RoutedEventHandler(Video_MediaEnded);
                Video.MediaFailed += new EventHandler<ExceptionRoutedEventArgs>(Video_MediaFailed);
                Video.MediaEnded += new RoutedEventHandler(Video_MediaEnded);
                DVD.MediaFailed += new EventHandler<WPFMediaKit.DirectShow.MediaPlayers.MediaFailedEventArgs>(DVD_MediaFailed);
                DVD.MediaEnded += new RoutedEventHandler(Video_MediaEnded);
                for (int i = 0; i < Archivos.Length; i++)
                {
                    try
                    {
                        if (Archivos[i].Exists)
                        {
                            if (Archivos[i].Extension.ToLower() == ".db" || Archivos[i].Extension.ToLower()==".ini") continue;
                            // _Imagenes and _SImagenes share the index Cantidad. A video or folder
                            // gets a Uri but a null ImageSource, so that slot is read only when
                            // EsVideo says the entry is not a video.
                            this._Imagenes[Cantidad] = new Uri(Archivos[i].FullName, UriKind.Absolute);
                            if (Archivos[i].Attributes != FileAttributes.Directory && !EsVideo(Archivos[i].FullName))
                                this._SImagenes[Cantidad] = new BitmapImage(new Uri(Archivos[i].FullName, UriKind.Absolute));
                            Cantidad ++;
                        }
                        else
                            throw new Exception("No existe la Imagen: " + Archivos[i].FullName);
                    }
                    catch (Exception e)
                    {
                        // A failing entry is reported and loading goes on. Cantidad does not
                        // advance, so the next entry reuses its slot.
                        MessageBox.Show("Error al cargar la Imagen: " + Archivos[i].Name + ".\n" + e.Message, "Error...", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                // Entries that were skipped or that failed leave unused slots at the end of the
                // arrays, and the resize cuts them off. An empty folder leaves both arrays at
                // length 0, so neither branch below runs.
                if (Cantidad < Archivos.Length)
                {
                    Array.Resize<Uri>(ref this._Imagenes, Cantidad);
                    Array.Resize<ImageSource>(ref this._SImagenes, Cantidad);
                }
                // The slideshow starts again from the first entry.
                this.PosMuestrario = 0;
            }
            catch (Exception e)
            {
                // This catch wraps errors raised outside the per-entry catch, such as listing the
                // folder.
                throw new Exception("Error al cargar el Muestrario de Imagenes!\n" + e.Message);
            }            
            // A lone video is played through EjecutarAnimacion. It loops because Video_MediaEnded
            // calls EjecutarAnimacion again, which wraps PosMuestrario back to 0. A lone picture
            // is set directly.
            if (_Imagenes.Length == 1)
            {
                if (EsVideo(this._Imagenes[0].OriginalString))
                {
                    if (Tiempo == null) Tiempo = new System.Timers.Timer(SegPorImagen * 1000);
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, EjecutarAnimacionDelegado);
                }
                else
                {
                    Imagen.Visibility = System.Windows.Visibility.Visible;
                    Video.Visibility = System.Windows.Visibility.Hidden;
                    DVD.Visibility = System.Windows.Visibility.Hidden;
                    Imagen.Source = this._SImagenes[0];                
                }
                // This disables a timer left from an earlier run with several entries, so a single
                // entry is never advanced by ticks.
                if (Tiempo != null) Tiempo.Enabled = false;
            }
            // If a running timer already exists, only its interval is updated. A timer left off,
            // such as the one a single video creates without Elapsed, is replaced. Only a new timer
            // hooks Elapsed and shows the first item at once instead of waiting a whole interval.
            if (_Imagenes.Length > 1) {
                if (this.Tiempo != null && !this.Tiempo.Enabled) { this.Tiempo.Dispose(); this.Tiempo = null; }
                if (this.Tiempo != null && this.Tiempo.Interval != (SegPorImagen * 1000))
                    Tiempo.Interval = SegPorImagen * 1000;
                else if (Tiempo == null)
                {
                    // The interval is in milliseconds, so 5 seconds per image gives 5000.
                    Tiempo = new System.Timers.Timer(SegPorImagen * 1000);
                    Tiempo.AutoReset = true;
                    Tiempo.Elapsed += new ElapsedEventHandler((o,EventArgs)=>
                    {
                        this.Dispatcher.Invoke(DispatcherPriority.Normal, EjecutarAnimacionDelegado);                        
                    });
                    Tiempo.Start();
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, EjecutarAnimacionDelegado);                    
                }
            }
        }

        /// <summary>
        /// The timer comes back on and the slideshow moves past the item that failed, so a DVD that
        /// cannot play does not stall it.
        /// </summary>
        private void DVD_MediaFailed(object sender, WPFMediaKit.DirectShow.MediaPlayers.MediaFailedEventArgs e)
        {
            this.Tiempo.Enabled = true;
            EjecutarAnimacion();
        }

        private void Video_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            this.Tiempo.Enabled = true;
            EjecutarAnimacion();
        }

        /// <summary>
        /// This advances only while the current item is a video. EsVideo() reads the players'
        /// state, and EjecutarAnimacion clears that state for pictures.
        /// </summary>
        private void Video_MediaEnded(object sender, RoutedEventArgs e)
        {
            if (this.EsVideo())
            {
                this.Tiempo.Enabled = true;
                this.EjecutarAnimacion();
            }
        }
        
        /// <summary>
        /// This runs on the UI thread. The forward storyboard plays only when the item being left
        /// was not a video, and the inverted one only when the new item is not a video. Afterwards
        /// PosMuestrario points at the next entry. For example, with 3 entries and PosMuestrario at
        /// 3, it wraps to 0, shows entry 0 and ends at 1. Any exception ends the step silently.
        /// </summary>
        private void EjecutarAnimacion()
        {
            try
            {
                Boolean Anterior = EsVideo();
                Boolean ActualVideo = false;
                if (EjecutarAnimacionTransicionImagenes && !Anterior)
                    this.BeginStoryboard(this.AnimacionCambiaImagen, HandoffBehavior.SnapshotAndReplace, true);
                if (PosMuestrario == _Imagenes.Length) PosMuestrario = 0;
                if (EsVideo(this._Imagenes[PosMuestrario].OriginalString))
                {
                    // The timer stays off for the length of the video. Video_MediaEnded, or a
                    // failure to open it, turns it back on.
                    this.Tiempo.Enabled = false;
                    ActualVideo = true;
                    if (this.EsDVD(this._Imagenes[PosMuestrario].OriginalString))
                    {
                        if (DVD.Visibility != Visibility.Visible) this.DVD.Visibility = Visibility.Visible;
                        if (Video.Visibility != Visibility.Hidden) this.Video.Visibility = Visibility.Hidden;
                        if (Imagen.Visibility != Visibility.Hidden) this.Imagen.Visibility = Visibility.Hidden;
                        // A DVD entry is a folder, and its full path goes to DvdDirectory.
                        DVD.DvdDirectory = this._Imagenes[PosMuestrario].OriginalString;
                        DVD.Play();
                    }
                    else
                    {
                        if (Video.Visibility != Visibility.Visible) this.Video.Visibility = Visibility.Visible;
                        if (Imagen.Visibility != Visibility.Hidden) this.Imagen.Visibility = Visibility.Hidden;
                        if (DVD.Visibility != Visibility.Hidden) this.DVD.Visibility = Visibility.Hidden;

                        this.Video.Source = _Imagenes[PosMuestrario];
                        Video.Clock = null;
                        this.Video.Play();
                    }
                }
                else
                {
                    if (Imagen.Visibility != Visibility.Visible) this.Imagen.Visibility = Visibility.Visible;
                    if (Video.Visibility != Visibility.Hidden) this.Video.Visibility = Visibility.Hidden;
                    if (DVD.Visibility != Visibility.Hidden) this.DVD.Visibility = Visibility.Hidden;                    
                    
                    // Clearing Source and DvdDirectory makes the parameterless EsVideo and the pause,
                    // stop and resume paths treat the current item as a picture.
                    Video.Source = null;
                    DVD.DvdDirectory = "";
                    Imagen.Source = this._SImagenes[PosMuestrario];
                }                
                // The position advances after the item is shown, so the next call shows the
                // following entry.
                PosMuestrario++;
                if (EjecutarAnimacionTransicionImagenes && !ActualVideo)
                    this.BeginStoryboard(this.AnimacionCambiaImagen_Invertido, HandoffBehavior.SnapshotAndReplace, true);
            }
            catch(Exception)
            {                
            }
        }

        /// <summary>
        /// Permite modificar la Imagen del muestrario
        /// </summary>
        /// <param name="Ruta">Ruta de la imagen</param>
        /// <param name="CopiarARutaImagenes">Indica si queda guardada en el direcotorio de imagenes, la cual si esta en modo muestreo, se actualiza.</param>
        public void setImagenFondo(String Ruta,Boolean CopiarARutaImagenes)
        {
            // The picture is shown at once, outside the slideshow order. When it is copied, a file
            // of the same name in RutaImagenes is overwritten and the slideshow is reloaded. If
            // ModoMuestrario never ran, SegundosPorImagenEnMuestrario is 0 and the reload returns
            // at once. A file that is not a picture makes the BitmapImage constructor throw.
            Video.Visibility = System.Windows.Visibility.Hidden;
            DVD.Visibility = System.Windows.Visibility.Hidden;
            Imagen.Visibility= System.Windows.Visibility.Visible;
            Imagen.Source = new BitmapImage(new Uri(Ruta, UriKind.Absolute));    
            if(CopiarARutaImagenes && RutaImagenes!=null)
            {
                File.Copy(Ruta, Path.Combine(RutaImagenes.FullName, Path.GetFileName(Ruta)), true);
                ModoMuestrario(this.SegundosPorImagenEnMuestrario);
            }
        }

        public void ContraerMuestrario()
        {
            // The slideshow pauses before the border collapses. It stays paused until
            // ExpandirMuestrario finishes.
            PausarAnimaciones();
            Borde3D.ColapsarBorde();
        }
        
        public void ExpandirMuestrario()
        {
            // The handler is attached for this one expansion, so the slideshow resumes only once
            // the border has finished moving.
            Borde3D.BordeFinalizoMovimiento += new BordeFinalizoMovimientoDelegate(Borde3D_BordeFinalizoMovimiento);
            Borde3D.ExpandirBorde();
        }

        void Borde3D_BordeFinalizoMovimiento(Control sender)
        {
            // Detaching with a new delegate works because delegates to the same method on the same
            // object compare equal. The handler therefore runs once for each expansion.
            Borde3D.BordeFinalizoMovimiento -= new BordeFinalizoMovimientoDelegate(Borde3D_BordeFinalizoMovimiento);
            ReanudarAnimaciones();
        }

        public Boolean EjecutarAnimacionTransicionImagenes{get;set;}
        public System.IO.DirectoryInfo RutaImagenes{ get;set;}
        public Int32 SegundosPorImagenEnMuestrario{get;private set;}
        
        /// <summary>
        /// This judges the item on screen by the players' state, not by the arrays: a set
        /// DvdDirectory, or a Video source with a video extension.
        /// </summary>
        private Boolean EsVideo()
        {
            if (DVD.DvdDirectory != "") return true;
            else if (Video.Source != null)
            {
                String Extension = Path.GetExtension(this.Video.Source.AbsolutePath).ToLower();
                return (Extension == ".mp4" || Extension == ".avi" || Extension == ".mpg" || Extension == ".wmv" || Extension==".m2v" || Extension==".vob");
            }
            else return false;
        }

        /// <summary>
        /// A folder counts as a video because it is played as a DVD.
        /// </summary>
        private Boolean EsVideo(String Archivo)
        {
            String Extension = Path.GetExtension(Archivo).ToLower();
            return (Directory.Exists(Archivo) || Extension == ".mp4" || Extension == ".avi" || Extension == ".mpg" || Extension == ".wmv" || Extension == ".m2v");
        }
        private Boolean EsDVD(String Archivo)
        {
            return Directory.Exists(Archivo);
        }

        /// <summary>
        /// These delegates let the public pause, stop and resume methods, and the timer thread, run
        /// their work on the UI thread.
        /// </summary>
        private delegate void EjecucionDelegado();
        private EjecucionDelegado EjecutarAnimacionDelegado;
        /// <summary>
        /// Unlike pausing, stopping stops the media instead of pausing it. The timer is only
        /// turned off, so ReanudarAnimaciones and ModoMuestrario can start it again.
        /// </summary>
        public void PararAnimaciones()
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, AnimacionesPararDelegado);
        }
        private void PararAnimacionesAux()
        {
            if (this.Video.Source != null) this.Video.Stop();
            else if (this.DVD.DvdDirectory != "") this.DVD.Stop();
            if (this.Tiempo != null) this.Tiempo.Enabled = false;
            // The setting is saved and then transitions are turned off. ReanudarAnimacionesAux
            // turns them back on only when the saved value is true.
            EstadoAnimacionTransicionImagenes = EjecutarAnimacionTransicionImagenes;
            if (EstadoAnimacionTransicionImagenes)
                EjecutarAnimacionTransicionImagenes = false;
        }
        private EjecucionDelegado AnimacionesPausarDelegado;
        public void PausarAnimaciones()
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, AnimacionesPausarDelegado);            
        }
        private void PausarAnimacionesAux()
        {            
            if (this.Video.Source != null) this.Video.Pause();
            else if (this.DVD.DvdDirectory != "") this.DVD.Pause();
            // This freezes a transition that is halfway through, and ReanudarAnimacionesAux
            // resumes it from the same point.
            AnimacionCambiaImagen.Pause();
            if (this.Tiempo != null) Tiempo.Enabled = false;
            EstadoAnimacionTransicionImagenes = EjecutarAnimacionTransicionImagenes;
            if (EstadoAnimacionTransicionImagenes)
            EjecutarAnimacionTransicionImagenes = false;
        }
        /// <summary>
        /// This holds the transition setting while a pause or stop is in effect.
        /// </summary>
        private Boolean EstadoAnimacionTransicionImagenes = false;
        private EjecucionDelegado AnimacionesPararDelegado;
        public void ReanudarAnimaciones()
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, AnimacionesReanudarDelegado);            
        }
        private void ReanudarAnimacionesAux()
        {
            AnimacionCambiaImagen.Resume();
            if (EstadoAnimacionTransicionImagenes)
                EjecutarAnimacionTransicionImagenes = true;
            // The timer restarts only for a picture. A video's own end or failure turns the timer
            // back on.
            if (Tiempo!=null && !EsVideo()) Tiempo.Enabled = true;
            if (this.Video.Source != null) this.Video.Play();
            else if (this.DVD.DvdDirectory != "") this.DVD.Play();
        }
        private EjecucionDelegado AnimacionesReanudarDelegado;
        private Storyboard AnimacionCambiaImagen;        
        private Storyboard AnimacionCambiaImagen_Invertido;        
        /// <summary>
        /// Index i of _Imagenes and index i of _SImagenes describe the same entry. PosMuestrario is
        /// the index of the next entry to show.
        /// </summary>
        private Uri[] _Imagenes = null;
        private ImageSource[] _SImagenes = null;
        private Int32 PosMuestrario = 0;

        /// <summary>
        /// Only the first dropped file is used. It is shown, copied into RutaImagenes and added to
        /// the slideshow.
        /// </summary>
        private void Propaganda_Drop(object sender, DragEventArgs e)
        {
            String[] ArchivosSoltados = null;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                ArchivosSoltados = (String[])e.Data.GetData(DataFormats.FileDrop, true);
                // A file that is not a picture is reported, as in ModoMuestrario.
                try { this.setImagenFondo(ArchivosSoltados[0],true); }
                catch (Exception ex)
                {
                    MessageBox.Show("Error al cargar la Imagen: " + Path.GetFileName(ArchivosSoltados[0]) + ".\n" + ex.Message, "Error...", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// The CLR accessors below forward to BordeRedimension. A value set through the property
        /// system (binding, style or XAML) reaches it through the change callbacks.
        /// </summary>
        public static readonly DependencyProperty BordeTrasladarXProperty = DependencyProperty.Register("BordeTrasladarX", typeof(double), typeof(ControlMuestrario),
            new PropertyMetadata(0.0, (d, e) => ((ControlMuestrario)d).BordeTrasladarX = (double)e.NewValue));
        public static readonly DependencyProperty BordeTrasladarYProperty = DependencyProperty.Register("BordeTrasladarY", typeof(double), typeof(ControlMuestrario),
            new PropertyMetadata(0.0, (d, e) => ((ControlMuestrario)d).BordeTrasladarY = (double)e.NewValue));

        /// <summary>
        /// The getter reads BordeRedimension and not the value stored in the property system. After
        /// a direct set through this accessor, GetValue(BordeTrasladarXProperty) can therefore
        /// differ from it.
        /// </summary>
        public double BordeTrasladarX
        {
            get
            {
                return BordeRedimension.BordeTrasladarX;
            }
            set
            {
                BordeRedimension.BordeTrasladarX = value;
            }
        }

        public double BordeTrasladarY
        {
            get
            {
                return BordeRedimension.BordeTrasladarY;
            }
            set
            {
                BordeRedimension.BordeTrasladarY = value;
            }
        }

        #endregion
    }
}
