/*
 * Provides an attached string property that binds a TextBox or Selector to one EnumerationPaging
 * object held by the WorkspaceViewModel in the control's DataContext. The property value is the
 * key into that view model's ListasParaPaging. When it changes to a non-empty value, the change
 * callback looks up the paging object and creates the bindings in code. A text box gets Text bound
 * two-way to TextoBusqueda and its text-changed command bound to TextoBusquedaCambioCommand. A
 * selector gets its items, selected index and visibility bound to ListaItems, CurrentItemIndice
 * and MostrarListaItems.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using VisualVELRALIX.ViewModels;
using GalaSoft.MvvmLight;

namespace VisualVELRALIX.Views
{
    /// <summary>
    /// Clase attachableProperty de autocompletado
    /// </summary>
    public class EnumerationPagingView
    {
        #region autocompletado
        //Enlace
        public static readonly DependencyProperty EnumerationPagingProperty =
            DependencyProperty.RegisterAttached("EnumerationPaging", typeof(string), typeof(EnumerationPagingView),
            new FrameworkPropertyMetadata("", EnumerationPagingChangedCallback));
        
        //Accesadores
        public static string GetEnumerationPaging(DependencyObject obj)
        {
            return (string)obj.GetValue(EnumerationPagingProperty);
        }

        public static void SetEnumerationPaging(DependencyObject obj, string value)
        {
            obj.SetValue(EnumerationPagingProperty, value);
        }

        //Metodo de enlace con el textbox
        private static void EnumerationPagingChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // When in design mode, don't run the rest of the logic
            if (ViewModelBase.IsInDesignModeStatic)
                return;

            // An empty or null name leaves any bindings already set on the control in place;
            // nothing is cleared.
            if (string.IsNullOrEmpty(e.NewValue as string))
            {
            }
            else
            {
                var NombreControl = e.NewValue as string;

                // Controls that are neither a TextBox nor a Selector are ignored.
                if (d is TextBox)
                {
                    var TextElement = d as TextBox;

                    EnumerationPaging ListaParaPaging = ObtenerElEnumerationPaging(TextElement, NombreControl);

                    Binding BindingTexto = new Binding("TextoBusqueda");
                    BindingTexto.Source = ListaParaPaging;    //Hago entrar en el binding del view model
                    BindingTexto.Mode = BindingMode.TwoWay;
                    // PropertyChanged pushes every keystroke to TextoBusqueda instead of waiting
                    // for focus loss.
                    BindingTexto.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

                    //Aplico el bindeo
                    TextElement.SetBinding(TextBox.TextProperty, BindingTexto);

                    Binding BindingComandoParaRealizarTareas = new Binding("TextoBusquedaCambioCommand");
                    BindingComandoParaRealizarTareas.Source = ListaParaPaging;

                    // WatermarkedTextbox is checked first, and any other TextBox gets
                    // TextBoxMask's command property, so every text box in this branch receives
                    // the command binding.
                    if (d is WatermarkedTextbox)
                        TextElement.SetBinding(WatermarkedTextbox.TextChangedCommandProperty, BindingComandoParaRealizarTareas);
                    else
                        TextElement.SetBinding(TextBoxMask.TextChangedCommandProperty, BindingComandoParaRealizarTareas);
                }
                else if (d is Selector)
                {
                    //Parece que en wpf me saleron casos donde uso Selector
                    var ListElement = d as Selector;
                    
                    EnumerationPaging ListaParaPaging = ObtenerElEnumerationPaging(ListElement, e.NewValue as string);

                    Binding BindingLista = new Binding("ListaItems");
                    BindingLista.Source = ListaParaPaging;    //Hago entrar en el binding del view model
                    BindingLista.Mode = BindingMode.TwoWay;
                    BindingLista.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

                    ListElement.SetBinding(ItemsControl.ItemsSourceProperty, BindingLista);

                    Binding BindingIndice = new Binding("CurrentItemIndice");
                    // Two-way lets the paging object move the selection, and lets the user's
                    // selection update the paging object's index.
                    BindingIndice.Mode = BindingMode.TwoWay;
                    BindingIndice.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                    BindingIndice.Source = ListaParaPaging;

                    ListElement.SetBinding(Selector.SelectedIndexProperty, BindingIndice);

                    Binding BindingVisibilidad = new Binding("MostrarListaItems");
                    BindingVisibilidad.Source = ListaParaPaging;
                    BindingVisibilidad.Converter = new BooleanToVisibilityConverterGeneral();
                    BindingVisibilidad.ConverterParameter = "Hidden";

                    ListElement.SetBinding(ListBox.VisibilityProperty, BindingVisibilidad);
                }
            }
        }

        //Obtengo el EnumerationPaging de la lista que esta actualmente en el viewModel
        private static EnumerationPaging ObtenerElEnumerationPaging(FrameworkElement Lista, string NombreLista)
        {
            // Precondition: when the property is set, the DataContext must already be a
            // WorkspaceViewModel and NombreLista must be a key in its ListasParaPaging.
            WorkspaceViewModel CurrentWorkspace = (Lista.DataContext as WorkspaceViewModel);
            EnumerationPaging ListaParaPaging = CurrentWorkspace.ListasParaPaging[NombreLista];
            return ListaParaPaging;
        }
        #endregion
    }
}
