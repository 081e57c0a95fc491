#region usings

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

#endregion

namespace VisualVELRALIX.Views
{
    /// <summary>
    /// Behavior para animar a la aparicion los items. Basado en MetroAcanthus 
    /// </summary>
    class FadeAnimateItemsBehavior : Behavior<ItemsControl>
    {
        /// <summary>
        /// listaElementos holds the controls in item order for the repeat pass. _colaElementos
        /// holds the elements still waiting to fade in, one per tick of _timer.
        /// </summary>
        private List<FrameworkElement> listaElementos;
        private Queue<FrameworkElement> _colaElementos;
        private DispatcherTimer _timer;
        private DispatcherTimer _timerAnimacionRepetitiva;

        #region propertys

        /// <summary>
        /// Gets or sets the animation
        /// </summary>
        public DoubleAnimation Animation { get; set;}

        /// <summary>
        /// Gets or sets the storyboar
        /// </summary>
        public Storyboard StoryBoard { get; set; }

        /// <summary>
        /// A control template resource whose key contains "Repeticion" can replace this value while
        /// items are prepared.
        /// </summary>
        public Storyboard StoryBoardRepeticion { get; set; }

        /// <summary>
        /// Gets or sets the timer animation
        /// </summary>
        public TimeSpan Tick { get; set; }

        /// <summary>
        /// When this is zero, no repeat timer is created from a template resource.
        /// </summary>
        public TimeSpan TickAnimacionRepeticion { get; set; }   

        #endregion

        #region overrides Behavior
        
        /// <summary>
        /// Handles the Attached event.
        /// </summary>
        protected override void OnAttached()
        {
            posActual = 0;
            _colaElementos = new Queue<FrameworkElement>();

            // Tick is read once here, so setting it after attach leaves the interval unchanged.
            _timer = new DispatcherTimer
            {
                Interval = Tick,
            };

            _timer.Tick += delegate { ManejarEfecto(); };

            if (TickAnimacionRepeticion.CompareTo(TimeSpan.Zero) != 0 && StoryBoardRepeticion != null)
            {
                _timerAnimacionRepetitiva = new DispatcherTimer
                {
                    Interval = TickAnimacionRepeticion,
                };                

                // The timer stops on its first tick so each repeat pass runs once.
                // ManejarEfectoRepetitivo starts it again after the last item.
                _timerAnimacionRepetitiva.Tick += delegate
                                                  {
                                                      _timerAnimacionRepetitiva.Stop();
                                                      ManejarEfectoRepetitivo();
                                                  };

                _timerAnimacionRepetitiva.Start();                
            }

            base.OnAttached();

            // Item containers only exist after Loaded, so preparation waits for it.
            this.AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        #endregion

        #region debug methods

        /// <summary>
        /// Handles the Loaded event of the AssociatedObject control.
        /// </summary>        
        void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            listaElementos = new List<FrameworkElement>();
            if (AssociatedObject.ItemsSource != null)
            {
                var source = AssociatedObject.ItemsSource;
                
                if (source is INotifyCollectionChanged)
                {
                    // Only observable sources get these handlers, so any other source is animated
                    // only at load.
                    // Removed first, so a control loaded again does not get them twice.
                    AssociatedObject.ItemContainerGenerator.ItemsChanged -= ItemContainerGenerator_ItemsChanged;
                    AssociatedObject.ItemContainerGenerator.StatusChanged -= ItemContainerGenerator_StatusChanged;
                    AssociatedObject.ItemContainerGenerator.ItemsChanged += ItemContainerGenerator_ItemsChanged;
                    AssociatedObject.ItemContainerGenerator.StatusChanged += ItemContainerGenerator_StatusChanged;
                }
                
                if (StoryBoard != null)
                {
                    foreach (var item in AssociatedObject.ItemsSource)
                        PrepararItemParaEfectoInsercion((FrameworkElement)AssociatedObject.ItemContainerGenerator.ContainerFromItem(item));
                }
            }
        }

        #endregion
        
        #region control events

        void ItemContainerGenerator_ItemsChanged(object sender, ItemsChangedEventArgs e)
        {
            // While containers are not generated, ContainerFromIndex has nothing to return.
            // StatusChanged prepares the items once generation finishes.
            if (AssociatedObject.ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated)
                return;

            //Evento que se ejecuta para cualquier action o cambio que se de en la lista de los elementos que se muestran....
            //OJO que para un Action=Reset tambien se vuelve a llamar el metodo PrepararItemParaEfectoInsercion cuando se agregan
            //nuevamente elementos en la lista.
            if (e.Action == NotifyCollectionChangedAction.Add)
                    PrepararItemParaEfectoInsercion((FrameworkElement)AssociatedObject.ItemContainerGenerator.ContainerFromIndex(e.Position.Index + e.Position.Offset));

            else if (e.Action == NotifyCollectionChangedAction.Remove)
                // Drops the elements whose container is gone; listaElementos holds only Control
                // children, in the order they were prepared, so the item index does not match it.
                listaElementos.RemoveAll(x => AssociatedObject.ItemContainerGenerator.IndexFromContainer(VisualTreeHelper.GetParent(x)) < 0);

            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Restart the repeat pass from the first item, because the list is rebuilt as
                // containers are prepared again.
                posActual = 0;
                //Se limpia la lista que mantiene los controles a donde aplicar el efecto repetitivo
                listaElementos.Clear();
            }
        }

        /// <summary>
        /// Evento que se dispara cuando el generador de contenedores para los elementos que se usan en la lista de elementos a mostrar 
        /// cambia su estado
        /// </summary>        
        void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {
            if (AssociatedObject.ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated)
                return;
            
            // This goes over every item again. The Tag marker keeps already prepared containers
            // from being queued twice.
            foreach (var item in AssociatedObject.ItemsSource)
                PrepararItemParaEfectoInsercion((FrameworkElement)AssociatedObject.ItemContainerGenerator.ContainerFromItem(item));            
        }
        #endregion

        #region private methods   

        /// <summary>
        /// Prepares the item for the opacity animation -> Prepara el efecto del objeto para aplicarla luego en base a como se desee (onLoad, o repetitivo)
        /// </summary>                
        /// <param name="itemContainer">The item container.</param>
        private void PrepararItemParaEfectoInsercion(FrameworkElement itemContainer)
        {            
            // ContainerFromItem returns null for items that have no generated container yet. Without
            // a StoryBoard nothing is prepared, as at load.
            if (itemContainer == null || StoryBoard == null)
                return;
            
            // Forces the template to apply, so GetChild below finds the visual child.
            itemContainer.UpdateLayout();

            //Si ya se inicializo como elemento que se agrego con el efecto se fija y termina
            if (itemContainer.Tag is bool && (bool)itemContainer.Tag)
                return;

            // Tag doubles as the "prepared" marker. A container whose Tag already holds true is
            // skipped.
            itemContainer.Tag = true;          

            //Se aplica a todos los contenedores el efecto de aparicion según el tipo de objeto 
            if (VisualTreeHelper.GetChild(itemContainer, 0) is System.Windows.Controls.Control)
            {
                var child = (Control)VisualTreeHelper.GetChild(itemContainer, 0);
                // Only Control children go into listaElementos, which the repeat pass walks in
                // order.
                listaElementos.Add(child);

                //Si se usa un ControlTemplate, se fija si tiene el efecto de repetitividad
                foreach (string keyResource in child.Template.Resources.Keys.OfType<string>())
                    if (keyResource.Contains("Repeticion"))
                    {
                        // The first key containing "Repeticion" wins. The loop stops there even
                        // when the value is not a Storyboard.
                        var value = child.Template.Resources[keyResource];
                        
                        if (value is Storyboard)
                            StoryBoardRepeticion = (Storyboard)value;

                        break;
                    }

                // The repeat timer is created at most once. After that it is only restarted if it
                // has stopped.
                if (_timerAnimacionRepetitiva == null && TickAnimacionRepeticion.CompareTo(TimeSpan.Zero) != 0 && StoryBoardRepeticion != null)
                {
                    _timerAnimacionRepetitiva = new DispatcherTimer
                    {
                        Interval = TickAnimacionRepeticion,
                    };

                    _timerAnimacionRepetitiva.Tick += delegate
                    {
                        _timerAnimacionRepetitiva.Stop();
                        ManejarEfectoRepetitivo();
                    };

                    _timerAnimacionRepetitiva.Start();
                }
                else
                    if (_timerAnimacionRepetitiva != null && !_timerAnimacionRepetitiva.IsEnabled)
                        _timerAnimacionRepetitiva.Start();

                // The element stays invisible until StoryBoard raises its opacity.
                child.Opacity = 0;
                _colaElementos.Enqueue(child);
            }
            else
            {
                itemContainer.Opacity = 0;
                _colaElementos.Enqueue(itemContainer);
            }
            // If the timer is idle, start draining the queue now. Otherwise the running timer
            // picks the element up.
            if (!_timer.IsEnabled)                                
                ManejarEfecto();
        }

        /// <summary>
        /// While this is true, ticks of _timer advance the repeat pass instead of stopping the
        /// timer.
        /// </summary>
        private bool AnimandoRepeticion = false;

        /// <summary>
        /// Método que aplica el efecto de aparición a los controles de la cola, de a uno por cada tick del timer.
        /// </summary>        
        private void ManejarEfecto()
        {
            // _timer is shared by both effects. Each tick begins StoryBoard on one queued element,
            // and once the queue is empty it either continues the repeat pass or stops.
            FrameworkElement elemento = null;

            //Si se termino la cola de animación y termino el efecto repetitivo termina todo:
            if (_colaElementos.Count > 0 && (elemento = _colaElementos.Dequeue()) != null)
            {
                _timer.Start();
                StoryBoard.Begin(elemento);

                return;
            }               
            else
            {
                if (AnimandoRepeticion)
                    ManejarEfectoRepetitivo();
                else
                    this._timer.Stop();
            }
        }

        /// <summary>
        /// Index into listaElementos for the repeat pass. It goes back to 0 on Reset and at the end
        /// of each pass.
        /// </summary>
        int posActual = 0;        

        /// <summary>
        /// Método que aplica el efecto repetitivo para un control que es el que aparece de a uno cuando el timer
        /// aplica el efecto onLoad.
        /// </summary>        
        private void ManejarEfectoRepetitivo()
        {
            FrameworkElement elemento = null;

            //Si se termino la cola de animación y termino el efecto repetitivo termina todo:
            if (posActual >= listaElementos.Count)
            {
                AnimandoRepeticion = false;
                _timer.Stop();
                posActual = 0;                
                
                if (AssociatedObject.Items.Count > 0) _timerAnimacionRepetitiva.Start();
            }
            else
            {               
                AnimandoRepeticion = true;
                elemento = listaElementos[posActual];
                posActual++;                
                _timer.Start();
                this.StoryBoardRepeticion.Begin(elemento, true);
            }            
        }
        #endregion
    }
}
